/*
 * Stores one parameter's value, either a plain object or nested object[] arrays addressed by a
 * ParameterIndex, along with per-position change metadata in an IParameterDataInternal. Writes go
 * through TrySetValue, which checks the incoming ValueChangeType's priority against the one
 * recorded at that position, converts the value, updates the metadata, invalidates the cached hash
 * and raises Changed. The hash is computed lazily under _monitor, and Equals uses it to reject
 * quickly.
 */
#region Using-Anweisungen

using System;
using IronRuby.Builtins;
using Welnevan.Serialization;
using Welnevan.ProductModeling.Utils;
using Welnevan.RubyScripting.Typing;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.SerializationProxies;

#endregion


namespace Welnevan.RubyScripting.ParameterManagement
{
	public class ParameterInstance : IDuplicatable, IEquatable< ParameterInstance >
	{
		
		protected ParameterInstance( ){ this.Definition = null; }
		
		protected virtual ParameterInstance CreateClone( DuplicationContext context ){ return new ParameterInstance( Definition ); }
		
		/// <summary>
		/// Duplicates the value through the effective type and the metadata through the context. If
		/// the clone still shares a reference object with the original, the value is duplicated
		/// again with a fresh context.
		/// </summary>
		protected virtual void CopyDataIntoClone( ParameterInstance clone, DuplicationContext context )
		{
			clone._value = EffectiveType.DuplicateValue( this._value, context );
			clone._data = context.Duplicate<IParameterDataInternal>( this._data );
			if( !CheckFuckingCloning( this._value, clone._value ) )
				clone._value = EffectiveType.DuplicateValue( this._value, new DuplicationContext(null, null, null) );
		}
		
		public Object Duplicate( DuplicationContext context )
		{
			ParameterInstance clone = CreateClone( context );
			CopyDataIntoClone( clone, context );
			
			return clone;
		}
		
		/// <summary>
		/// Returns false when obj1 is a non-null, non-string reference object that is the same
		/// reference as obj2, when two arrays differ in length, or when any pair of array elements
		/// fails this check recursively.
		/// </summary>
		private static bool CheckFuckingCloning( Object obj1, Object obj2 )
		{
			if( obj1 != null && !(obj1 is String) && !obj1.GetType().IsValueType && obj1 == obj2 ) return false;
			Array arr1 = obj1 as Array, arr2 = obj2 as Array;
			if( arr1 != null )
			{
				if( arr1.Length != arr2.Length ) return false;
				for( int i = 0; i < arr1.Length; i++ )
					if( !CheckFuckingCloning( arr1.GetValue( i ), arr2.GetValue( i ) ) )
						return false;
			}
			
			return true;
		}

		public ParameterDefinition Definition{ get; protected set; }
		public string              Name
		{
			get
			{
				return Definition.ParameterName;
			}
		}

		public object              Value
		{
			get
			{
				return GetValue( ParameterIndex.Simple );
			}
		}
		
		public IParameterData Data{ get{ return this._data; } }


		public object ExtractScriptValue()
		{
			return Definition.ConvertToScriptObject( this._value );
		}

		public override String ToString()
		{
			return String.Format( "{0} = {1}", Name, _value );
		}

		public event ParameterChangedDelegate Changed;
		private object _monitor = new Object();
		
		/// <summary>
		/// Definition must be set first, because EffectiveType reads it, and _data must exist
		/// before TrySetValue reads the recorded change type. The default is then applied unforced
		/// with StaticDefault priority.
		/// </summary>
		public ParameterInstance( ParameterDefinition definition )
		{
			this.Definition   = definition;
			
			_data = EffectiveType.CreateParameterData();
 			TrySetValue( ParameterIndex.Simple, definition.GetDefaultValueObject(), ValueChangeType.StaticDefault, false );
		}
		
		internal ParameterInstance( ParameterDefinition definition, ParameterProxy proxy )
		{
			this.Definition = definition;
			_data = (IParameterDataInternal)proxy.Data;
			_data.Restore( definition.EffectiveType );
			_value = proxy.Value;
		}
		
		internal void NotifyUpdated()
		{
			_data.ResetChangedFlags();
		}
		
		private void NotifyChanged( ParameterIndex index, object oldValue )
		{
			using( new ConditionalLock( _monitor, _hashCalculated ) )
				_hashCalculated = false;
			
			if( Changed != null )
				Changed( this, index, oldValue );
		}
		
		/// <summary>
		/// A simple index is always accepted. Otherwise its depth may not exceed ArrayDimension, so
		/// with ArrayDimension 1 the index (0,0) throws.
		/// </summary>
		private void CheckIndexDimension( ParameterIndex index )
		{
			if( !index.IsSimple && index.Dimension > this.Definition.ArrayDimension )
				throw new ArgumentException( "Index depth is greater than array depth of this parameter!" );
		}
		
		/// <summary>
		/// Descends one array level per component: for index (2,1) it returns
		/// ((object[])((object[])_value)[2])[1].
		/// </summary>
		public object GetValue( ParameterIndex index )
		{
			CheckIndexDimension( index );
			
			object value = _value;
			for( int i = 0; i < index.Dimension; i++ )
				value = ((object[])value)[index[i]];
			
			return value;
		}
		
		public string GetValueString( ParameterIndex index )
		{
			if( index.IsSimple )
				return Definition.ConvertToString( _value );
			else
			{
				Object elem = GetValue( index );
				return Definition.ConvertElementToString( elem );
			}
		}
		
		public bool TrySetValue( Object value, ValueChangeType changeType = ValueChangeType.UserProgrammatic )
		{
			return TrySetValue( ParameterIndex.Simple, value, changeType, false );
		}

		/// <summary>
		/// Resizes only the top-level array, filling new slots with the element type's EmptyValue:
		/// resizing from 3 to 5 fills positions 3 and 4. No Changed event is raised.
		/// </summary>
		internal void ExtendValueArray( int newSize )
		{
			Typing.TypeDescriptor elemType = ((GenericArrayType)EffectiveType).ElementType;
			
			Object[] value = (object[])_value;
			int __Count = value.Length;
			Array.Resize( ref value, newSize );
			for( int i = __Count; i < value.Length; i++ )
				value[ i ] = elemType.EmptyValue;
			_value = value;
			
			_data.EnsureCapacity( _value );
			using( new ConditionalLock( _monitor, _hashCalculated ) )
				_hashCalculated = false;
		}
		
		/// <summary>
		/// Returns false without any change when the incoming priority is lower than the one
		/// recorded at index and force is not set. Equal priority overwrites.
		/// </summary>
		public bool TrySetValue( ParameterIndex index, object value,
		                        ValueChangeType changeType = ValueChangeType.UserProgrammatic,
		                        bool force = false )
		{
			CheckIndexDimension( index );

			object oldValue;
			ValueChangeType arrayElementChangeType = ParameterDataHelper.GetChangeType( _data, index );

			if( (ValueChangeTypeUtil.Priority( changeType ) < ValueChangeTypeUtil.Priority( arrayElementChangeType )) && !force )
				return false;

			if( index.IsSimple )
			{
				oldValue = this._value;
				this._value = Definition.ConvertToFrameworkObject( value );
			}
			else
			{
				// The element is converted by the element type at that depth and replaced inside
				// its existing parent array.
				Object[] arr = GetArray( index );
				oldValue = arr[index.Last];
				object valFw = this.EffectiveType.GetElementTypeAtDimensionLevel( index.Dimension ).ConvertToFrameworkObject( value, this.Definition.ScriptInterpreter );
				arr[index.Last] = valFw;
			}

			_data.EnsureCapacity( _value );
			_data.NotifyValueChanged( index, changeType );
			
			NotifyChanged( index, oldValue );

			return true;
		}
		
		public Typing.TypeDescriptor EffectiveType{ get { return Definition.EffectiveType; } }

		/// <summary>
		/// Follows all components but the last and returns the parent array: for (2,1) it returns
		/// ((object[])_value)[2], and the caller writes position 1.
		/// </summary>
		private object[] GetArray( ParameterIndex index )
		{
			object[] array = ((object[])_value);
			for( int i = 1; i < index.Dimension; i++ )
				array = (Object[])array[index[i - 1]];
			
			return array;
		}
		
		internal ParameterReferenceBase CreateParameterReference()
		{
			return this.Definition.CreateParameterReference( this );
		}
		
		public ScriptInterpreter ScriptInterpreter { get{ return this.Definition.ScriptInterpreter; } }
		public TypeDescriptor ElementType { get { return this.Definition.ElementType; } }
		
		public override bool Equals(Object obj)
		{
			ParameterInstance pi = obj as ParameterInstance;
			if( pi == null )			
                return false;
        		else
            	return Equals (pi);
		}

		private static bool CheckEquals(Object first, Object second)
		{
			return ReferenceEquals(first, null) ? ReferenceEquals(second, null) : first.Equals(second);
		}
		
		private bool _hashCalculated;
		private int _hashCode;
		private Object _value;
		private IParameterDataInternal _data;
		
		/// <summary>
		/// The flag is checked once outside the lock and again inside it, so callers that find the
		/// hash already computed skip locking.
		/// </summary>
		private void CalcHashOnNeed()
		{
			if( !_hashCalculated )
				lock( _monitor )
					if( !_hashCalculated )
					{
						int hash = Definition.GetHashCode() * 31 + Definition.GetHashCode( this._value );
						hash = (hash * 31) + this._data.GetHashCode();
						_hashCode = hash;
						_hashCalculated = true;
					}
		}
		
		/// <summary>
		/// Instances with different Definitions never match. Otherwise unequal cached hashes reject
		/// at once, before the costlier value and metadata comparisons.
		/// </summary>
		public bool Equals( ParameterInstance other )
		{
			if( other == null || Definition != other.Definition)
				return false;
			else
			{
				CalcHashOnNeed();
				other.CalcHashOnNeed();
				return _hashCode == other._hashCode && this.Definition.EffectiveType.FrameworkObjectsAreEqual( this._value, other._value )
					&& _data.Equals(other._data);
			}
		}
		
		public override int GetHashCode()
		{
			CalcHashOnNeed();
			return _hashCode;
		}
		
		/// <summary>
		/// Takes over the other instance's value and data objects by reference, so both instances
		/// share them afterwards.
		/// </summary>
		internal void UpdateFrom( ParameterInstance other, bool fireChangedEvent = false )
		{
			Object oldValue = this._value;
			this._value = other._value;
			this._data = other._data;
			this._hashCalculated = false;
			
			if( fireChangedEvent )
				NotifyChanged( ParameterIndex.Simple, oldValue );
		}

		/// <summary>
		/// Passes _value by reference so the metadata can replace it with values from other, then
		/// invalidates the cached hash.
		/// </summary>
		internal void ReplaceValuesOfLessOrEqualPriority( ParameterInstance other )
		{
			_data.ReplaceValuesOfLessOrEqualPriority( other.Data, other._value, ref _value );
			using( new ConditionalLock( _monitor, _hashCalculated ) )
				_hashCalculated = false;
		}
	}
	
}
