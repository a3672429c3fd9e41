namespace WindLoad
{
    /// <summary>
    /// The region map of Germany's wind zones. Its map and mask images are not among the
    /// program's files, so it shows the map dialog with blank images; a click on a region is
    /// forwarded through RegionClick like the other region maps.
    /// </summary>
    internal class DLG_GermanyMap : DLG_CzechMap
    {
        public DLG_GermanyMap(string caption, string close_name) : base(caption, close_name)
        {
        }
    }
}
