/*
 * Wraps one attributed method as a runnable tool: it builds the Id, display name and traits from
 * the method and its attributes, and invokes the method on its collection by reflection.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Welnevan.CodeGen.Abstractions;
using Welnevan.DebugUtils;
using Welnevan.ProductModeling.Data;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DataTools
{
	internal class RepositoryTool : IRepositoryTool
	{
		public string Id { get; }
		public string DisplayName { get; }
		public string Description { get; }
		public IRepositoryDataToolCollection Collection { get; }
		public IAnyRepository Repository => Collection.Repository.ToAnyRepository();

		protected readonly MethodInfo _method;

		public virtual Task RunAsync()
		{
			return InvokeToolMethodAsync(new object[0]);
		}

		public DataToolTraits Traits { get; }

		protected Task InvokeToolMethodAsync(object[] args)
		{
			// Only a return type of exactly Task is handed back; any other method runs
			// synchronously inside a started task, and its result is dropped.
			if (_method.ReturnType == typeof(Task))
				return (Task)InvokeToolMethodImpl(args);

			return Task.Factory.StartNew(() => { InvokeToolMethodImpl(args); });
		}

		private object InvokeToolMethodImpl(object[] args)
		{
			return _method.Invoke(Collection, args);
		}

		public RepositoryTool(RepositoryDataToolCollection collection, MethodInfo method)
		{
			if (method.DeclaringType == null)
				throw new ArgumentException(nameof(method));

			Collection = collection;
			_method = method;
			// The Id is the declaring type's friendly full name plus the method name.
			Id = MethodToId(method);
			var toolAttr = _method.TryGetSingleAttribute<DataToolAttribute>();
			DisplayName = string.IsNullOrWhiteSpace(toolAttr.DisplayName)
				? ToSentenceCase(_method.Name)
				: toolAttr.DisplayName;
			Description = toolAttr.Description;
			Traits = toolAttr.Traits;

			var rst = method.TryGetSingleAttribute<RunOnProductBuilderStartupAttribute>();
			if (rst != null)
			{
				// The startup attribute adds traits on top of those taken from the data tool
				// attribute.
				Traits |= DataToolTraits.RunOnProductBuilderStartup;
				if (rst.NeedsARG)
				{
					Traits |= DataToolTraits.NeedsARG;
				}
			}
		}

		public static string MethodToId(MethodInfo method)
		{
			return method.DeclaringType.GetFriendlyFullName() + "." + method.Name;
		}

		/// <summary>
		/// For example, FixBrokenLinks_Now becomes "FixBrokenLinks - Now", then each
		/// lowercase-uppercase pair is split, giving "Fix broken links - Now".
		/// </summary>
		private static string ToSentenceCase(string str)
		{
			// insert a dash - where to _
			str = str.Replace("_", " - ");
			// convert to sentence case
			return Regex.Replace(str, "[a-z][A-Z]", m => $"{m.Value[0]} {char.ToLower(m.Value[1])}");
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
