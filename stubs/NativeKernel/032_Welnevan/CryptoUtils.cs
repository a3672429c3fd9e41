// Stand-in for the Obfuscate export of the native Welnevan.NativeUtils.dll, which is not here (compiled into
// 032_Welnevan in place of src/MathF/Crypto/CryptoUtils.cs, whose DllImport it replaces). Obfuscate is the
// scrambling step that EncryptedStreamResolver applies to the AES key and IV made from the password; its
// algorithm is not in the tree, so this stand-in passes the bytes through unchanged: the key and IV are then
// the password's bytes as EncryptedStreamResolver lays them out, and files encrypted by the original program
// cannot be read.
using System;

namespace Welnevan.MathF.Crypto
{
   internal static class CryptoUtils
   {
      internal static unsafe void Obfuscate( byte* input, UIntPtr size )
      {
      }
   }
}
