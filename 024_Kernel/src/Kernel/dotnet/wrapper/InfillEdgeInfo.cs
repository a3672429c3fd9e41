/*
 * Wraps a native infill-edge record, where Length and Psi are read again through the base class
 * pointer on each access.
 */
namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 899, DefaultLabel = "Infill Edge Info")]
	public class InfillEdgeInfo : Kernel.dotnet.EdgeInfoBase
	{
		public unsafe InfillEdgeInfo(H_InfillEdgeInfo* t) : base(t)
		{
		}

		[ContextProperty(TranslateID = 900, DefaultLabel = "Length (m)")]
		public unsafe double Length => Module1.svj(pointer);

		[ContextProperty(TranslateID = 551, DefaultLabel = "Psi (W/mK)")]
		public unsafe double Psi => Module1.svi(pointer);

		private Edge _edge;

		[ContextProperty(TranslateID = 135, DefaultLabel = "Edge")]
		public unsafe Edge Edge
		{
			get
			{
				// Built once on first read and then reused, so later reads return the same Edge
				// object.
				if (_edge == null)
				{
					_edge = new Edge(Module1.svh(pointer));
				}
				return _edge;
			}
		}
	}
}
