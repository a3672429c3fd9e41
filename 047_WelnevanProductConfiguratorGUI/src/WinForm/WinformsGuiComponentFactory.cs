/*
 * Fills the factory's interpreter registry for the Windows Forms front end: Init pairs each of
 * sixteen GUI object types with an interpreter instance that it creates here.
 */
using Welnevan.ProductConfigurator.GUI.GuiComponents;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    /// <summary>
    /// Builds a product GUI as Windows Forms controls, one interpreter per kind of GUI object.
    /// Text fields are input fields; a slider has no control here.
    /// </summary>
    public class WinformsGuiComponentFactory : GuiComponentFactory
    {
        protected override void Init()
        {
            RegisterInterpreter<Container>(new ContainerInterpreter());
            RegisterInterpreter<Page>(new PageInterpreter());
            RegisterInterpreter<Accordion>(new AccordionInterpreter());
            RegisterInterpreter<Dialog>(new DialogInterpreter());
            RegisterInterpreter<DialogButton>(new DialogButtonInterpreter());
            // Button, Label, Image, CheckBox and ComboBox are not the System.Windows.Forms
            // controls of those names, since this file does not import that namespace.
            RegisterInterpreter<Button>(new ButtonInterpreter());
            RegisterInterpreter<Label>(new LabelInterpreter());
            RegisterInterpreter<Image>(new ImageInterpreter());
            RegisterInterpreter<CheckBox>(new CheckBoxInterpreter());
            RegisterInterpreter<ComboBox>(new ComboBoxInterpreter());
            RegisterInterpreter<ItemList>(new ItemListInterpreter());
            RegisterInterpreter<ImageComboBox>(new ImageComboBoxInterpreter());
            RegisterInterpreter<MaterialComboBox>(new MaterialComboBoxInterpreter());
            // Text, number and integer fields are three distinct GUI object types, so each needs
            // its own registration.
            RegisterInterpreter<InputField>(new InputFieldInterpreter());
            RegisterInterpreter<NumberField>(new NumberFieldInterpreter());
            RegisterInterpreter<IntegerField>(new IntegerFieldInterpreter());
        }
    }
}
