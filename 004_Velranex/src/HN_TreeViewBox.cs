/*
 * A lazily created single instance that holds the main tree and its five icon lists.
 * SetTreeDrawing replaces all six together, and until it is called every property reads null.
 */
using System.Windows.Forms;

/// <summary>How the main tree draws its entries: the icon lists of each size.</summary>
public class HN_TreeViewBox
{
	private static HN_TreeViewBox s_Instance;

	private HN_TreeViewBox()
	{
	}

	/// <summary>
	/// The instance is created on the first read, and every later read returns that same object.
	/// </summary>
	public static HN_TreeViewBox Instance => s_Instance ?? (s_Instance = new HN_TreeViewBox());

	public TreeView TreeView { get; private set; }

	public ImageListGetter Icons16x16 { get; private set; }

	public ImageListGetter Icons20x20 { get; private set; }

	public ImageListGetter Icons22x20 { get; private set; }

	public ImageListGetter Icons24x24 { get; private set; }

	public ImageListGetter Icons30x28 { get; private set; }

	public void SetTreeDrawing(TreeView tree, ImageListGetter icons16x16, ImageListGetter icons20x20, ImageListGetter icons22x20, ImageListGetter icons24x24, ImageListGetter icons30x28)
	{
		TreeView = tree;
		Icons16x16 = icons16x16;
		Icons20x20 = icons20x20;
		Icons22x20 = icons22x20;
		Icons24x24 = icons24x24;
		Icons30x28 = icons30x28;
	}
}
