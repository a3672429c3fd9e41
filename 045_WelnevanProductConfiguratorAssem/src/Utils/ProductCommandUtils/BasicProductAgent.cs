/*
 * Default agent in which the product owner is the root ProductInstance itself, so mapping in
 * either direction returns the same object. Its callbacks do nothing and update commands pass
 * through unchanged. Because ShowErrorMessageDialog is false, ProductCommand rethrows product
 * update errors instead of showing a dialog.
 */
using Welnevan.Commands;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils
{
	public class BasicProductAgent : IProductAgent
	{
		 /// <summary>
		 /// Shared instance used by the ProductCommand constructor that takes no agent.
		 /// </summary>
		 public static readonly BasicProductAgent Instance = new BasicProductAgent();

		public virtual bool ShowErrorMessageDialog
		{
			get { return false; }
		}

		#region Mappings
		public virtual object RootProduct2ProductOwner(ProductInstance rootProduct)
		{
			return rootProduct;
		}

		public virtual ProductInstance ProductOwner2RootProduct(object productOwner)
		{
			return (ProductInstance) productOwner;
		}

		public virtual ParameterInstanceCollection ProductOwner2RootParameters(object productOwner)
		{
			return ProductOwner2RootProduct(productOwner).Parameters;
		}
		#endregion

		#region Callback Methods
		public virtual void NotifyProductParameterChanged(ProductReference productReference)
		{

		}

		public virtual void NotifyProductUpdated(ProductReference productReference)
		{
			
		}
		#endregion

		public virtual Command ExtendProductUpdateCommand(ProductCommand command)
		{
			return command;
		}
	}
}
