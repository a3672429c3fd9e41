/*
 * Texture addressing modes, with None as zero; MaterialDefinition defaults to Wrap.
 */
namespace Welnevan.VisualModeler3.Appearance
{
	public enum TextureAddressingMode
	{
		None = 0,
		Wrap,
		Mirror,
		Clamp,
		Border,
		MirrorOnce
	}
}
