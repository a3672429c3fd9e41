using System;
using System.Collections.Generic;
using System.IO;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.ImportExport.Sketchup
{
  internal class MaterialRefCache
  {
    public MaterialRefCache(TextureCache texturesCache = null)
    {
      _textureCache = texturesCache ?? new TextureCache("");
    }

    /// <summary>
    /// The VisualMaterial is the dictionary key, so repeated requests for it return the same
    /// handle.
    /// </summary>
    public Slapi.Ref GetMaterialRef(VisualMaterial material)
    {
      Slapi.Ref result;
      if (!_data.TryGetValue(material, out result))
      {
        result = CreateMaterialRef(material);
        _data[material] = result;
      }
      return result;
    }

    private Slapi.Ref CreateMaterialRef(VisualMaterial material)
    {
      Slapi.Ref materialRef;
      Slapi.SUMaterialCreate(out materialRef);

      // No texture gives a colored material; a texture with MixColor and a non-white diffuse color
      // gives a colorized texture; any other texture gives a plain textured material.
      var materialType = (material.TextureData == null)
                         ? Slapi.SUMaterialType.SUMaterialType_Colored
                         : (material.TextureData.MixColor && material.DiffuseColor != WHITE)
                           ? Slapi.SUMaterialType.SUMaterialType_ColorizedTexture
                           : Slapi.SUMaterialType.SUMaterialType_Textured;

      if (material.TextureData != null)
        CreateTextureRef(materialRef, material.TextureData);

      Slapi.SUMaterialSetType(materialRef, materialType);
      if (material.Name != null)
        Slapi.SUMaterialSetName(materialRef, material.Name);
      Slapi.SUMaterialSetOpacity(materialRef, material.Alpha);

      // Plain textures skip the color, while colored and colorized materials get the diffuse color
      // with alpha and have opacity switched on.
      if (materialType != Slapi.SUMaterialType.SUMaterialType_Textured)
      {
        var color = new Vect4F(material.DiffuseColor, material.Alpha);
        var sucolor = new Slapi.SUColor(ref color);
        Slapi.SUMaterialSetColor(materialRef, ref sucolor);
        Slapi.SUMaterialSetUseOpacity(materialRef, true);
      }

      return materialRef;
    }

    private unsafe void CreateTextureRef(Slapi.Ref materialRef, TextureData textureData)
    {
      var textureRef = default(Slapi.Ref);

      if (textureData.TextureUrl.StartsWith("memory://"))
      {
        var texture = _textureCache[textureData.TextureUrl];
        var pixels = texture.RawPixelData;

        // Red and blue channels are swapped on the MS .Net framework, but not on Mono.
        if (Environment.OSVersion.Platform < PlatformID.Unix)
          SwapRedAndBlue(pixels);

        // The raw pixels are passed as 32 bits per pixel at the texture's width and height.
        Slapi.SUTextureCreateFromImageData(&textureRef, (UIntPtr) texture.Width, (UIntPtr) texture.Height, (UIntPtr) 32, pixels);
      }
      else
        Slapi.SUTextureCreateFromFile(&textureRef, Path.Combine(_textureCache.TexturesRootDirectory, textureData.TextureUrl), 1, 1);

      Slapi.SUMaterialSetTexture(materialRef, textureRef);
    }

    /// <summary>
    /// Swaps bytes 0 and 2 in place within each pixel of bytesPerPixel bytes; for example,
    /// 10,20,30,40 becomes 30,20,10,40.
    /// </summary>
    private static void SwapRedAndBlue(byte[] pixelData, int bytesPerPixel = 0x4)
    {
      for (var i = 0; i < pixelData.Length; i += bytesPerPixel)
      {
        var r = pixelData[i];
        pixelData[i] = pixelData[i + 2];
        pixelData[i + 2] = r;
      }
    }

    private static readonly Vect3F WHITE = Vect3F.One;

    private readonly Dictionary<VisualMaterial, Slapi.Ref> _data = new Dictionary<VisualMaterial, Slapi.Ref>();

    private readonly TextureCache _textureCache;
  }
}
