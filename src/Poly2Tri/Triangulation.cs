/*
 * Enums choose the triangulation algorithm and how input edges constrain output.
 */
namespace Poly2Tri
{
    public enum TriangulationAlgorithm
    {
        DTSweep
    }

    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon
    }
}
