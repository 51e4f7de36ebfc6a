namespace Poly2Tri
{
    /// <summary>
    /// Indicates the orientation of a three-point sequence.
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// A negative signed area
        /// </summary>
        CW,

        /// <summary>
        /// A positive signed area
        /// </summary>
        CCW,

        /// <summary>
        /// A signed area of 0 or close to it
        /// </summary>
        Collinear
    }
}
