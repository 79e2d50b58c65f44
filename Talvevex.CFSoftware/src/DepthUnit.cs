namespace Talvevex.CFSoftware
{
    /// <summary>
    /// Unit of the depth column of a V/I CSV file.
    /// </summary>
    public enum DepthUnit
    {
        Feet,
        Inches,
        Meters,
    }
}
