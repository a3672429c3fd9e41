/*
 * Base for classes whose public instance methods marked with a data tool attribute become runnable
 * tools. The tools are built once by reflection at construction and exposed through Tools. The
 * generic subclass also keeps the typed repository.
 */
using System;
using System.Linq;
using System.Reflection;
using Welnevan.CodeGen.Abstractions;
using Welnevan.ProductModeling.Commands;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.Utils;
using Welnevan.ProductModeling.DefinitionDOM.Utils.Editing;

namespace Welnevan.ProductModeling.DataTools
{
	public abstract class RepositoryDataToolCollection : IRepositoryDataToolCollection
	{
		public ILibrary Library { get; }
		public IDiagnosticOutputWriter Output { get; }
		public IRepositoryBase Repository { get; }

		private readonly IRepositoryTool[] _tools;

		protected RepositoryDataToolCollection(IRepositoryBase repository, IDiagnosticOutputWriter output)
		{
			// Repository must be set before CreateTools runs, since a one-parameter tool reads
			// Collection.Repository.Type in its constructor.
			Repository = repository;
			Library = Repository.Library;
			Output = output;
			_tools = CreateTools();
		}

		private IRepositoryTool[] CreateTools()
		{
			// GetType() yields the runtime subclass, so methods declared by derived collections
			// are found.
			return GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => m.IsAttributeDefined<DataToolAttribute>())
				.Select(CreateTool)
				.ToArray();
		}

		private IRepositoryTool CreateTool(MethodInfo method)
		{
			// The parameter count picks the tool kind; a method with two or more parameters throws
			// and stops the whole collection from being built.
			switch (method.GetParameters().Length)
			{
				case 0:
					return new RepositoryTool(this, method);
				case 1:
					return new FilterableAggregateRootTool(this, method);
				default:
					throw new InvalidOperationException($"Can't create {nameof(IRepositoryTool)} tool for {method}");
			}
		}

		public System.Collections.Generic.IEnumerable<IRepositoryTool> Tools => _tools;
	}

	public class RepositoryDataToolCollection<T> : RepositoryDataToolCollection, IRepositoryDataToolCollection<T>
		where T : class, ICanBeEntity
	{
		protected readonly IRepository<T> _repository;

		public IRepository<T> ActualRepository => _repository;

		public RepositoryDataToolCollection(IRepository<T> repository, IDiagnosticOutputWriter output)
			: base(repository, output)
		{
			_repository = repository;
		}

		public RepositoryDataToolCollection(IRepository<T> repository)
			: base(repository, null)
		{
			_repository = repository;
		}
	}
}
