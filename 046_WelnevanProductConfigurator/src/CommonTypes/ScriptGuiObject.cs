namespace Welnevan.ProductConfigurator.CommonTypes
{

	// Class containing one GuiElement
	/****************************************/
	public class ScriptGuiObject  {

		/****************************************/
		public ScriptGuiObject() { }

	}

}
