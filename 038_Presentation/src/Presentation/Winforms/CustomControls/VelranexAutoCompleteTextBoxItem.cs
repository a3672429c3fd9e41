namespace Presentation.Winforms.CustomControls
{
    /// <summary>
    /// Contains the list of property variables required for each detail with each item available in 
    /// <see cref="VelranexAutoCompleteTextBox"/>
    /// </summary>
    public class VelranexAutoCompleteTextBoxItem
    {
        /// <summary>
        /// Text is drawn in the drop-down and used for its width; Name is copied into the box when
        /// an item is chosen.
        /// </summary>
        private string _Text;
        private string _Name;
        private int _ImageIndex;
        private bool _isFromHistory;

        /// <summary>
        /// Initializes an instance of class
        /// </summary>
        public VelranexAutoCompleteTextBoxItem()
        {
            // -1 means no image, and the row is drawn without an image.
            _ImageIndex = -1;
        }

        /// <summary>
        /// Initializes an instance of class
        /// </summary>
        /// <param name="name">Text to show</param>
        /// <param name="itext">Hidden Text</param>
        /// <param name="ImgIndex">Index of the Image</param>
        /// <param name="ishistory">Shows if the Item is from History or Not</param>
        public VelranexAutoCompleteTextBoxItem(string name, string itext, int ImgIndex, bool ishistory)
        {
            _Name = name;
            _Text = itext;
            // ImgIndex refers to the ImageList on the text box, which each refresh clears, so the
            // index has to match images added again in AutoCompleteUpdate.
            _ImageIndex = ImgIndex;
            _isFromHistory = ishistory;
        }

        /// <summary>
        /// Gets or sets hidden text value in the item
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// Gets or sets visible text for the item
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Gets or sets Index of the image in the item
        /// </summary>
        public int ImageIndex
        {
            get { return _ImageIndex; }
            set { _ImageIndex = value; }
        }

        /// <summary>
        /// Gets or sets if the item is from History or not
        /// True: if from history
        /// False: if not from history
        /// </summary>
        public bool IsFromHistory
        {
            get { return _isFromHistory; }
            set { _isFromHistory = value; }
        }
    }
}
