using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Hands out the images of an image list of the main window by index; an index outside the list
/// gives a blank image of the list's size.
/// </summary>
public class ImageListGetter
{
	private readonly ImageList m_ImageList;
	private readonly SCT_PointInt m_Size;

	public ImageListGetter(ImageList imageList, SCT_PointInt size)
	{
		m_ImageList = imageList;
		m_Size = size;
	}

	public ImageList ImageList => m_ImageList;

	public SCT_PointInt Size => m_Size;

	public Image this[int index] => op_Subscript(index);

	public Image op_Subscript(int index)
	{
		if (index >= 0 && index < m_ImageList.Images.Count)
		{
			return m_ImageList.Images[index];
		}
		return new Bitmap(m_Size.X, m_Size.Y);
	}
}
