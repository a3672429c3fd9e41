namespace WindLoad
{
    /// <summary>
    /// The snow-region map of France (A1 to E). Its images are not among the program's files,
    /// so it shows the map dialog with blank images.
    /// </summary>
    internal class DLG_FranceMapSnow : DLG_CzechMap
    {
        public DLG_FranceMapSnow(string caption, string close_name) : base(caption, close_name)
        {
        }
    }
}
