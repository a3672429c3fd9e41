/*
 * Base type giving each graph element the graph that created it.
 */
namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph
{
	public class ARGElementBase
	{
		internal AggregateRootGraph Graph { get; }

		protected ARGElementBase(AggregateRootGraph graph)
		{
			Graph = graph;
		}
	}
}
