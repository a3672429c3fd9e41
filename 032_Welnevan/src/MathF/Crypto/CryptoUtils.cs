/*
 * Declares a Cdecl entry point in Welnevan.NativeUtils.dll that takes a byte pointer and a length
 * and returns nothing, so callers must pin the buffer before passing it.
 */
using System;
using System.Runtime.InteropServices;

namespace Welnevan.MathF.Crypto
{
   internal static class CryptoUtils
   {
      [DllImport( "Welnevan.NativeUtils.dll", EntryPoint = "Obfuscate", CallingConvention = CallingConvention.Cdecl )]
      internal static extern unsafe void Obfuscate( byte* input, UIntPtr size );
   }
}
