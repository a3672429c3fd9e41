namespace WindLoad
{
    /// <summary>
    /// The wind-region map of France (regions 1 to 4). Its images are not among the program's
    /// files, so it shows the map dialog with blank images.
    /// </summary>
    internal class DLG_FranceMap : DLG_CzechMap
    {
        public DLG_FranceMap(string caption, string close_name) : base(caption, close_name)
        {
        }
    }
}
