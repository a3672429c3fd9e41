/*
 * Keeps at most two shared renderer devices, one with debug logging and one without, each bound to
 * a hidden 1×1 native window. GetInstance creates the matching holder on first request under a
 * shared lock and returns that same holder afterwards. DisposeAll disposes both holders and clears
 * their fields, so a later request builds a new one.
 */
using System.Windows.Forms;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Utils
{
  internal class SoftwareDeviceHolder : DisposableBase
  {
    private static readonly object _syncLock = new object();

    private static SoftwareDeviceHolder _nonloggingInstance;
    private static SoftwareDeviceHolder _loggingInstance;

    private const string DebugLog = ".DEBUGLOG";
    private const string SoftwareRenderSystemName = "OPENGL.LLVMPIPE";

    private readonly NativeWindow _nativeWindow;

    public IRendererDevice Device { get; }

    /// <summary>
    /// The debugLog flag picks which cached field is used, so a logging and a non-logging device
    /// can exist side by side.
    /// </summary>
    public static SoftwareDeviceHolder GetInstance(bool debugLog)
    {
      lock (_syncLock)
      {
        return
          debugLog
          ? GetDeviceHolder(ref _loggingInstance, debugLog)
          : GetDeviceHolder(ref _nonloggingInstance, debugLog);
      }
    }

    public static void DisposeAll()
    {
      lock (_syncLock)
      {
        DisposeDeviceHolder(ref _loggingInstance);
        DisposeDeviceHolder(ref _nonloggingInstance);
      }
    }

    private static void DisposeDeviceHolder(ref SoftwareDeviceHolder holder)
    {
      holder?.Dispose();
      // Nulling the field after disposal makes GetDeviceHolder create a fresh holder instead of
      // returning a disposed one.
      holder = null;
    }

    private static SoftwareDeviceHolder GetDeviceHolder(
      ref SoftwareDeviceHolder holder,
      bool debugLog)
    {
      return holder ?? (holder = new SoftwareDeviceHolder(debugLog));
    }

    private SoftwareDeviceHolder(bool debugLog)
    {
      string name = SoftwareRenderSystemName;
      if (debugLog)
      {
        // With logging on, the name becomes "OPENGL.LLVMPIPE.DEBUGLOG".
        name += DebugLog;
      }

      var renderSystem = RenderSystem.LoadKnownRenderSystem(name);

      _nativeWindow = new NativeWindow();
      // A 1×1 window created without a visible style gives the device a handle to bind to without
      // showing anything. Mono's windows need a caption, if only an empty one.
      var parameters = new CreateParams
      {
        Caption = string.Empty,
        Width = 1,
        Height = 1
      };

      _nativeWindow.CreateHandle(parameters);
      Device = renderSystem.CreateRendererDevice(_nativeWindow.Handle, true);
    }

    protected override void DisposeManaged()
    {
      // The device is released before the window handle it was created on is destroyed.
      Device.Dispose();
      _nativeWindow.DestroyHandle();

      base.DisposeManaged();
    }
  }
}
