/*
 * Abstract factory for rendering back ends. Subclasses create implementing controls, renderer
 * devices and renderers, while overloads here supply a default ShadowSettings and chain device
 * creation into renderer creation. The static loader maps a known name to an assembly, loads it by
 * reflection and returns the RenderSystem whose Name matches. Default holds a process-wide choice
 * that callers set. Windows interop supplies the desktop window handle and preloads opengl32.dll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.Presentation
{
  public abstract class RenderSystem
  {
    /// <summary>
    /// Keys are upper case because LoadKnownRenderSystem upper-cases the requested name before the
    /// lookup. Values are names passed to Assembly.Load.
    /// </summary>
    private static readonly Dictionary<string,string> _names2AssemblyNames =
      new Dictionary<string, string>()
      {
        {"XNA", "VisualModeler3.Presentation.Xna"},
        {"MONOGAME.DIRECTX", "VisualModeler3.Presentation.MGDX"},
        {"OPENGL", "VisualModeler3.Presentation.OpenGL"},
        {"OPENGL.DEBUGLOG", "VisualModeler3.Presentation.OpenGL.DebugLog"},
        {"OPENGL.LLVMPIPE", "VisualModeler3.Presentation.OpenGL.LLVMPipe"},
        {"OPENGL.LLVMPIPE.DEBUGLOG", "VisualModeler3.Presentation.OpenGL.LLVMPipe.DebugLog"}
      };
    
    /// <summary>
    /// Win32 GetDesktopWindow from user32.dll, so this path requires Windows.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
    static extern IntPtr GetDesktopWindow();

    public IRenderer CreateOffscreenRendererToDesktopWindow()
    {
      // The desktop window's handle stands in as the device window, with offscreen rendering
      // switched on.
      IntPtr desktopWindowHandle = GetDesktopWindow();
      return CreateRenderer(desktopWindowHandle, true);
    }

    public abstract IImplementingControl CreateImplementingControl(GraphicsControl ownerControl);
    
    public abstract IRendererDevice CreateRendererDevice(IImplementingControl implementingControl, bool enableOffscreenRendering, 
                                                         ShadowSettings shadowSettings);
    public IRendererDevice CreateRendererDevice(IImplementingControl implementingControl, bool enableOffscreenRendering)
    {
      // A freshly constructed ShadowSettings supplies the defaults when the caller passes none.
      return CreateRendererDevice(implementingControl, enableOffscreenRendering, new ShadowSettings());
    }

    public IRendererDevice CreateRendererDevice(IntPtr hwnd, bool enableOffscreenRendering)
    {
      return CreateRendererDevice(hwnd, enableOffscreenRendering, new ShadowSettings());
    }

    public abstract IRendererDevice CreateRendererDevice(IntPtr hWnd, bool enableOffscreenRendering,
                                                         ShadowSettings shadowSettings);

    public IRenderer CreateRenderer(IImplementingControl implControl, bool enableOffscreenRendering, 
                                    ShadowSettings shadowSettings)
    {
      var rendererDevice = CreateRendererDevice(implControl, enableOffscreenRendering, shadowSettings);
      return CreateRenderer(rendererDevice);
    }

    public IRenderer CreateRenderer(IImplementingControl implControl, bool enableOffscreenRendering) 
    {
      var rendererDevice = CreateRendererDevice(implControl, enableOffscreenRendering, new ShadowSettings());
      return CreateRenderer(rendererDevice);
    }

    public IRenderer CreateRenderer(IntPtr hwnd, bool enableOffscreenRendering)
    {
      var rendererDevice = CreateRendererDevice(hwnd, enableOffscreenRendering, new ShadowSettings());
      return CreateRenderer(rendererDevice);      
    }

    public abstract IRenderer CreateRenderer(IRendererDevice device);
    public abstract string Name { get; }
    public static RenderSystem Default { get; set; }

    public static string[] KnownRenderSystemNames
    {
      // Returns a new array of the accepted upper-case names on each call.
      get { return _names2AssemblyNames.Keys.ToArray(); }
    }

    public RenderSystemLimitations Limitations { get; }

    protected RenderSystem()
    {
      // Each instance gets its own limitations object, and the property cannot be reassigned
      // later.
      Limitations = new RenderSystemLimitations();
    }

    public override string ToString()
    {
      return Name;
    }
    
    /// <summary>
    /// Matching is case-insensitive. Throws RenderSystemNotFoundException when the name is unknown,
    /// when no loaded type reports a matching Name, or when the assembly is absent or its types
    /// fail to load.
    /// </summary>
    public static RenderSystem LoadKnownRenderSystem(string name)
    {
      // Invariant-culture upper-casing makes the lookup case-insensitive without depending on the
      // culture. For example, "opengl.debuglog" matches the "OPENGL.DEBUGLOG" key.
      name = name.ToUpperInvariant();
      if (!_names2AssemblyNames.TryGetValue(name, out var assemblyName))
        throw new RenderSystemNotFoundException(name, null, null);

      try
      {
        // Each type in the assembly that derives from RenderSystem is tried in turn until one
        // reports the requested Name.
        foreach (var type in Assembly.Load(assemblyName).GetTypes().Where(t => typeof(RenderSystem).IsAssignableFrom(t)))
        {
          // A public static Instance property is preferred when it yields a RenderSystem. If it is
          // absent or yields null, the parameterless constructor is used.
          var inst = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null, new object[0]) as RenderSystem ?? 
                     (RenderSystem) Activator.CreateInstance(type);
          // Both sides are upper-cased, so a subclass whose Name differs from its key apart from
          // case still matches.
          if (inst.Name.ToUpperInvariant() == name) return inst;
        }
      }
      catch (Exception ex) when (ex is ReflectionTypeLoadException || ex is System.IO.FileNotFoundException)
      {
        // Only a missing assembly or a type-load failure is wrapped, with the cause attached;
        // other exceptions, such as those thrown from a constructor, propagate unchanged.
        throw new RenderSystemNotFoundException(name, assemblyName, ex);
      }

      // Reached when the assembly loaded but none of its RenderSystem types reported a matching
      // Name.
      throw new RenderSystemNotFoundException(name, assemblyName, null);
    }

    public static RenderSystem TryLoadKnownRenderSystem(string name)
    {
      try
      {
        // Only RenderSystemNotFoundException is turned into null; any other exception still
        // escapes.
        return LoadKnownRenderSystem(name);
      }
      catch (RenderSystemNotFoundException)
      {
        return null;
      }
    }

    public virtual bool Test(System.Windows.Forms.Control control)
    {
      // The base implementation accepts any control; a subclass can override this to check the
      // control before it is used.
      return true;
    }
    
    // Helper code for preloading dlls

    [DllImport("kernel32.dll")]
    static extern IntPtr LoadLibrary(String dllToLoad);

    public static bool PreloadOpengl32Dll()
    {
      // LoadLibrary returns a null handle on failure, so true means that opengl32.dll is now
      // loaded in the process.
      IntPtr retVal = LoadLibrary("opengl32.dll");
      return retVal != IntPtr.Zero;
    }
  }
}
