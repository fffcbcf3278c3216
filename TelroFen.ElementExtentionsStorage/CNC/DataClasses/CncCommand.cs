namespace TelroFen.ElementExtentions.StorageClasses.CNC.DataClasses
{
    /// <summary>
    /// The kind of a CNC command; no value is named by the code yet.
    /// </summary>
    public enum CncCommand
    {
    }
}
