/// <summary>
/// The kernel's providers that the machining (IPA) editor calls through the manager: sub-articles,
/// their containers, 3-D drawings and window drawings, and the kernel's memory.
/// </summary>
public partial class HN_Manager
{
	internal static readonly H_SubPieceArticleProvider subarticle_provider = new H_SubPieceArticleProvider();

	internal static readonly H_SubPieceArticleContainerProvider container_provider = new H_SubPieceArticleContainerProvider();

	internal static readonly H_Drawing3DsProvider drawing3Ds_provider = new H_Drawing3DsProvider();

	internal static readonly H_WindDrawingProvider win_drawing_provider = new H_WindDrawingProvider();

	/// <summary>A zeroed block of the kernel's memory.</summary>
	public static unsafe void* Alloc(ulong size)
	{
		return Module1.@new(size);
	}
}
