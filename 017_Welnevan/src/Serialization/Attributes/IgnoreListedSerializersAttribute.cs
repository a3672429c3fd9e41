/*
 * Holds a list of serializer types given at construction.
 */
using System;

namespace Welnevan.Serialization.Attributes
{
	public class IgnoreListedSerializersAttribute : Attribute
	{

		private Type[] mIgnorableSerializers;

		public IgnoreListedSerializersAttribute( Type[] pIgnorableSerializers )
		{
			mIgnorableSerializers = pIgnorableSerializers;
		}
	}
}
