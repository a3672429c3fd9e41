/*
 * Undoable command that removes product component definitions by id from a list definition proxy
 * repository, and on undo restores them by saving each one back.
 */
using Welnevan.Utils;
using Welnevan.Commands;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.Utils.Editing;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ProductModeling.Commands
{
	public class RemoveDefinitionFromListDefinitionProxyRepositoryCommand : Command
	{
		public ListDefinitionProxyRepository ListDefinitionProxyRepository
		{
			get;
			private set;
		}

		public IList<ProductComponentDefinition> Items
		{
			get;
			private set;
		}

		public RemoveDefinitionFromListDefinitionProxyRepositoryCommand(ListDefinitionProxyRepository listDefinitionProxyRepository, ProductComponentDefinition item)
			:this(listDefinitionProxyRepository, new[] { item })
		{

		}

		public RemoveDefinitionFromListDefinitionProxyRepositoryCommand(ListDefinitionProxyRepository listDefinitionProxyRepository, IList<ProductComponentDefinition> list)
		{
			ListDefinitionProxyRepository = listDefinitionProxyRepository;
			Items = list;
		}

		protected override bool ExecuteCore()
		{
			// Uses the non-short-circuit & so every item is removed even after one fails. The
			// result is true only if each Remove returned Removed, and it is true for an empty
			// list.
			return Items
				.Aggregate(true, (current,productComponentDefinition) => current & (ListDefinitionProxyRepository.Remove(productComponentDefinition.Id)==RepositoryChangeInfo.Removed));
		}

		protected override void UnexecuteCore()
		{
			// Saves every item, including any whose removal did not report Removed.
			foreach (var item in Items)
			{
				ListDefinitionProxyRepository.Save(item);
			}
		}
	}
}
