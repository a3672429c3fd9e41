/*
 * Appends a fixed suffix to names and strips it off again, which makes this the reversible
 * strategy.
 */
using Welnevan.ModelMapping.Data;

namespace Welnevan.MathF.Crypto
{
   public class SuffixManglingStrategy : INameManglingStrategy
   {
      internal const string DefaultSuffix = ".ecf";

      public bool IsReversible
      {
         get { return true; }
      }

      public string Suffix { get; }

      public SuffixManglingStrategy( string suffix = DefaultSuffix )
      {
         Suffix = suffix;
      }

      public string Mangle( string rawName )
      {
         return rawName + Suffix;
      }

      public string UnMangle( string mangledName )
      {
         // Removes Suffix.Length trailing characters without checking what they are, so
         // "model.h3d.ecf" gives "model.h3d". A name shorter than the suffix throws
         // ArgumentOutOfRangeException.
         return mangledName.Substring( 0, mangledName.Length - Suffix.Length );
      }
   }
}
