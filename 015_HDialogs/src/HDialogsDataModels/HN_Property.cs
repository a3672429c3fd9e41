namespace HDialogsDataModels
{
    /// <summary>
    /// The properties of a selected drawing object as the property grid shows and edits them.
    /// Objects of one kind share a property name (for example "View"), by which the dialogs group
    /// them; a change raises PropertyChanged with the changed member.
    /// </summary>
    public class HN_Property : HN_NotifyModel
    {
        private readonly string _propertyName;

        public HN_Property(string propertyName)
        {
            _propertyName = propertyName;
        }

        public string GetPropertyName()
        {
            return _propertyName;
        }
    }
}
