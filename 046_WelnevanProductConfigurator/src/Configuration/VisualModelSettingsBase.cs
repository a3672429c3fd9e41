/*
 * Base for visual-model settings that keep a default smoothing angle in degrees, expose it in
 * radians by conversion and build an angle-limit smoothing technique from it.
 */
using System;
using System.Xml.Linq;
using Welnevan.MathF.Extrusion;

namespace Welnevan.ProductConfigurator.Configuration
{
	//----------------------------------------------------------------
	public abstract class VisualModelSettingsBase : FunctionalitySettings
	{
		//------------------------------------------------------------
		// Properties

		//-----------------------------------------------------------
		public const float StaticDefaultSmoothAngleInDeg = 20.0f;

		//-----------------------------------------------------------
		public abstract float DefaultSmoothAngleInDeg { get; set; }

		//-----------------------------------------------------------
		public float DefaultSmoothAngleInRad
		{
			get
			{
				// Converted on each access, so 20 degrees reads back as about 0.349 radians;
				// setting radians stores the degree equivalent.
				return MathF.MathX.Deg2Rad(DefaultSmoothAngleInDeg);
			}
			set
			{
				DefaultSmoothAngleInDeg = MathF.MathX.Rad2Deg(value);
			}
		}
		//-----------------------------------------------------------
		public SmoothingTechnique DefaultSmoothing
		{
			// A new SmoothByAngleLimit is built from the current angle on every read.
			get { return new SmoothByAngleLimit(DefaultSmoothAngleInRad); }
		}
		
		//------------------------------------------------------------
		protected VisualModelSettingsBase(ProductLibrary library, XContainer parentXml, VisualModelSettingsBase basedOn)
			: base(library, parentXml, basedOn)
		{
		}
	}
}
