/*
 * Exposes the code, description and removed flag of a native H_OrderArticle through the pointer
 * kept by OrderArticleBase, reading it afresh on each access.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 511, DefaultLabel = "Order Article")]
	public partial class OrderArticle : Kernel.dotnet.OrderArticleBase
	{
		[ContextProperty(TranslateID = 2, DefaultLabel = "Code")]
		public unsafe string ID
		{
			get
			{
				// Labelled Code; each read copies the native string into a new managed string.
				return new string(GiveMe.stdwstring_Access_Property3(H_OrderArticle_Property2(this.pointer)));
			}
		}

		[ContextProperty(TranslateID = 43, DefaultLabel = "Description")]
		public unsafe string Description
		{
			get
			{
				return new string(GiveMe.stdwstring_Access_Property3(H_OrderArticle_Property1(this.pointer)));
			}
		}

		[ContextProperty(TranslateID = 512, DefaultLabel = "Is removed?")]
		public unsafe bool IsRemoved
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Only exactly 1 counts as removed; 0 or 2 would both read false.
				return H_OrderArticle_Property4((H_OrderArticle*)this.pointer) == 1;
			}
		}
	}
}
