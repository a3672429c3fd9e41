/*
 * Connects a configurator GUI panel to product editing. It builds the panel from a product's GUI
 * description, batches parameter edits into one pending ProductCommand, and runs that command
 * through the command processor on UpdateProduct. Edits from ChangeParameter apply to every
 * product currently selected in the product tool. The command is cleared after it runs, so the
 * next edit starts a new one. A startup dialog may accompany the panel; it is shown only after
 * HandleToolAttached and is reused when the panel is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductConfigurator.Assembling.Forms;
using Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.UIControls;
using Accordion = Welnevan.UIControls.Accordion;

namespace Welnevan.ProductConfigurator.Assembling.Utils
{
	public class UserInterfaceManager : IProductUpdateManager
	{
		public event Action<string> ErrorLogger;
		private readonly GuiComponentFactory _factory;
		// ! may be disposed
		private readonly Control _guiPanel;
		private readonly ICommandProcessor _commandProcessor;
		private readonly IProductAgent _agent;
		private readonly ProductUpdateSettings _updateSettings;
		private readonly UpdateOptions _updateOptions;
		private readonly Size _initialGuiPanelSize;

		private bool _showGuiStartupDlg;
		private Form _guiStartupDlg;

		private readonly ProductLibrary _library;
		private readonly IProductSelectionHandler _productTool;


		private ProductCommand _productCommand; // != null, if parameter were changed but not updated yet

		public UserInterfaceManager(ProductLibrary library, GuiComponentFactory factory,
			Control guiPanel, UpdateOptions updateOptions,
			ICommandProcessor commandProcessor, IProductAgent productAgent, ProductUpdateSettings updateSettings,
			IProductSelectionHandler productTool)
		{
			if (library == null)
			{
				throw new ArgumentNullException("library");
			}
			_library = library;
			_productTool = productTool;
			_factory = factory;
			_guiPanel = guiPanel;
			_initialGuiPanelSize = _guiPanel.Size;
			// Every command built here interrupts an update when a boolean parameter value is
			// false, whatever options the caller passed.
			_updateOptions = updateOptions | UpdateOptions.InterruptWhenBooleanParameterValueIsFalse;
			_updateSettings = updateSettings;
			_commandProcessor = commandProcessor;
			_agent = productAgent;

			// Closes the startup dialog together with the panel it belongs to.
			_guiPanel.Disposed += (s, e) =>
			{
				CloseGuiStartupDlg();
			};
		}

		public void HandleToolAttached()
		{
			// delay showing of the reset-dialog until the parent form has been shown
			_showGuiStartupDlg = true;
		}

		private void CloseGuiStartupDlg()
		{
			if (_guiStartupDlg != null)
			{
				_guiStartupDlg.Close();
			}
		}

		public void ClearGui()
		{
			_guiPanel.Controls.Clear();
			CloseGuiStartupDlg();
		}

		public void SetGuiFromProduct(ProductInstance product)
		{
			if (_guiPanel.IsDisposed)
			{
				return;
			}
			var rootElement = ProductGui.TryGetGuiRootElement(product);
			var control = (Control)_factory.CreateGuiComponent(rootElement, this);

			// The open accordion page is read before the rebuild and restored afterwards, so the
			// user stays on the same page.
			var pageIndex = GetAccordionPageIndex();
			var h = control.PreferredSize.Height;

			using (new SuspendDrawingRegion(_guiPanel))
			{
				_guiPanel.Controls.Clear();
				_guiPanel.Controls.Add(control);
			}

			// Adds the panel's non-client overhead to the content height: Height 210 with
			// ClientSize.Height 200 and a preferred height of 300 gives 310.
			_guiPanel.Height = h + (_guiPanel.Height - _guiPanel.ClientSize.Height);

			SetAccordionPageIndex(pageIndex);

			ShowStartupDialog(product);
		}

		public void SetGuiFromControl(Control gui)
		{
			using (new SuspendDrawingRegion(_guiPanel))
			{
				_guiPanel.Controls.Clear();
				_guiPanel.Size = _initialGuiPanelSize;
				_guiPanel.Controls.Add(gui);

				_guiPanel.Height = gui.PreferredSize.Height + (_guiPanel.Height - _guiPanel.ClientSize.Height);
			}
		}

		private void ShowStartupDialog(ProductInstance product)
		{
			var dlg = ProductGui.TryGetStartupDialog(product);
			if (dlg == null)
			{
				return;
			}
			var form = (Form) _factory.CreateGuiComponent(dlg, this);
			if (_guiStartupDlg == null || _guiStartupDlg.IsDisposed)
			{
				_guiStartupDlg = form;
				// The dialog's location is treated as relative to the panel and converted to
				// screen coordinates.
				_guiStartupDlg.Location = _guiPanel.PointToScreen(_guiStartupDlg.Location);
			}
			else
			{
				_guiStartupDlg.SuspendLayout();
				_guiStartupDlg.Controls.Clear();
				// The controls are copied to an array first because adding a control to another
				// parent removes it from form.Controls, which would disturb iteration over that
				// collection.
				var controls = new Control[form.Controls.Count];
				form.Controls.CopyTo(controls, 0);

				foreach (var c in controls)
				{
					_guiStartupDlg.Controls.Add(c);
				}
				_guiStartupDlg.ResumeLayout();

			}
			// The dialog is shown once per HandleToolAttached call; later rebuilds only refresh
			// its contents.
			if (_showGuiStartupDlg)
			{
				_guiStartupDlg.Show(_guiPanel);
				_showGuiStartupDlg = false;
			}
		}

		private int GetAccordionPageIndex()
		{
			if (_guiPanel.Controls.Count == 1)
			{
				var accordion = _guiPanel.Controls[0] as Accordion;
				if (accordion != null)
				{
					return accordion.SelectedIndex;
				}
			}
			// A value of -1 means the panel does not hold exactly one Accordion, and
			// SetAccordionPageIndex ignores it.
			return -1;
		}

		private void SetAccordionPageIndex(int index)
		{
			if (_guiPanel.Controls.Count == 1 && index != -1)
			{
				var accordion = _guiPanel.Controls[0] as Accordion;
				if (accordion != null)
				{
					accordion.SelectedIndex = index;
				}
			}
		}


		public void ShowDimensionDialog(IDimension dimension, Point mouseScreen)
		{

			// Opens near the mouse, 40 pixels left and 15 pixels up, filled in with the distance
			// between the dimension's end points; confirming applies the value and updates the
			// product at once.
			var dlg = new DimensionDialog
			{
				StartPosition = FormStartPosition.Manual,
				Location = new Point(mouseScreen.X - 40, mouseScreen.Y - 15),
				Value = Vect3F.Distance(dimension.Start, dimension.End)
			};
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				ChangeParameter(dimension.ParameterIndex, dlg.Value);
				UpdateProduct();
			}
		}

		public ProductLibrary Library
		{
			get { return _library; }
		}

		public void UpdateProduct()
		{
			if (_productCommand != null)
			{
				// The agent may wrap the command before the processor runs it.
				_productCommand.ExecuteExtended(_commandProcessor, ErrorLogger);
				_productTool.NotifyProductsUpdated();
				_productCommand = null;
			}
		}

		public void ChangeParameter(NamedParameterIndex idx, object value)
		{
			if (_productCommand == null)
			{
				// No default owner is given, so each change must name its product, as the loop
				// below does.
				_productCommand = new ProductCommand(_agent, null, _updateSettings, _updateOptions);
			}
			foreach (var product in _productTool.SelectedProducts)
			{
				_productCommand.ParameterChanges.AddParameterChange(product, idx, value);
			}
		}
	}
}
