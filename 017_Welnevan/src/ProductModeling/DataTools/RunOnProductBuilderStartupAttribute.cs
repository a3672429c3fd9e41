/*
 * Marks a tool for startup runs; RepositoryTool turns it into traits.
 */
using System;

namespace Welnevan.ProductModeling.DataTools
{
	public class RunOnProductBuilderStartupAttribute : Attribute
	{
		public bool NeedsARG { get; set; }
	}
}
