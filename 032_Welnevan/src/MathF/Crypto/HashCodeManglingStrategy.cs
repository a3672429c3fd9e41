/*
 * Replaces a path's file name with the name's string hash code and keeps its directory; UnMangle
 * always throws, so names cannot be turned back.
 */
using Welnevan.ModelMapping.Data;
using System;
using System.IO;

namespace Welnevan.MathF.Crypto
{
   public class HashCodeManglingStrategy : INameManglingStrategy
   {
      public bool IsReversible
      {
         get { return false; }
      }

      public string Mangle( string rawName )
      {
         var dir = Path.GetDirectoryName( rawName ) ?? "";
         var fileName = Path.GetFileName( rawName ) ?? "";
         var hc = fileName.GetHashCode();
         // A negative hash gets an "n" prefix instead of a minus sign, so -123 becomes "n123". For
         // int.MinValue the negation overflows and gives "n-2147483648".
         var hashable = hc < 0 ? "n" + ( -hc ).ToString() : hc.ToString();
         return Path.Combine( dir, hashable );
      }

      public string UnMangle( string mangledName )
      {
         throw new NotSupportedException( "This name mangling strategy is irreversible." );
      }
   }
}
