using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Attributes;
using IronRuby.Builtins;



namespace Welnevan.ProductConfigurator.GUI
{


	public class ProductGui : FunctionalityInstance
	{


		#region fields & properties

		/// <summary>
		/// Gets or sets the root <see cref="GuiObject"/>.
		///   After script evaluation this contains a tree of all gui elements.	
		/// </summary>
		public GuiObject RootElement { get; private set; }

		/// <summary>
		/// Gets or sets the startup dialog where you can preset values for the product.
		/// </summary>
		/// <value>startup dialog or null</value>
		public Dialog StartupDialog { get; internal set; }
		
		private List<ValueList> _allValueLists = new List<ValueList>();
		private Dictionary<NamedParameterIndex, string> _referencedParameters = new Dictionary<NamedParameterIndex, string>();

		public new ProductGuiDefinition Definition { get { return (ProductGuiDefinition)base.Definition; } }

		public override string DisplayName
		{
			get { return "gui script"; }
		}

		/// <summary>
		/// Gets all the parameters that are directly or indirectly referenced by the gui.
		/// </summary>
		public IDictionary<NamedParameterIndex, string> ReferencedParameters
		{
			get { return _referencedParameters; }
		}

		public IEnumerable<ValueList> AllValueLists
		{
			get { return _allValueLists; }
		}
		
		#endregion fields & properties



		#region construction


		public ProductGui(ProductGuiDefinition definition, FunctionalityGroupInstance group)
			: base(definition, group) {
			RootElement = new Container();
		}



		#endregion construction



		#region methods

		protected override void OnCompleted(FunctionalityUpdateContext funcContext)
		{
			this.PostProcess();
		}


		/// <summary>
		/// Cleans up the tree.
		/// </summary>
		private void PostProcess() {
			// we need to take care of the root elements. every elemnt has a container as a parent.
			// this is to ensure that it looks consequent when gui elements are added, as there are so many possibilities
			// a) find pages only (=> accordion)
			// b) find pages and other elements (= Exception)


			// a)
			if (RootElement.Children.Count() > 1)
			{
				// Several top-level pages are moved under an accordion, which then becomes the
				// root.
				if (RootElement.Children.All(child => child is Page))
				{
					var acc = new Accordion();
					foreach (var child in RootElement.Children) { acc.AddChild(child); }
					RootElement.RemoveAllChildren();
					RootElement = acc;
				}
				else if (RootElement.Children.Any(child => child is Page))
				{
					// Mixing pages with other elements at the top level is rejected.
					throw new Exception("Cannot have other elements beside Pages in the root node.");
				}
			}
			else if ((RootElement.Children.FirstOrDefault() as Page) != null)
			{
				// The children are copied to a list first because removing them from the root is
				// not safe while iterating the page's live collection.
				var childList = new List<GuiObject>(RootElement.Children.First().Children);
				RootElement.RemoveAllChildren();
				foreach (var child in childList) { RootElement.AddChild(child); }
			}

			// Post-processing runs after the root is restructured so it sees the final tree; the
			// startup dialog sits outside the tree and is processed separately.
			this.RootElement.PostProcess(this);
			if (this.StartupDialog != null)
			{
				this.StartupDialog.PostProcess(this);
			}
		}

		internal string RegisterReferencedParameter(NamedParameterIndex parameterIndex)
		{
			string value;
			// The value string is read once, on first registration; later calls return the cached
			// value even if the parameter has changed.
			if (!_referencedParameters.TryGetValue(parameterIndex, out value))
				value = _referencedParameters[parameterIndex] = Product.Parameters[parameterIndex.Name].GetValueString(parameterIndex.Index);
			return value;
		}

		internal void RegisterValueList(ValueList valueList)
		{
			// Keeps each value list once; Contains uses the list's equality, which is reference
			// equality unless ValueList overrides it.
			if (!this._allValueLists.Contains(valueList))
				this._allValueLists.Add(valueList);
		}



		#endregion methods



		#region copying

		protected override FunctionalityInstance Duplicate(DuplicationContext context)
		{
			// Root, dialog and collections go through the same duplication context so shared
			// references stay shared in the copy.
			var clone = new ProductGui(this.Definition, context.Duplicate(this.Group)) 
			{
				RootElement = context.Duplicate(this.RootElement),
				StartupDialog = context.Duplicate(this.StartupDialog)
			};
			clone.CopyDataIntoClone(this, context);
			return clone;
		}

		private void CopyDataIntoClone(ProductGui original, DuplicationContext context)
		{
			this._allValueLists = context.Duplicate(original._allValueLists);
			this._referencedParameters = context.Duplicate(original._referencedParameters);	
		}

		#endregion copying


		#region static members

		public static GuiObject TryGetGuiRootElement(ProductInstance product) {
			var gui = product.TryGetFunctionality(FunctionalityFlags.Gui) as ProductGui;
			if (gui == null) { 
				return null;
			}

			return gui.RootElement;
		}

		public static GuiObject TryGetStartupDialog(ProductInstance product) {
			var gui = product.TryGetFunctionality(FunctionalityFlags.Gui) as ProductGui;
			if (gui == null) {
				return null;
			}

			return gui.StartupDialog;
		}		

		#endregion static members
	}
}
