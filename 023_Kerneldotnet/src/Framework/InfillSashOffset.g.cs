namespace Kernel.dotnet.Framework
{
	public class InfillSashOffset
	{
		public double SASH_T;

		public double SASH_B;

		public double SASH_L;

		public double SASH_R;

		public double SASH_Z;

		public double ABREITE_L;

		public double ABREITE_R;

		public double ABREITE_T;

		public double ABREITE_B;

		public InfillSashOffset(InfillSashOffset value)
		{
			SASH_T = value.SASH_T;
			SASH_B = value.SASH_B;
			SASH_L = value.SASH_L;
			SASH_R = value.SASH_R;
			SASH_Z = value.SASH_Z;
			ABREITE_L = value.ABREITE_L;
			ABREITE_R = value.ABREITE_R;
			ABREITE_T = value.ABREITE_T;
			ABREITE_B = value.ABREITE_B;
		}

		public InfillSashOffset()
		{
			SASH_T = 0.0;
			SASH_B = 0.0;
			SASH_L = 0.0;
			SASH_R = 0.0;
			SASH_Z = 0.0;
			ABREITE_L = 0.0;
			ABREITE_R = 0.0;
			ABREITE_T = 0.0;
			ABREITE_B = 0.0;
		}
	}
}
