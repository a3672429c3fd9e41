/*
 * Holds one image in up to three forms: a System.Drawing bitmap, its encoded bytes and a managed
 * copy of its raw pixels. Each form is built lazily from another on first read. SerializedData
 * encodes the bitmap, RawPixelData locks the bitmap and copies its rows, and Bitmap decodes the
 * encoded bytes. A texture may be owned by a TextureCache, with Attach and Detach updating
 * OwnerCache. Disposal releases the bitmap and leaves the cache. As a paintable canvas it reports
 * transparency support but rejects painting.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.MathF.Utils;
using Welnevan.NativeUtils;
using Rectangle = Welnevan.Math.Geometry.Rectangle;

namespace Welnevan.VisualModeler3.Presentation
{
    public class Texture : DisposableBase, IPaintableCanvas
    {
        /// <summary>
        /// These three fields are caches of one image; setting one does not clear the others, so
        /// callers must keep them consistent.
        /// </summary>
        protected byte[] _serializedData;
        protected byte[] _rawPixelData;
        protected Bitmap _bitmap;

        public TextureFormat Format {get; internal set;}
        public string Url {get; internal set;}
        public string FullPath {get; internal set;}

        /// <summary>
        /// On first read, encodes the bitmap, which may itself need decoding first.
        /// </summary>
        public byte[] SerializedData
        {
            get
            {
                if (_serializedData == null)
                {
                    SerializePixelData();
                }
                return _serializedData;
            }

            protected internal set
            {
                _serializedData = value;
            }
        }

        /// <summary>
        /// On first read, fills the array from the bitmap's locked pixel memory with red and blue
        /// reordered as below.
        /// </summary>
        public byte[] RawPixelData
        {
            get
            {
                if (_rawPixelData == null) RecreateRawPixelData();
                return _rawPixelData;
            }
            protected internal set
            {
                _rawPixelData = value;
            }
        }


        /// <summary>
        /// On first read, decodes the serialized bytes into a new bitmap.
        /// </summary>
        public Bitmap Bitmap
        {
            get
            {
                if (_bitmap == null) RecreateBitmap();
                return _bitmap;
            }

            // Assigning disposes the bitmap held before, so the texture owns whatever bitmap it is
            // given.
            protected set
            {
                if (_bitmap != null)
                {
                    _bitmap.Dispose();
                }

                _bitmap = value;
            }
        }


        public TextureCache OwnerCache {get; internal set;}
        /// <summary>
        /// True when no cache owns this texture; Detach and disposal both lead here.
        /// </summary>
        public bool IsOrphan => OwnerCache == null;

        /// <summary>
        /// Reading either size forces the bitmap to be decoded if it is not loaded yet.
        /// </summary>
        public virtual int Width => Bitmap.Width;
        public virtual int Height => Bitmap.Height;

        protected Texture() : base()
        {

        }

        /// <summary>
        /// The bitmap is taken over and later disposed with the texture; null is rejected at once.
        /// </summary>
        internal Texture(Bitmap bitmap) : base()
        {
            if (bitmap == null)
            {
                throw new NotSupportedException("Cannot create a .NET texture without a .NET bitmap!");
            }

            _bitmap = bitmap;
        }

        /// <summary>
        /// Acts only when detachFrom is the current owner. OwnerCache is cleared before Remove, so
        /// if removal leads back into Detach, the owner check fails and the call returns.
        /// </summary>
        internal void Detach(TextureCache detachFrom)
        {
            if (detachFrom != null && OwnerCache == detachFrom)
            {
                OwnerCache = null;
                detachFrom.Remove(this);
            }
        }

        /// <summary>
        /// Only records the new owner after leaving the old one; adding the texture to attachTo's
        /// contents is not done here.
        /// </summary>
        internal void Attach(TextureCache attachTo)
        {
            //Detach from the old owner..
            if (OwnerCache != null)
            {
                Detach(OwnerCache);
            }

            OwnerCache = attachTo;
        }

        protected internal virtual Texture Clone()
        {
            // Copies the pixels into a new, unowned bitmap. Reads the property, so the
            // bitmap is decoded first if needed.
            return new Texture(new Bitmap(Bitmap));
        }

        /// <summary>
        /// The null check reads the Bitmap property, so _bitmap is decoded before it is encoded.
        /// </summary>
        protected virtual void SerializePixelData()
        {
          if (Bitmap != null)
          {
            // Jpeg format encodes as JPEG; every other format encodes as PNG.
            _serializedData = ImagingUtils.ImageToByteArray(_bitmap, Format == TextureFormat.Jpeg ? ImageFormat.Jpeg : ImageFormat.Png);  
          }
          else
          {
              throw new Exception("Texture.SerializePixelData(): Bitmap == null!");
          }
        }

        /// <summary>
        /// Reading Bitmap in the check fills _bitmap before LockBits uses the field directly.
        /// </summary>
        protected virtual void RecreateRawPixelData()
        {
          if (Bitmap != null)
          {
            //For speed---this will depend on the pixel format...
            int bytesPerPixel = (int) _bitmap.PixelFormat;
            // Bits 8 to 15 of a PixelFormat value hold bits per pixel. For Format32bppArgb,
            // 0x26200A masked and shifted gives 0x20 = 32, and dividing by 8 gives 4 bytes.
            bytesPerPixel = (bytesPerPixel & 0xff00) >> 8;
            bytesPerPixel /= 8;

            BitmapData bmpData = _bitmap.LockBits
            (
              new System.Drawing.Rectangle(0, 0, _bitmap.Width, _bitmap.Height),
              ImageLockMode.ReadOnly,
              _bitmap.PixelFormat
            );

            // The little-endian loop below locates each pixel by row stride, skipping row padding;
            // the 4-byte loop has no row padding.
            int pixelCount = bmpData.Width * bmpData.Height;

            // The buffer holds whole rows including padding, Stride times Height bytes, so it
            // mirrors the locked memory for Marshal.Copy.
            _rawPixelData = new byte[bmpData.Stride * bmpData.Height];

            //Copy the actual data in the bitmap to a managed array...
            Marshal.Copy(bmpData.Scan0, _rawPixelData, 0, _rawPixelData.Length);

            //The byte order is inverted here compared to the endianness of the platform...
            if (BitConverter.IsLittleEndian)
            {
                for (int i = 0; i < pixelCount; i++)
                {
                    // Row is i / Width and column is i % Width. For a 24bpp image 3 pixels wide
                    // with stride 12, pixel 4 sits at 1*12 + 1*3 = 15.
                    int index = (i / bmpData.Width) * bmpData.Stride + (i % bmpData.Width) * bytesPerPixel;
                    // Swaps the first and third bytes of each pixel, turning GDI+'s in-memory
                    // blue-green-red order into red-green-blue and leaving alpha in place.
                    byte tmp = _rawPixelData[index];
                    _rawPixelData[index] = _rawPixelData[index + 2];
                    _rawPixelData[index + 2] = tmp;
                }
            }
            else
            {
                for (int i = 0; i < pixelCount; i++)
                {
                    // Rotates each pixel's four bytes left by one, so bytes a,b,c,d become
                    // b,c,d,a.
                    int index = i*bytesPerPixel;
                    byte tmp = _rawPixelData[index];
                    _rawPixelData[index] = _rawPixelData[index + 1];
                    _rawPixelData[index + 1] = _rawPixelData[index + 2];
                    _rawPixelData[index + 2] = _rawPixelData[index + 3];
                    _rawPixelData[index + 3] = tmp;
                }
            }

            // Releases the lock taken above; the managed array already holds the data.
            _bitmap.UnlockBits(bmpData);
            }
            else
            {
              throw new Exception("Texture.RecreateRawPixelData(): Bitmap == null!");
            }
        }

        /// <summary>
        /// The result is assigned through the Bitmap setter, which disposes any bitmap held before.
        /// </summary>
        protected virtual void RecreateBitmap()
        {
            if (SerializedData != null)
            {
                Bitmap = ImagingUtils.ByteArrayToBitmap(_serializedData);
            }
            else
            {
              throw new Exception("Texture.RecreateBitmap(): Bitmap == null!");
            }
        }

        /// <summary>
        /// Disposes the bitmap, leaves the owning cache if there is one, and drops the encoded
        /// bytes before the base disposal runs.
        /// </summary>
        protected override void DisposeManaged()
        {
            if (_bitmap != null) _bitmap.Dispose();

            // For an orphan OwnerCache is null, and Detach does nothing.
            Detach(OwnerCache);

            _serializedData = null;

            base.DisposeManaged();
        }
        
        #region IPaintableCanvas Members
        public bool SupportsTransparency => true;


        /// <summary>
        /// Both Paint overloads always throw NotSupportedException, even though
        /// SupportsTransparency reports true.
        /// </summary>
        public virtual void Paint(Texture brushTexture, Vect2F centerInPixelCoordinates, Vect4F? clearColor = null)
        {
            throw new NotSupportedException("Implementing painting on System.Drawing.Bitmaps is too much fuss with too little gain. If you REALLY need it implement it here...");
        }

        public virtual void Paint(Texture brushTexture, Rectangle destinationRectangleInPixelCoordinates, Vect4F? clearColor = null)
        {
            throw new NotSupportedException("Implementing painting on System.Drawing.Bitmaps is too much fuss with too little gain. If you REALLY need it implement it here...");
        }
    #endregion
  }
}
