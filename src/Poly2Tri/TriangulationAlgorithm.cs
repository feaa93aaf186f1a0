/*
 * Algorithm selector with a single value, DTSweep, which is therefore also the default.
 */
namespace Poly2Tri
{
    public enum TriangulationAlgorithm
    {
        DTSweep
    };
} // namespace Poly2Tri
