using System.Windows.Controls;

namespace Presentation.WPF.UserControls
{
    /// <summary>
    /// The styles page of the CAD module settings: the title block and frame of the drawings.
    /// </summary>
    public class UC_Styles : UserControl
    {
        public readonly UC_TitleBlocks _titleBlocksControl = new UC_TitleBlocks();

        public UC_Styles()
        {
            Content = _titleBlocksControl;
        }

        public void SaveToUserConfiguration()
        {
            _titleBlocksControl.SaveToUserConfiguration();
        }
    }
}
