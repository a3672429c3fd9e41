namespace Kernel.dotnet.Framework
{
	public class EdgeEndInNodeData
	{
		private EndEdgeType mpEndType;

		private EdgeEndEnum mEdgeEnd;

		public EdgeEndInNodeData()
		{
			mpEndType = new EndEdgeType();
		}

		public EndEdgeType EndType
		{
			get
			{
				return mpEndType;
			}
			set
			{
				mpEndType = value;
			}
		}

		public EdgeEndEnum EdgeEnd
		{
			get
			{
				return mEdgeEnd;
			}
			set
			{
				mEdgeEnd = value;
			}
		}
	}
}
