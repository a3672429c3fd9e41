/*
 * Uses the same hash-based file naming as the plain hash strategy and appends Suffix; with the
 * default, a file name hashing to 42 becomes "42.ecf" in the same directory.
 */
using Welnevan.ModelMapping.Data;
using System;
using System.IO;

namespace Welnevan.MathF.Crypto
{
   public class HashCodeSuffixManglingStrategy : INameManglingStrategy
   {
      public bool IsReversible
      {
         get { return false; }
      }

      public string Suffix { get; }

      public HashCodeSuffixManglingStrategy( string suffix = ".ecf" )
      {
         Suffix = suffix;
      }

      public string Mangle( string rawName )
      {
         // GetDirectoryName returns null for a root or null path, and the empty fallback makes
         // Path.Combine return just the hashed name.
         var dir = Path.GetDirectoryName( rawName ) ?? "";
         var fileName = Path.GetFileName( rawName ) ?? "";
         var hc = fileName.GetHashCode();
         var hashable = hc < 0 ? "n" + ( -hc ).ToString() : hc.ToString();
         return Path.Combine( dir, hashable + Suffix );
      }

      public string UnMangle( string mangledName )
      {
         throw new NotSupportedException( "This name mangling strategy is irreversible." );
      }
   }
}
