/*
 * Gives a Ruby script the commands that build the GuiObject tree of a ProductGui while the script
 * runs. A stack of containers starts with the GUI's root element, and each element command creates
 * a GuiObject and adds it to the container on top. Page and Dialog push a new container. When
 * given a block, they run it and pop afterward; without one, the script must close them with
 * PageEnd or DialogEnd. Dialogs are also kept by their script object so DialogButton can attach
 * them later. Setdecimal sets the precision handed to numeric fields and sliders created after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using IronRuby.Builtins;


namespace Welnevan.ProductConfigurator.GUI
{
	#region exceptions

	/// <summary>
	/// Error for a material group that lists the same material reference twice; the group name is
	/// put into the message.
	/// </summary>
	public class MaterialCBException : Exception
	{
		public MaterialCBException(string materialGroupName)
			: base(string.Format("MaterialComboBox: material group <{0}> contains a material reference twice !", materialGroupName))
		{
		}

	}



	#endregion exceptions



	[ScriptInterface]
	public class GuiScriptInterface
	{
		#region fields & properties

		/// <summary>
		/// The container that new elements go into is the top of _containerStack. The root pushed
		/// in the constructor keeps the stack non-empty unless PageEnd or DialogEnd is called more
		/// often than their openers.
		/// </summary>
		private GuiObject ActualContainer {
			get {
				return _containerStack.Peek();
			}
		}

		private Stack<GuiObject> _containerStack = new Stack<GuiObject>();
		/// <summary>
		/// Keyed by the script object that Dialog returns, which is what the script later passes to
		/// DialogButton.
		/// </summary>
		private Dictionary<object, Dialog> _dialogs = new Dictionary<object, Dialog>(); 

		private ProductGui _productGui;
		private FunctionalityUpdateContext _updateContext;
		/// <summary>
		/// Decimal places given to IntegerField, NumberField and Slider at creation time; it starts
		/// at 1.
		/// </summary>
		private int _decimal = 1;

		#endregion fields & properties




		#region construction


		public GuiScriptInterface(ProductGui productGui, FunctionalityUpdateContext updateContext) {
			this._productGui = productGui;
			// The root is pushed first so that top-level elements land in RootElement.
			this._containerStack.Push(_productGui.RootElement);
			this._updateContext = updateContext;
		}



		#endregion construction



		#region general script commands


		[ScriptMethod]
		public void Setparam(ScriptParameterReference parameterReference)
		{
			// this function is only necessary when a parameter is referenced in a gui only 
			// and does not occur any where else ... 
		}



		[ScriptMethod]
		public void Resetparam(ScriptParameterReference parameterReference)
		{
			parameterReference.reset();
		}



		/// <summary>
		/// A negative value is stored as its absolute value, e.g. -2 becomes 2.
		/// </summary>
		[ScriptMethod]
		public void Setdecimal(int value) { this._decimal = System.Math.Abs(value); }



		[ScriptMethod]
		public void Setstartupdialog(DialogScriptGuiObject obj, object buttonWidth, object buttonText) {
			var newObj = (obj.GuiObject as Dialog);
			// buttonWidth may be any script number; it is converted to single and truncated toward
			// zero, e.g. 80.7 becomes 80.
			newObj.ButtonWidth = (int)NumericType.ToSingle(buttonWidth);
			newObj.ButtonText = ScriptUtils.TryGetString(buttonText);
			// The dialog is not added to ActualContainer here; it is reachable only through
			// StartupDialog.
			_productGui.StartupDialog = newObj;
		}



		#endregion



		#region gui object definition commands


		[ScriptMethod]
		public ScriptGuiObject Checkbox(
			ScriptParameterReference parameterRef, int x, int y, int width, int height,
			bool isButton = false, string displayName = null, string altDisplayName = null)
		{
			CheckBox checkBox = new CheckBox(GetNamedParamIdx(parameterRef), x, y, width, height, isButton, displayName, altDisplayName);
			ActualContainer.AddChild(checkBox);
			return checkBox.GetScriptObject();
		}



		[ScriptMethod]
		public ScriptGuiObject Combobox(
			ScriptParameterReference parameterRef, ScriptValueList valueList, int x, int y, int width, int height)
		{
			ValueList list = ToFwList(valueList);
			// List-based controls take the whole framework parameter reference, while single-value
			// controls such as Checkbox take only its NamedIndex.
			ComboBox comboBox = new ComboBox(GetFWParamRef(parameterRef), list, x, y, width, height);
			ActualContainer.AddChild(comboBox);
			return comboBox.GetScriptObject();
		}



		[ScriptMethod]
		public ScriptGuiObject Materialcombobox(
			ScriptParameterReference parameterRef, object nameORvalueList, int x, int y, int width, int height,
			int itemWidth = 50, int itemHeight = 50, int labelRow = 1, int scrollBarVisible = -1, int defaultIdx = 0)
		{
			MaterialComboBox materialBox;

			// check for script value list (this is true when there are inks added to the materialgroup which have no material or materialgroup)
			ScriptValueList valList = nameORvalueList as ScriptValueList;
			// In this branch defaultIdx is not passed on and the library is not consulted.
			if (valList != null)
			{
				ValueList list = ToFwList(valList);
				materialBox = new MaterialComboBox(GetFWParamRef(parameterRef), list, x, y, width, height, itemWidth, itemHeight, labelRow, scrollBarVisible);
			}

			// check for string (this is true when the materialgroup was fetched from library)
			else if (ScriptUtils.IsString(nameORvalueList) || (nameORvalueList is ScriptParameterReference) )
			{
				// A ScriptParameterReference is also accepted and converted by TryGetString; the
				// group is then looked up by name in _productGui.Library.
				materialBox = new MaterialComboBox(
					GetFWParamRef(parameterRef), ScriptUtils.TryGetString(nameORvalueList),
					x, y, width, height, itemWidth, itemHeight, labelRow, scrollBarVisible, defaultIdx, _productGui.Library);
			}

			// this only happens when the ruby code does not comply 
			else {
				// Reached for any other argument type, e.g. a plain number.
				throw new Exception("MaterialComboBox: second parameter it not a valuelist or materialgroup name !");
			}


			ActualContainer.AddChild(materialBox);
			return materialBox.GetScriptObject();
		}



		[ScriptMethod]
		public void DialogButton(DialogScriptGuiObject dialogRef, string text, int x, int y, int width, int height)
		{
			DialogButton dialogButton = new DialogButton(text, x, y, width, height);
			ActualContainer.AddChild(dialogButton);
			
			Dialog dialog;
			// The dialog is attached only if Dialog was called earlier with this script object;
			// otherwise the button gets no dialog child.
			if (_dialogs.TryGetValue(dialogRef, out dialog)) {
				dialogButton.AddChild(dialog);
			}			
		}


		[ScriptMethod]
		public ScriptGuiObject Dialog(Proc proc, string title, int x, int y, int width, int height)
		{
			// The dialog is not added to the current container; it enters the tree only as a
			// DialogButton child or as the startup dialog.
			Dialog dialog = new Dialog(title, x, y, width, height);
			var scriptObj = dialog.GetScriptObject();
			// Dictionary.Add throws if this script object is already a key.
			this._dialogs.Add(scriptObj, dialog);
			_containerStack.Push(dialog);

			// With a block, the elements the block creates go into the dialog and the stack is
			// popped afterward. With a null proc, the dialog stays on top until DialogEnd.
			if (proc != null)
			{
				((dynamic)proc).call();
				_containerStack.Pop();
			}

			return scriptObj;
		}

		[ScriptMethod]
		public void DialogEnd()
		{
			_containerStack.Pop();
		}


		[ScriptMethod]
		public ScriptGuiObject Label(object text, int x, int y, int width = -1, int height= -1)
		{
			Label label = new Label(ScriptUtils.TryGetString(text), x, y, width, height);
			ActualContainer.AddChild(label);
			return label.GetScriptObject();
		}



		[ScriptMethod]
		public void Image(string imageName, int x, int y, int width = 0, int height = 0)
		{
			Image image = new Image(imageName, x, y, width, height);
			ActualContainer.AddChild(image);
		}


		[ScriptMethod]
		public ScriptGuiObject Imagecombobox(
		ScriptParameterReference parameterRef, ScriptValueList valueList, int x, int y, int width, int height,
		int itemWidth = 50, int itemHeight = 50, int labelRow = 1, int scrollBarVisible = -1)
		{
			ValueList list = ToFwList(valueList);
			ImageComboBox comboBox = new ImageComboBox(GetFWParamRef(parameterRef), list, x, y, width, height, itemWidth, itemHeight, labelRow, scrollBarVisible);
			ActualContainer.AddChild(comboBox);
			return comboBox.GetScriptObject();
		}



		[ScriptMethod]
		public ScriptGuiObject IntegerField(ScriptParameterReference parameterRef, int x, int y, int width, int height)
		{
			IntegerField integerField = new IntegerField(GetNamedParamIdx(parameterRef), x, y, width, height, _decimal);
			ActualContainer.AddChild(integerField);
			return integerField.GetScriptObject();
		}



		[ScriptMethod]
		public ScriptGuiObject Itemlist(
			ScriptParameterReference parameterRef, ScriptValueList valueList, int x, int y, int width, int height,
			int itemWidth = 50, int itemHeight = 50, int labelRow = 1, int scrollBarVisible = -1, int itemPadding = 5)
		{
			ValueList list = ToFwList(valueList);
			ItemList itemList = new ItemList(GetFWParamRef(parameterRef), list, x, y, width, height, itemWidth, itemHeight, labelRow, scrollBarVisible, itemPadding);
			ActualContainer.AddChild(itemList);
			return itemList.GetScriptObject();			
		}



		[ScriptMethod]
		public ScriptGuiObject NumberField(ScriptParameterReference parameterRef, int x, int y, int width, int height)
		{
			NumberField numberField = new NumberField(GetNamedParamIdx(parameterRef), x, y, width, height, _decimal);
			ActualContainer.AddChild(numberField);
			return numberField.GetScriptObject();
		}



		[ScriptMethod]
		public void Page(Proc proc, string title)
		{
			Page page = new Page(title);
			// Unlike a dialog, the page is added to the current container before it is pushed, so
			// nested pages end up inside their parent.
			ActualContainer.AddChild(page);
			_containerStack.Push(page);

			if (proc != null)
			{
				((dynamic)proc).call();
				_containerStack.Pop();
			}
		}

		[ScriptMethod]
		public void PageEnd()
		{
			_containerStack.Pop();
		}


		[ScriptMethod]
		public ScriptGuiObject Slider(ScriptParameterReference parameterRef, double min, double max, int x, int y, int width, int height, double stepSize = 1.0)
		{
			// Only stepSize loses its sign, e.g. -0.5 becomes 0.5; min and max are passed as
			// given.
			Slider slider = new Slider(GetNamedParamIdx(parameterRef), min, max, x, y, width, height, _decimal, System.Math.Abs(stepSize));
			ActualContainer.AddChild(slider);
			return slider.GetScriptObject();
		}



		[ScriptMethod]
		public ScriptGuiObject TextField(ScriptParameterReference parameterRef, int x, int y, int width, int height)
		{
			// TextField always gets a precision of 1 rather than _decimal.
			TextField textField = new TextField(GetNamedParamIdx(parameterRef), x, y, width, height, 1);
			ActualContainer.AddChild(textField);
			return textField.GetScriptObject();
		}



		#endregion



		#region more gui object commands


		/// <summary>
		/// Applybutton, Cancelbutton and Okbutton all build the same plain Button; which command
		/// made it is not recorded on the object.
		/// </summary>
		[ScriptMethod]
		public ScriptGuiObject Applybutton(string text, int x, int y, int width, int height)
		{
			Button button = new Button(text, x, y, width, height);
			ActualContainer.AddChild(button);
			return button.GetScriptObject();
		}



		[ScriptMethod]
		public ScriptGuiObject Cancelbutton(string text, int x, int y, int width, int height)
		{
			Button button = new Button(text, x, y, width, height);
			ActualContainer.AddChild(button);
			return button.GetScriptObject();
		}



		[ScriptMethod]
		public ScriptGuiObject Okbutton(string text, int x, int y, int width, int height)
		{
			Button button = new Button(text, x, y, width, height);
			ActualContainer.AddChild(button);
			return button.GetScriptObject();
		}



		#endregion more gui commands




		#region helper methods

		private static NamedParameterIndex GetNamedParamIdx(ScriptParameterReference paramRef)
		{
			return paramRef.__FrameworkParameterReference.NamedIndex;
		}


		private static ParameterReference GetFWParamRef(ScriptParameterReference paramRef)
		{
			return paramRef.__FrameworkParameterReference;
		}


		private static ValueList ToFwList(ScriptValueList scriptValueList) 
		{
			// Unwrapping uses whatever interpreter
			// ProductTreeUpdateContext.CurrentScriptInterpreter holds at call time. The cast
			// throws InvalidCastException if the extracted object is not a ValueList.
			return (ValueList)scriptValueList.__ExtractFrameworkObject(ProductTreeUpdateContext.CurrentScriptInterpreter);
		}
		
		#endregion helper methods
	}
}
