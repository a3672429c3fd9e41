/*
 * A directional light: an enabled flag, diffuse and specular colours, and a Direction in which the
 * light travels. The sun's position is therefore read from the negated Direction, and white lights
 * are built by negating a spherical unit vector. Every scaling and rotation helper clones the
 * light first and returns the modified copy, so the original is never changed.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.MathF;


namespace Welnevan.VisualModeler3.Presentation
{
  public class DirectionalLightParameters : IDuplicatable
  {
    public bool Enabled { get; set; }
    public Vect3F DiffuseColor { get; set; }
    public Vect3F SpecularColor { get; set; }
    public Vect3F Direction { get; set; }

    /// <summary>
    /// Negating Direction gives the vector pointing toward the light. Converting it and normalizing
    /// yields the sun's spherical coordinates.
    /// </summary>
    public SphericalCoordsF SphericalCoordsOfSun => SphericalCoordsF.FromCartesian(-Direction).Normalized;

    #region IDuplicatable Members
    
    public object Duplicate(DuplicationContext ctx)
    {
      // ctx is not consulted; duplication is the same as Clone.
      return Clone();
    }

    #endregion

    public DirectionalLightParameters Clone()
    {
      return new DirectionalLightParameters
      {
        Enabled = this.Enabled,
        DiffuseColor = this.DiffuseColor,
        SpecularColor = this.SpecularColor,
        Direction = this.Direction
      };
    }
    
    public static DirectionalLightParameters CreateWhiteLight(SphericalCoordsF coords, float diffuseLevel, float specularLevel)
    {
      // Each colour is built from a single level, and Direction is the negated unit vector so that
      // it points away from the sun at coords.
      return new DirectionalLightParameters
      {
        Enabled = true,
        DiffuseColor = new Vect3F(diffuseLevel),
        SpecularColor = new Vect3F(specularLevel),
        Direction = -coords.Normalized.ToCartesian()
      };
    }

    public static DirectionalLightParameters CreateWhiteLightFromDegs(float azimuthDeg, float elevationDeg, float diffuseLevel, float specularLevel)
    {
      // Azimuth and elevation in degrees are first turned into a unit spherical vector.
      return CreateWhiteLight(SphericalCoordsF.UnitVectorFromDegrees(azimuthDeg, elevationDeg), diffuseLevel, specularLevel);
    }

    public DirectionalLightParameters ScaleBrightness(float diffuseScale, float specularScale)
    {
      // Diffuse and specular colours get separate factors; Enabled and Direction are carried over
      // by the clone.
      var retVal = Clone();
      retVal.DiffuseColor = retVal.DiffuseColor * diffuseScale;
      retVal.SpecularColor = retVal.SpecularColor * specularScale;
      return retVal;
    }

    public DirectionalLightParameters ScaleBrightness(float scale)
    {
      var retVal = Clone();
      retVal.DiffuseColor = retVal.DiffuseColor * scale;
      retVal.SpecularColor = retVal.SpecularColor * scale;
      return retVal;
    }

    public DirectionalLightParameters Rotate(float angleRad)
    {
      // Only the azimuth changes, by angleRad, while the elevation is kept. The result is
      // converted back and negated so that Direction again points away from the sun.
      var sphCoords = SphericalCoordsOfSun;
      sphCoords.Azimuth += angleRad;
      var retVal = Clone();
      // Negate!
      retVal.Direction = -sphCoords.ToCartesian();
      return retVal;
    }

    public DirectionalLightParameters RotateDeg(float angleDeg)
    {
      float angleRad = MathX.Deg2Rad(angleDeg);
      return Rotate(angleRad);
    }

    public DirectionalLightParameters Rotate120()
    {
      // 360/3 gives 120 degrees; multiplying by Pi/180 gives about 2.094 rad.
      float v120Deg = 360.0f / 3.0f / 180.0f * MathX.Pi;
      return Rotate(v120Deg);
    }

    public DirectionalLightParameters Rotate240()
    {
      // 240/180 times Pi gives about 4.189 rad.
      float v240Deg = 240.0f / 180.0f * MathX.Pi;
      return Rotate(v240Deg);
    }
  }
}
