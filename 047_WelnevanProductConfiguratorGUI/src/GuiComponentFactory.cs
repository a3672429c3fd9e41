/*
 * Turns a tree of GuiObjects into a matching tree of UI controls by finding an interpreter for
 * each object's type. Subclasses fill the type-to-interpreter map in Init, which runs from this
 * base constructor before any derived constructor body. CreateGuiComponent walks the GuiObject
 * tree depth-first. Each interpreter creates and configures its control, then attaches the
 * controls built for the children.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI;


namespace Welnevan.ProductConfigurator.GUI
{
	public abstract class GuiComponentFactory
	{
		private Dictionary<Type, GuiObjectInterpreter> _interpreters = new Dictionary<Type, GuiObjectInterpreter>();


		public GuiComponentFactory() { this.Init(); }

		protected abstract void Init();



		
		protected void RegisterInterpreter<TGuiObject>(GuiObjectInterpreter interpreter)
			where TGuiObject : GuiObject
		{
			// Registering the same type again replaces the earlier interpreter.
			_interpreters[typeof(TGuiObject)] = interpreter;
		}



		
		protected void RegisterInterpreter(Type componentType, GuiObjectInterpreter interpreter)
		{
			_interpreters[componentType] = interpreter;
		}



		
		private GuiObjectInterpreter GetComponentInterpreter(GuiObject obj)
		{
			Type objType = obj.GetType();
			GuiObjectInterpreter interpreter = null;
			// Walks up the base-type chain, so a subclass without its own entry uses its nearest
			// registered ancestor's interpreter. An entry for object is never consulted, and null
			// is returned when nothing matches.
			while ((interpreter == null) && (objType != typeof(object)))
			{	
				this._interpreters.TryGetValue(objType, out interpreter);
				// if this type doesn't have an entry the base type is used 
				objType = objType.BaseType;
			}
			
			return interpreter;
		}



		

		public object CreateGuiComponent(GuiObject obj, IProductUpdateManager productGuiManager)
		{
			GuiObjectInterpreter interpreter = GetComponentInterpreter(obj);
			
			object controlObj = interpreter.CreateUIComponent();
			interpreter.ConfigureUIComponent(controlObj, obj, productGuiManager);

			foreach (GuiObject child in obj.Children)
			{
				object childControlObj = CreateGuiComponent(child, productGuiManager);
				interpreter.AddChildToContainer(controlObj, childControlObj);
			}

			return controlObj;
		}
	}
}
