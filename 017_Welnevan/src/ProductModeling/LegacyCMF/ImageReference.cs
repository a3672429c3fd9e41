/*
 * Holds one loaded image with its id, which the attribute derives from the document name including
 * extension; a duplicate shares the same Image instance.
 */
using System.Drawing;

namespace Welnevan.ProductModeling.LegacyCMF
{
	[HighPriority(10)]
	[Managed]
	[IdDefinedByDocumentName(IncludeExtension = true)]
	public class ImageReference : IDuplicatable
	{
		[Id]
		public virtual string Id { get; set; }

		public Image Image { get; set; }

		public override string ToString()
		{
			return Id;
		}

		public object Duplicate(DuplicationContext ctx)
		{
			return new ImageReference
			{
				Id = Id,
				Image = Image
			};
		}
	}
}
