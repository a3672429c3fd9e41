using System;
using System.Collections.Generic;

namespace Welnevan.AppFwExt
{
	/// <summary>
	/// A resolution-assist class to simplify writing sanity checks.
	/// </summary>
	public class Validator
	{
		/// <summary>
		/// An error handling point that is resolved when argument <paramref name="pObj"/> is a valid reference.
		/// </summary>
		/// <param name="pObj">An argument to be validated for null.</param>
		/// <param name="pName">The name of the parameter to be checked for error detection.</param>
		public static void Check (object pObj, string pName)
		{
			// Every failure ends in CheckImpl; the message is concatenated on each call, even when
			// the check passes.
			CheckImpl (pObj != null, pName + " can't be null.");
		}

		/// <summary>
		/// An error handling point that is resolved when argument <paramref name="pPtr"/> is a valid reference.
		/// </summary>
		/// <param name="pPtr">An argument to be validated for <see cref="T:System.IntPtr.Zero"/> validity.</param>
		/// <param name="pName">The name of the parameter to be checked for error detection.</param>
		public static void Check (IntPtr pPtr, string pName)
		{
			CheckImpl (pPtr != IntPtr.Zero, pName + " can't be IntPtr.Zero.");
		}

		/// <summary>
		/// An error handling point that is resolved when argument <paramref name="pStr"/> is a valid reference.
		/// </summary>
		/// <param name="pStr">An argument to be validated for null or empty.</param>
		/// <param name="pName">The name of the parameter to be checked for error detection.</param>
		public static void Check (string pStr, string pName)
		{
			// Null is tested before length so the two cases give different messages.
			if (pStr == null)
				CheckImpl (false, pName + " can't be null.");
			else if (pStr.Length <= 0)
				CheckImpl (false, pName + " can't be an empty string.");
		}

		/// <summary>
		/// An error handling point that is resolved when argument <paramref name="pArray"/> is a valid reference.
		/// </summary>
		/// <param name="pArray">An argument to be validated for null or empty.</param>
		/// <param name="pName">The name of the parameter to be checked for error detection.</param>
		public static void Check (object[] pArray, string pName)
		{
			// Only arrays of reference types bind here; an int[] binds to Check(object) instead
			// and gets the null test only.
			if (pArray == null)
				CheckImpl (false, pName + " can't be null.");
			else if (pArray.Length == 0)
				CheckImpl (false, pName + " can't be an empty array.");
		}

		/// <summary>
		/// An error handling point that is resolved when argument <paramref name="pList"/> of type <see cref="T:System.Collections.Generic.List{T}"/> is a valid reference.
		/// </summary>
		/// <param name="pList">An argument to be validated for null or empty.</param>
		/// <param name="pName">The name of the parameter to be checked for error detection.</param>
		public static void Check<T> (List<T> pList, string pName)
		{
			// Null is rejected before the count is read, with the same null-then-empty messages as
			// the string overload.
			if (pList == null)
				CheckImpl (false, pName + " can't be null.");
			else if (pList.Count <= 0)
				CheckImpl (false, pName + " can't be an empty list.");
		}

		/// <summary>
		/// An error handling point that is resolved when argument <paramref name="pId"/> of type <see cref="T:System.Guid"/> is contained by a <see cref="T:System.Collections.Generic.Dictionary{K,V}"/> <paramref name="pDictionary"/>.
		/// </summary>
		/// <param name="pId">An argument to be checked if it is contained by a dictionary.</param>
		/// <param name="pNameId">The name of the parameter to be checked for error detection.</param>
		/// <param name="pDictionary">A dictionary where the function checks for <paramref name="pId"/> of type <see cref="T:System.Guid"/> in it.</param>
		/// <param name="pNameDictionary">The name of the dictionary to be checked for error detection.</param>
		public static void ContainsKey<T> (Guid pId, string pNameId, Dictionary<Guid, T> pDictionary, string pNameDictionary)
		{
			// Binds to the Guid overload, so Guid.Empty is rejected before the lookup.
			Check (pId, pNameId);
			// Binds to Check(object), a null test only; it must run before ContainsKey so a null
			// dictionary yields this message instead of a NullReferenceException.
			Check (pDictionary, pNameDictionary);
			CheckImpl (pDictionary.ContainsKey (pId), pNameId + " key is not contained by the dictionary " + pNameDictionary + ".");
		}

		/// <summary>
		/// An error handling point that is resolved when argument <paramref name="pId"/> of type <see cref="T:System.Guid"/> is not contained by a <see cref="T:System.Collections.Generic.Dictionary{K,V}"/> <paramref name="pDictionary"/>.
		/// </summary>
		/// <param name="pId">An argument to be checked if it is not contained by a dictionary.</param>
		/// <param name="pNameId">The name of the parameter to be checked for error detection.</param>
		/// <param name="pDictionary">A dictionary where the function checks for <paramref name="pId"/> of type <see cref="T:System.Guid"/> not being contained by it.</param>
		/// <param name="pNameDictionary">The name of the dictionary to be checked for error detection.</param>
		public static void DoesntContainKey<T> (Guid pId, string pNameId, Dictionary<Guid, T> pDictionary, string pNameDictionary)
		{
			// Binds to the Guid overload, so Guid.Empty is rejected here too.
			Check (pId, pNameId);
			// The null test must come before ContainsKey, as in ContainsKey<T>.
			Check (pDictionary, pNameDictionary);
			CheckImpl (!pDictionary.ContainsKey (pId), pNameId + " key is already contained by the dictionary " + pNameDictionary + ".");
		}

		/// <summary>
		/// An error handling point that is resolved when argument <paramref name="pId"/> is valid.
		/// </summary>
		/// <param name="pId">An item to be validated for <see cref="T:System.Guid.Empty"/> validity.</param>
		/// <param name="pName">The name of the parameter to be checked for error detection.</param>
		public static void Check (Guid pId, string pName)
		{
			CheckImpl (pId != Guid.Empty, pName + " can't be Guid.Empty.");
		}

		/// <summary>
		/// An error handling point that is resolved in case <paramref name="pCondition"/> is met.
		/// </summary>
		/// <param name="pCondition">A condition to be met in order for an exception not to be thrown.</param>
		/// <param name="pMessage">An exception message to be thrown in case <paramref name="pCondition"/> is not met.</param>
		/// <exception cref="T:System.Exception">Thrown when <paramref name="pCondition"/> is not met.</exception>
		protected static void CheckImpl (bool pCondition, string pMessage)
		{
			// Throws the base Exception type, so callers cannot catch these failures by a narrower
			// exception type.
			if (!pCondition)
				throw new Exception (pMessage);
		}
	}
}
