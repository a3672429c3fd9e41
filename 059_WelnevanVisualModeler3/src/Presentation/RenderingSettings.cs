/*
 * Rendering options for a scene: background and ambient colours, three directional lights, and
 * feature flags. The constructor sets up a default three-light rig and switches lighting and edge
 * detection on. Duplicate copies the value properties directly and passes each light through the
 * duplication context. Clone routes the object through DuplicationContext.DuplicateSingle.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.ProductModeling;


namespace Welnevan.VisualModeler3.Presentation
{
  public class RenderingSettings : IDuplicatable
  {
    public Vect4F BackgroundColor { get; set; }
    public DirectionalLightParameters DirectionalLight0 { get; set; }
    public DirectionalLightParameters DirectionalLight1 { get; set; }
    public DirectionalLightParameters DirectionalLight2 { get; set; }
    public Vect3F AmbientLightColor { get; set; }

    public bool UseIdentityCameraRendering { get; set; }
    public bool LightingEnabled { get; set; }
    public bool ShadowEnabled { get; set; }
    public bool VerboseRenderingLog { get; set; }
    public bool EdgeDetectionEnabled { get; set; }
    public bool UseLetterBoxing { get; set; }

    /// <summary>
    /// Use the CompositeRendering pipeline that renders geometry into a bitmap first and then applies shaders
    /// Turn this off to get a faster rendering by rendering geometry directly to the onscreen back buffer. Note that this does not work 100% correctly!
    /// </summary>
    public bool UseCompositeRendering { get; set; }

    public RenderingSettings()
    {
      BackgroundColor = new Vect4F(0.9607843f, 0.9607843f, 0.8627451f, 1.0f);
      AmbientLightColor = new Vect3F(0.1f);

      // Light 0 is the main light, with diffuse 0.5 and specular 0.2. Lights 1 and 2 add only 0.1
      // diffuse from other directions and have zero specular.
      DirectionalLight0 = new DirectionalLightParameters()
      {
        Enabled = true,
        DiffuseColor = new Vect3F(0.5f),
        SpecularColor = new Vect3F(0.2f),
        Direction = new Vect3F(0.3f, 0.6f, -0.7f)
      };

      DirectionalLight1 = new DirectionalLightParameters()
      {
        Enabled = true,
        DiffuseColor = new Vect3F(0.1f),
        SpecularColor = new Vect3F(0),
        Direction = new Vect3F(-0.3f, -0.6f, -0.6f)
      };

      DirectionalLight2 = new DirectionalLightParameters()
      {
        Enabled = true,
        DiffuseColor = new Vect3F(0.1f),
        SpecularColor = new Vect3F(0),
        Direction = new Vect3F(0.3f, 0.6f, 0.6f)
      };

      // UseCompositeRendering, UseIdentityCameraRendering and VerboseRenderingLog are not set
      // here, so they keep the bool default, false.
      LightingEnabled = true;
      EdgeDetectionEnabled = true;
      ShadowEnabled = false;
      UseLetterBoxing = false;
    }

    public object Duplicate(DuplicationContext context) 
    {
      // Lights go through context.Duplicate, unlike the value properties, which are assigned as
      // they are. A new property must also be listed here, or copies receive its constructor
      // default instead of the current value.
      return new RenderingSettings() 
      {
        BackgroundColor = BackgroundColor,
        DirectionalLight0 = context.Duplicate(DirectionalLight0),
        DirectionalLight1 = context.Duplicate(DirectionalLight1),
        DirectionalLight2 = context.Duplicate(DirectionalLight2),
        AmbientLightColor = AmbientLightColor,
        LightingEnabled = LightingEnabled,
        ShadowEnabled = ShadowEnabled,
        VerboseRenderingLog = VerboseRenderingLog,
        EdgeDetectionEnabled = EdgeDetectionEnabled,
        UseLetterBoxing = UseLetterBoxing,
        UseCompositeRendering = UseCompositeRendering,
        UseIdentityCameraRendering = UseIdentityCameraRendering
      };
    }

    public RenderingSettings Clone()
    {
      // Rather than calling Duplicate directly, Clone passes this object to
      // DuplicationContext.DuplicateSingle.
      return DuplicationContext.DuplicateSingle(this);
    }
  }
}
