/*
 * Holds a path of integer positions into a parameter's nested value arrays, where the empty path,
 * Simple, addresses the whole value. Equality and hashing go element by element, so paths compare
 * by content. GetExtended and WithoutFirst build new instances rather than altering this one's
 * array.
 */
using System;
using System.Linq;
using System.Text;
using Welnevan.ProductModeling;

namespace Welnevan.RubyScripting.ParameterManagement
{
	public class ParameterIndex : IEquatable< ParameterIndex >, IDuplicatable
	{
		/// <summary>
		/// Stored as passed to the constructor, not copied; ExtractIndexArray hands out a clone
		/// instead.
		/// </summary>
		private readonly int[] _indices;
		
		public int Dimension { get { return _indices.Length; } }
		/// <summary>
		/// Last and First use LINQ on the array, so they throw InvalidOperationException for a
		/// simple index.
		/// </summary>
		public int Last { get { return _indices.Last(); } }
		public int First { get { return _indices.First(); } }
		
		public static readonly ParameterIndex Simple = new ParameterIndex( new int[0] );
		
		private ParameterIndex( ){}
		
		public ParameterIndex(params int[] indices){ this._indices = indices; }
		
		public bool Equals( ParameterIndex other )
		{
			if( ReferenceEquals( other, null ) ) return false;
			if( _indices.Length != other._indices.Length ) return false;
			for( int i = 0; i < _indices.Length; i++ )
				if( _indices[i] != other._indices[i] ) return false;
			
			return true;
		}
		
		public override bool Equals( Object obj )
		{
			ParameterIndex pidx = obj as ParameterIndex;
			if( ReferenceEquals( pidx, null ) )
                return false;
        		else
            	return Equals( pidx );
		}
		
		public override int GetHashCode()
		{
			// Starts from the type's hash and folds in each component: for (2,5) the result is
			// (t*31+2)*31+5, with t the type hash, so the order of components matters.
			int hash = this.GetType().GetHashCode();
			for( int i = 0; i < _indices.Length; i++ )
				hash = hash * 31 + _indices[i];
			
			return hash;
		}
		
		public int this[int i]{ get{ return _indices[i]; } }
		
		public int[] ExtractIndexArray(){ return (int[])_indices.Clone(); }
		public static bool operator==( ParameterIndex idx1, ParameterIndex idx2 )
		{
			return idx1.Equals( idx2 );
		}
				
		public static bool operator!=( ParameterIndex idx1, ParameterIndex idx2 )
		{
			return !idx1.Equals( idx2 );
		}
		
		public bool IsSimple { get{ return _indices.Length == 0; } }
		
		/// <summary>
		/// Appends one component to a copy: (1,2).GetExtended(7) is (1,2,7).
		/// </summary>
		public ParameterIndex GetExtended( int lastIdx )
		{
			int[] indices = new int[ _indices.Length + 1 ];
			Array.Copy( _indices, indices, _indices.Length );
			indices[_indices.Length] = lastIdx;
			return new ParameterIndex( indices );
		}
		
		/// <summary>
		/// Drops the leading component: (1,2,7) becomes (2,7). A simple index has nothing to drop
		/// and throws.
		/// </summary>
		internal ParameterIndex WithoutFirst()
		{
			if( IsSimple )
				throw new Exception("ParameterIndex.WithoutFirst(): index is siple!");
			else
			{
				int[] indices = new int[ _indices.Length - 1 ];
				Array.Copy( _indices, 1, indices, 0, indices.Length );
				return new ParameterIndex( indices );
			}
		}
		
		public override String ToString()
		{
			if( IsSimple )
				return "(SIMPLE_IDX)";
			else
			{
				StringBuilder sb = new StringBuilder();
				sb.Append('(');
				for( int i = 0; i < _indices.Length; i++ )
				{
					sb.Append( _indices[i] );
					if( i < _indices.Length - 1 ) sb.Append(',');
				}
				sb.Append(')');
				return sb.ToString();
			}
		}
		
		Object IDuplicatable.Duplicate( DuplicationContext ctx )
		{
			return new ParameterIndex( ctx.Duplicate(_indices) );
		}
	}
}
