/*
 * An internal class with an empty constructor and a private initializer that creates a component
 * container.
 */
namespace HDialogs.CommonControls
{
    internal class DragableTabControl
    {
        private System.ComponentModel.IContainer components;

        public DragableTabControl()
        {
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
