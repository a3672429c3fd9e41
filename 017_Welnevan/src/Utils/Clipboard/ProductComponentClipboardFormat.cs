/*
 * Clipboard format tied to one ClassMeta; its name is "ProductBuilder_" followed by that class's
 * SimpleName.
 */
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;

namespace Welnevan.Utils.Clipboard
{
	public class ProductComponentClipboardFormat : IClipboardFormat
	{
		public ProductComponentClipboardFormat(ClassMeta classMeta)
		{
			ClassMeta = classMeta;
		}

		public string FormatName
		{
			get { return "ProductBuilder_" + ClassMeta.SimpleName; }
		}

		public ClassMeta ClassMeta { get; }
	}
}
