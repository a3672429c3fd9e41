/*
 * Describes render-system loading failures and capability limits. The exception carries the system
 * name and an optional assembly name, and the limitations object starts with shadows enabled and
 * texture and shadow-map sizes capped at 4096 and 2048.
 */
using System;

namespace Welnevan.VisualModeler3.Presentation
{
  public class RenderSystemNotFoundException : GraphicsInitializationFailedException
  {
    public string RenderSystemName { get; }

    public string AssemblyName { get; }

    public RenderSystemNotFoundException(string renderSystemName, string assemblyName = null, Exception innerException = null)
        : base($"Could not load render system {renderSystemName}!", innerException)
    {
      RenderSystemName = renderSystemName;
      AssemblyName = assemblyName;
    }
  }

  public class RenderSystemLimitations
  {
    public bool NoShadows { get; set; }

    public int TextureSizeLimit { get; set; }

    public int ShadowMapSizeLimit { get; set; }

    public RenderSystemLimitations()
    {
      NoShadows = false;
      TextureSizeLimit = 4096;
      ShadowMapSizeLimit = 2048;
    }

  }
}
