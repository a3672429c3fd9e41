// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): the graphics enumerations 033 names, with the members it uses.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum BufferUsage { WriteOnly }
    [Flags] public enum ClearOptions { Target = 1, DepthBuffer = 2 }
    public enum CullMode { None, CullClockwiseFace, CullCounterClockwiseFace }
    /// <summary>
    /// Depth24Stencil8 is 1 here. XNA also has Depth16 and Depth24, so there it is 3.
    /// </summary>
    public enum DepthFormat { None, Depth24Stencil8 }
    public enum FillMode { Solid, WireFrame }
    public enum GraphicsDeviceStatus { Normal, Lost, NotReset }
    public enum GraphicsProfile { HiDef }
    public enum IndexElementSize { SixteenBits, ThirtyTwoBits }
    public enum PresentInterval { Default }
    public enum PrimitiveType { TriangleList, LineList, LineStrip }
    public enum RenderTargetUsage { DiscardContents, PreserveContents }
    public enum SpriteEffects { None }
    public enum SpriteSortMode { Deferred }
    public enum SurfaceFormat { Color, Vector2 }
}
