// OpenTK stand-in (stubs/OpenTK): the GL enumerations 033 names, with the members it uses.
namespace OpenTK.Graphics.OpenGL
{
    /// <summary>
    /// Members take default values counting from zero in this stub, unlike OpenTK, where each
    /// member equals its GL constant.
    /// </summary>
    public enum All { Linear }
    public enum BlitFramebufferFilter { Nearest }
    public enum ClearBufferMask { ColorBufferBit }
    public enum ErrorCode { NoError }
    public enum FramebufferAttachment { ColorAttachment0, DepthAttachment }
    public enum FramebufferErrorCode { FramebufferComplete }
    public enum FramebufferTarget { Framebuffer, DrawFramebuffer, ReadFramebuffer }
    public enum GetPName { MaxTextureSize }
    public enum PixelFormat { Rgba }
    public enum PixelInternalFormat { Rgba }
    public enum PixelType { UnsignedByte }
    public enum RenderbufferStorage { DepthComponent24, Rgba8 }
    public enum RenderbufferTarget { Renderbuffer }
    public enum StringName { Extensions, Version }
    public enum TextureParameterName { TextureMagFilter, TextureMinFilter, TextureWrapS, TextureWrapT }
    public enum TextureTarget { Texture2D }
    public enum TextureWrapMode { ClampToEdge }
}
