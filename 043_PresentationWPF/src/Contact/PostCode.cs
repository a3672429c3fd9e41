namespace Presentation.WPF.Contact
{
    /// <summary>
    /// A post code and its city, as read from the country's post code file.
    /// </summary>
    public class PostCode
    {
        public string postCode { get; set; }

        public string city { get; set; }
    }
}
