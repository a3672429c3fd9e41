/*
 * Singleton WinForms GUI component factory that, after the base registrations, maps seven
 * component types to RenviRen interpreters.
 */
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm;
using RenviRen.Common.Controls.ScriptParameterControls;

namespace RenviRen.Common
{
	public class RenviRenGuiComponentFactory : WinformsGuiComponentFactory
	{
        public static readonly RenviRenGuiComponentFactory Instance = new RenviRenGuiComponentFactory();


		protected override void Init()
		{
			// Called first so the base factory's registrations exist before the RenviRen
			// interpreters are registered for their component types.
			base.Init();

            RegisterInterpreter<Button>(new RenviRenButtonInterpreter());
            RegisterInterpreter<CheckBox>(new RenviRenCheckBoxInterpreter());
            RegisterInterpreter<ComboBox>(new RenviRenComboBoxInterpreter());
            RegisterInterpreter<ImageComboBox>(new RenviRenImageComboBoxInterpreter());
            RegisterInterpreter<MaterialComboBox>(new RenviRenMaterialComboBoxInterpreter());
            RegisterInterpreter<Page>(new RenviRenPageInterpreter());
            RegisterInterpreter<Slider>(new RenviRenSliderInterpreter());

        }
	}
}
