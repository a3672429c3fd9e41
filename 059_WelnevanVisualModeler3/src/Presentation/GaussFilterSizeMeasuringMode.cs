namespace Welnevan.VisualModeler3.Presentation
{
	/// <summary>
	/// Sets whether the filter size is measured in world units or in shadow map pixels.
	/// </summary>
	public enum GaussFilterSizeMeasuringMode
	{
		WorldUnits, ShadowMapPixels,
		// The name RenviRen's shadow settings use: sizes in the units of the scene.
		FarClipPlane = WorldUnits
	}
}
