/*
 * Exposes a shape model to the context system and routes the supports fixations request to the
 * subclass that matches the native type code.
 */
namespace Kernel.dotnet.wrapper
{
	using System;

	[ContextClass(TranslateID = 599, DefaultLabel = "Shape Model")]
	public unsafe partial class ShapeModel : ShapeModelHandle
	{
		[ContextProperty(TranslateID = 51, DefaultLabel = "Type")]
		public ShapeType Type
		{
			get
			{
				return (ShapeType)(Module1.tsz(pointer));
			}
		}

		#region SupportsFixations
		[ContextProperty(TranslateID = 151, DefaultLabel = "Supports Fixations")]
		public SupportsFixations SupportsFixations
		{
			get
			{
				int type = Module1.tsz(pointer);
				// Codes 2 to 6 cast this to the matching subclass, which throws
				// InvalidCastException for an object of another class; any other code returns a
				// new empty SupportsFixations on each read.
				switch (type)
				{
					case 2:
						return ((OnePaneModel)this).SupportsFixations;
					case 3:
						return ((TwoPanesModel)this).SupportsFixations;
					case 4:
						return ((FacadeModel)this).SupportsFixations;
					case 5:
						return ((SloppedFacadeModel)this).SupportsFixations;
					case 6:
						return ((VerandaModel)this).SupportsFixations;
				}
				return new SupportsFixations();
			}

			#endregion SupportsFixations
		}
	}

}
