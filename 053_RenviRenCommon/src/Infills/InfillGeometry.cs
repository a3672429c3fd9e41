/*
 * Identifies an infill geometry by its Id alone: equality and hashing both use Id, and the
 * geometry counts as rectangular only when Id is "Rectangular".
 */
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace RenviRen.Common.Infills
{
	[Managed]
	public class InfillGeometry : ManagedObjectWithId
	{
		public bool IsRectangular
		{
			get
			{
				return Id == "Rectangular";
			}
		}

		public override bool Equals(object obj)
		{
			var igo = obj as InfillGeometry;
			if(igo == null)
			{
				return false;
			}

			return igo.Id == Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}
	}
}
