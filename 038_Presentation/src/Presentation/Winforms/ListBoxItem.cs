/*
 * Contract for a list box entry exposing selection, check and checkbox-visibility flags plus
 * lifecycle and validation methods.
 */
namespace Presentation.Winforms
{
    public interface ListBoxItem
    {
        #region PROPERTIES

        bool ShowActions { get; set; }
        bool Selected { get; set; }
        bool Checked { get; set; }
        bool AllowCheckBoxVisible { get; set; }
        bool CheckBoxVisible { get; set; }

        #endregion PROPERTIES

        #region METHODS

        void CloseDelete();
        /// <summary>
        /// The item arrives as a plain object, so each implementer must cast it itself.
        /// </summary>
        void OnInitItem(object Item);
        void InvalidateItem();
        void ValidateItem();

        #endregion METHODS
    }
}
