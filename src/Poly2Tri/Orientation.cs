/*
 * Winding-orientation result with three cases: clockwise, counterclockwise or collinear.
 */
namespace Poly2Tri
{
    public enum Orientation
    {
        CW, CCW, Collinear
    };
} // namespace Poly2Tri
