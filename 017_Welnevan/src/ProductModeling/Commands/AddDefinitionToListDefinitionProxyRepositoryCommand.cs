/*
 * Wraps adding one or more product component definitions to a list-backed proxy repository as an
 * undoable command: executing saves each definition, and undoing removes each one by its Id.
 */
using System.Collections.Generic;
using Welnevan.Commands;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.Utils.Editing;

namespace Welnevan.ProductModeling.Commands
{
	public class AddDefinitionToListDefinitionProxyRepositoryCommand : Command
	{
		public ListDefinitionProxyRepository ListDefinitionProxyRepository { get; }
		public IList<ProductComponentDefinition> Items { get; }

		/// <summary>
		/// Wraps the single definition in a one-element array so that both constructors share one
		/// path.
		/// </summary>
		public AddDefinitionToListDefinitionProxyRepositoryCommand(ListDefinitionProxyRepository listDefinitionProxyRepository, ProductComponentDefinition item)
			: this(listDefinitionProxyRepository, new[] { item })
		{
		}

		public AddDefinitionToListDefinitionProxyRepositoryCommand(ListDefinitionProxyRepository listDefinitionProxyRepository, IList<ProductComponentDefinition> list)
		{
			ListDefinitionProxyRepository = listDefinitionProxyRepository;
			// The list is kept by reference, so changes made to it before undo change which ids
			// get removed.
			Items = list;
		}

		protected override bool ExecuteCore()
		{
			foreach (var item in Items)
			{
				ListDefinitionProxyRepository.Save(item, null);
			}
			return true;
		}

		protected override void UnexecuteCore()
		{
			foreach (var item in Items)
			{
				ListDefinitionProxyRepository.Remove(item.Id);
			}
		}
	}
}
