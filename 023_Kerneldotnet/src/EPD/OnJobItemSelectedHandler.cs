namespace Kernel.dotnet.EPD
{
    /// <summary>
    /// Raised for each job item selected for the EPD export; (null, false) marks the end.
    /// </summary>
    public delegate void OnJobItemSelectedHandler(HN_EPDJobInfo jobInfo, bool isEnabled);
}
