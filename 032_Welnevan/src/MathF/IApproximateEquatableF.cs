using Welnevan.Math.LinearAlgebra;
using System;

namespace Welnevan.MathF
{
   /// <summary>
   /// Defines an interface that allows checking for approximate equality to another instance of this class.
   /// </summary>
   /// <typeparam name="T">The type that this class checks for approximate equality.</typeparam>
   public interface IApproximateEquatableF<in T>
   {
      /// <summary>
      /// Checks for approximate equality between this and the other instance using the default approximation parameters.
      /// </summary>
      /// <param name="other">The other instance of class T to check this for approximate equality with.</param>
      /// <returns>A value indicating whether both instances are approximately equal.</returns>
      bool ApproximateEquals( T other );

      /// <summary>
      /// Checks for approximate equality between this and the other instance using the user-provided approximation
      /// parameters.
      /// </summary>
      /// <param name="other">The other instance of class T to check this for approximate equality with.</param>
      /// <param name="apx">A comparer defining individual per-operator approximation parameters.</param>
      /// <returns>A value indicating whether both instances are approximately equal.</returns>
      bool ApproximateEquals( T other, ref ApproximateComparerF apx );
   }
}
