namespace HDialogs.Utils
{
    /// <summary>
    /// The custom colours of the colour dialogs, kept for the session so each dialog opens with the
    /// colours the user defined in the last one.
    /// </summary>
    public static class CustomColorRepository
    {
        public static int[] CustomColors { get; set; } = new int[0];
    }
}
