/*
 * Maps a given material array onto the number of materials required.
 */
namespace Welnevan.VisualModeler3.Appearance
{
	public interface IMaterialMapping
	{
		IVisualMaterial[] MapMaterials(IVisualMaterial[] givenMaterials, int requiredMaterialCount);
	}
}
