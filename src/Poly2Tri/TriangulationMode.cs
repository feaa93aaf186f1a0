/*
 * Triangulation mode selector; Unconstrained sits at zero and so is the default value.
 */
namespace Poly2Tri
{
    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon
    };
} // namespace Poly2Tri
