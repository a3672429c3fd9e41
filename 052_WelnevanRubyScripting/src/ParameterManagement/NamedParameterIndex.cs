/*
 * Identifies one parameter value by a parameter name plus a ParameterIndex path into its nested
 * arrays, and converts it to and from the text form "name|i|j". Equality and hashing combine the
 * name with the index's element-wise comparison, so two separately built instances with the same
 * name and indices match. The nested Serializer stores the name and a cloned index array in a
 * SerializationProxy and builds a new instance from it on load.
 */
using System;
using System.Text;
using Welnevan.ProductModeling;
using Welnevan.Serialization;

namespace Welnevan.RubyScripting.ParameterManagement
{
	public class NamedParameterIndex : IEquatable< NamedParameterIndex >, IDuplicatable
	{
		public String Name { get; private set; }
		public ParameterIndex Index { get; private set; }
		
		protected NamedParameterIndex(){}
		
		public NamedParameterIndex(String name) : this( name, ParameterIndex.Simple ){}
		
		public NamedParameterIndex( String name, ParameterIndex index )
		{
			this.Name = name;
			this.Index = index;
		}
		
		public override int GetHashCode(){ return Name.GetHashCode() ^ Index.GetHashCode(); }
		
		public override bool Equals( Object obj )
		{
			NamedParameterIndex @ref = obj as NamedParameterIndex;
		        return @ref != null && Equals( @ref );
		}
		
		public bool Equals( NamedParameterIndex other )
		{
			return other != null && Name == other.Name && Index.Equals( other.Index );
		}
		
		/// <summary>
		/// Parses the text written by GetParamRefString: "width|2|0" gives Name "width" and index
		/// (2,0), and "width" alone gives an empty index equal to ParameterIndex.Simple. Every part
		/// after the first must parse as Int32, or Int32.Parse throws.
		/// </summary>
		public static NamedParameterIndex FromParamRefString( String paramRefString )
		{
			String[] parts = paramRefString.Split( '|' );
			int[] indices = new int[parts.Length - 1];
			for( int i = 0; i < indices.Length; i++ )
				indices[i] = Int32.Parse( parts[i + 1] );
			
			return new NamedParameterIndex( parts[0], new ParameterIndex( indices ) );
		}
		
		/// <summary>
		/// Writes the name, then each index component with a leading '|'; a simple index yields
		/// just the name.
		/// </summary>
		public String GetParamRefString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( Name );
			for( int i = 0; i < Index.Dimension; i++ )
			{
				sb.Append( '|' );
				sb.Append( Index[i] );
			}
			
			return sb.ToString();
		}
		
		public override String ToString(){ return GetParamRefString(); }
		
		Object IDuplicatable.Duplicate( DuplicationContext ctx ){   return new NamedParameterIndex( Name, ctx.Duplicate( Index ) );   }
		
		public class SerializationProxy
		{
			public String Name;
			public int[] Indices;
		}
		
		public class Serializer : ProxySerializer< SerializationProxy >
		{
			public override Object ObjectToProxy( Object obj, SerializationContext context )
			{
				NamedParameterIndex ref_ = (NamedParameterIndex) obj;
				return new SerializationProxy{ Name = ref_.Name, Indices = ref_.Index.ExtractIndexArray() };
			}
			
			public override Object ProxyToObject( Object obj, DeserializationContext context )
			{
				SerializationProxy proxy = (SerializationProxy) obj;
				return new NamedParameterIndex( proxy.Name, new ParameterIndex( proxy.Indices ) );
			}
		}
	}
}
