/*
 * Undoable command that applies the collected parameter changes to products and can then
 * re-evaluate those products. On first execution it lets subclasses add changes, then freezes them
 * into per-product snapshots. Execute writes the updated values and undo writes the originals;
 * each is followed by agent notifications and the configured product updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.ProductConfigurator.Assembling.ExceptionLogging;
using Welnevan.ProductConfigurator.Assembling.Forms;

namespace Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils
{
	public class ProductCommand : Command
	{
		private readonly object _defaultProductOwner;
		private readonly ProductUpdateSettings _updateSettings;
		private UpdateOptions _updateOptions;
		private readonly IProductAgent _agent;

		public ParameterChangeCollection ParameterChanges { get; private set; }


		public ProductCommand(object defaultProductOwner = null, ProductUpdateSettings updateSettings = ProductUpdateSettings.DoNotUpdate,
			UpdateOptions updateOptions = UpdateOptions.None)
			: this(BasicProductAgent.Instance, defaultProductOwner, updateSettings, updateOptions)
		{
		}

		public ProductCommand(IProductAgent mapping, object defaultProductOwner = null, ProductUpdateSettings updateSettings = ProductUpdateSettings.DoNotUpdate,
			UpdateOptions updateOptions = UpdateOptions.None)
		{
			_agent = mapping;
			_defaultProductOwner = defaultProductOwner;
			ParameterChanges = new ParameterChangeCollection(_agent, _defaultProductOwner);
			_updateSettings = updateSettings;
			_updateOptions = updateOptions;
		}

		internal void ExecuteExtended(ICommandProcessor commandProcessor, Action<string> errorLogger = null)
		{
			var cmd = _agent.ExtendProductUpdateCommand(this);

			commandProcessor.ProcessCommand(cmd);
		}

		/// <summary>
		/// Hook for subclasses to fill ParameterChanges just before the first execution.
		/// </summary>
		protected virtual void AddParameterChanges()
		{
			// nop
		}

		private Dictionary<ProductReference, FixedProductChangeData> _fixedChanges = new Dictionary<ProductReference, FixedProductChangeData>();

		protected override bool FirstExecuteCore()
		{
			AddParameterChanges();
			// The snapshots are built only once, here, so redo through ExecuteCore and undo reuse
			// the same original and updated values.
			_fixedChanges = ParameterChanges.GetFixedProductChanges();
			return ExecuteCore();
		}

		private void UpdateProduct(bool originalState)
		{
			foreach (var pair in _fixedChanges)
			{
				pair.Value.UpdateValues(pair.Key.Product, originalState);
				_agent.NotifyProductParameterChanged(pair.Key);
			}

			if (_updateSettings != ProductUpdateSettings.DoNotUpdate)
			{
				// Updates either each changed product or its root. Distinct makes sure that, for
				// example, two changed children of one root update that root only once.
				var products = from p in ParameterChanges.ChangedProducts 
							   select (_updateSettings == ProductUpdateSettings.UpdateChangedProducts ? p : p.RootProduct);

				foreach (var product in products.Distinct())
				{
					try
					{
						product.Update(_updateOptions);
					}
					catch (Exception e)
					{
						Console.WriteLine(ExceptionMessageMap.Instance.GetMessage(e));
						Console.Out.Flush();

						// With a dialog, the failure is shown and the loop moves to the next
						// product, skipping NotifyProductUpdated for the failed one. Without a
						// dialog, the exception propagates and the remaining products are not
						// updated.
						if (_agent.ShowErrorMessageDialog)
						{
							var form = new ProductUpdateErrorForm(product, ExceptionMessageMap.Instance.GetMessage(e), null);
							form.ShowDialog();
						}
						else
						{
							throw;
						}
						continue;
					}
					_agent.NotifyProductUpdated(new ProductReference(_agent, product));
				}
			}
		}

		protected override bool ExecuteCore()
		{
			UpdateProduct(false);
			return true;
		}

		protected override void UnexecuteCore()
		{
			UpdateProduct(true);
		}
	}
}
