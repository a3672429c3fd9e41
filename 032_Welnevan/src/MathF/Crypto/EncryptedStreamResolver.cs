/*
 * Reads and writes files encrypted on top of another stream resolver. Every path is first mangled
 * by ManglingStrategy, and the base resolver's stream is then wrapped in a CryptoStream that uses
 * AES transforms derived from the password. Setting Password disposes the old transforms and
 * provider and builds new ones. The constructor sets Password, so a provider exists before the
 * first open. Transforms are created lazily and, when ReuseCryptoTransformsIfPossible allows it,
 * shared between streams.
 */
using Welnevan.ModelMapping.Data;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Welnevan.MathF.Crypto
{
   public class EncryptedStreamResolver : IStreamResolver, IDisposable
   {
      private AesCryptoServiceProvider _cryptoProvider;
      private ICryptoTransform _encryptorTransform, _decryptorTransform;
      private readonly IStreamResolver _baseResolver;
      
      private string _password;

      public string Password
      {
         get { return _password; }
         set
         {
            // A null password is ignored, and the previous key and IV stay in use.
            if ( value == null )
               return;
            _password = value;
            _encryptorTransform?.Dispose();
            _encryptorTransform = null;
            _decryptorTransform?.Dispose();
            _decryptorTransform = null;
            _cryptoProvider?.Dispose();
            GenerateCryptoProvider();
         }
      }

      public bool ReuseCryptoTransformsIfPossible { get; set; }

      private ICryptoTransform EncryptorTransform
      {
         get
         {
            // A new transform is built unless reuse is enabled and the cached one reports
            // CanReuseTransform; the old one is disposed before it is replaced.
            if ( _encryptorTransform == null || !ReuseCryptoTransformsIfPossible ||
                 !_encryptorTransform.CanReuseTransform )
            {
               _encryptorTransform?.Dispose();
               _encryptorTransform = _cryptoProvider.CreateEncryptor();
            }
            return _encryptorTransform;
         }
      }

      private ICryptoTransform DecryptorTransform
      {
         get
         {
            if ( _decryptorTransform == null || !ReuseCryptoTransformsIfPossible ||
                 !_decryptorTransform.CanReuseTransform )
            {
               _decryptorTransform?.Dispose();
               _decryptorTransform = _cryptoProvider.CreateDecryptor();
            }
            return _decryptorTransform;
         }
      }

      public INameManglingStrategy ManglingStrategy { get; set; }

      public EncryptedStreamResolver( IStreamResolver baseResolver )
      {
         _baseResolver = baseResolver;
         // Goes through the setter so GenerateCryptoProvider runs before OpenRead or OpenWrite
         // dereference _cryptoProvider.
         Password = "<default-password>";
         ManglingStrategy = new HashCodeSuffixManglingStrategy();
      }

      public Stream OpenRead( string rawPath )
      {
         return new CryptoStream(
            _baseResolver.OpenRead( ManglingStrategy.Mangle( rawPath ) ),
            DecryptorTransform, CryptoStreamMode.Read );
      }

      public Stream OpenWrite( string rawPath )
      {
         return new CryptoStream(
            _baseResolver.OpenWrite( ManglingStrategy.Mangle( rawPath ) ),
            EncryptorTransform, CryptoStreamMode.Write );
      }

      public bool Exists( string path )
      {
         // Mangled the same way as OpenRead and OpenWrite, so the check looks for the name that is
         // actually stored.
         return _baseResolver.Exists( ManglingStrategy.Mangle( path ) );
      }

      public void FlushOutputStream( Stream stream )
      {
         CryptoStream cryptoStream = stream as CryptoStream;
         // FlushFinalBlock pads and writes the last block and may run only once, which is why
         // HasFlushedFinalBlock is checked; a CryptoStream that is already finalized, or any other
         // stream, gets a plain Flush.
         if ( cryptoStream != null && !cryptoStream.HasFlushedFinalBlock )
         {
            cryptoStream.FlushFinalBlock();
         }
         else
         {
            stream.Flush();
         }
      }

      private void GenerateCryptoProvider()
      {
         _cryptoProvider = new AesCryptoServiceProvider();
         // For AES these maxima are a 128-bit block and a 256-bit key, so the IV buffer below has
         // 16 bytes and the key buffer has 32.
         _cryptoProvider.BlockSize = _cryptoProvider.LegalBlockSizes.Select( ks => ks.MaxSize ).Max();
         _cryptoProvider.KeySize = _cryptoProvider.LegalKeySizes.Select( ks => ks.MaxSize ).Max();
         var blockSizeBuffer = new byte[_cryptoProvider.BlockSize / 8];
         var keyBuffer = new byte[_cryptoProvider.KeySize / 8];
         var pwdBuffer = Encoding.UTF8.GetBytes( _password );
         // Both buffers repeat the UTF-8 password bytes cyclically. A 5-byte password fills the
         // 32-byte key with six full copies plus its first 2 bytes, and fills the 16-byte IV with
         // three copies plus 1 byte. An empty password makes j % 0 throw DivideByZeroException.
         for ( var j = 0; j < blockSizeBuffer.Length; j++ )
            blockSizeBuffer[j] = pwdBuffer[j % pwdBuffer.Length];
         for ( var j = 0; j < keyBuffer.Length; j++ )
            keyBuffer[j] = pwdBuffer[j % pwdBuffer.Length];
         unsafe
         {
            // Each buffer is pinned so the native routine gets a fixed address, and the buffers it
            // leaves behind become the key and IV.
            fixed ( byte* bbuf = blockSizeBuffer )
               CryptoUtils.Obfuscate( bbuf, (UIntPtr)blockSizeBuffer.Length );
            fixed ( byte* kbuf = keyBuffer )
               CryptoUtils.Obfuscate( kbuf, (UIntPtr)keyBuffer.Length );
         }
         _cryptoProvider.Key = keyBuffer;
         _cryptoProvider.IV = blockSizeBuffer;
      }

      public void Dispose()
      {
         // The base resolver is not disposed here and stays owned by whoever passed it in.
         _encryptorTransform?.Dispose();
         _decryptorTransform?.Dispose();
         _cryptoProvider?.Dispose();
      }

      public DateTime? GetLastWriteTime( string rawPath )
      {
         return _baseResolver.GetLastWriteTime( ManglingStrategy.Mangle( rawPath ) );
      }
   }
}
