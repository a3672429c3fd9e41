/*
 * Binds one position of a ParameterInstance, given by a ParameterIndex, to a script-side object
 * and keeps the two in step. Init records the starting value and its priority and pushes the value
 * to the script object. Later writes through SetValue, AssignValueList or ResetValue update the
 * parameter first, and refresh the script object only when the parameter accepts the change.
 */
using System;
using System.Linq;
using Welnevan.Serialization;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.RubyScripting.ParameterManagement
{
	public abstract class ParameterReferenceBase
	{
		public ParameterInstance Parameter { get; private set; }
		public abstract ParameterIndex Index { get; }
		internal ScriptParameterReferenceBase ScriptParamRef { get; set; }
		internal Typing.TypeDescriptor ElementType { get; set; }
		
		public ParameterReferenceBase( ParameterInstance parameter ){ this.Parameter = parameter; }
		/// <summary>
		/// Reads the change type and changed flag that the parameter's metadata holds for this
		/// reference's index.
		/// </summary>
		internal void GetData( out ValueChangeType changeType, out bool changed ){ Parameter.Data.GetData( this.Index, out changeType, out changed ); }
		
		public abstract void SetValue( Object value, ValueChangeType changeType );
		public abstract void SetScriptObjectValue( Object value );
		
		internal virtual void DoFinalUpdate(){}
	}

	public class ParameterReference : ParameterReferenceBase
	{
		private ScriptInterpreter _scriptInterpreter;
		private ParameterIndex   _index;
		private 	Object            	_originalValue;
		private 	ValueChangeType _originalPriority;
		
		internal new ScriptParameterReference  ScriptParamRef
		{
			get{ return (ScriptParameterReference)base.ScriptParamRef; }
			set{ base.ScriptParamRef = value; }
		}
		
		public   override ParameterIndex Index { get{ return _index; } }
		public NamedParameterIndex NamedIndex{ get{ return new NamedParameterIndex( Parameter.Name, Index ); } }
		
		internal ParameterReference( ParameterInstance parameter, ParameterIndex index )
			: base( parameter )
		{
			_index = index;
			_scriptInterpreter = parameter.Definition.ScriptInterpreter;
			this.ElementType = parameter.ElementType;
		}
		
		/// <summary>
		/// Must run after ScriptParamRef is set, since SetScriptObjectValue writes through it. The
		/// captured value and priority are what ResetValue restores.
		/// </summary>
		internal void Init()
		{
			_originalValue    = Parameter.GetValue( this.Index );
			_originalPriority = ParameterDataHelper.GetChangeType( Parameter.Data, this.Index );
			SetScriptObjectValue( _originalValue );
		}
		
		internal void ResetValue()
		{
			// Forced, so the original value is restored even when a higher-priority change has
			// been recorded since Init.
			Parameter.TrySetValue( this.Index, _originalValue, _originalPriority, true );
			SetScriptObjectValue( _originalValue );
		}
		
		/// <summary>
		/// Writes the list's default when the current value is not in the list, or when its
		/// recorded priority does not exceed DynamicDefault. The write is forced and recorded as
		/// DynamicDefault.
		/// </summary>
		public void AssignValueList( ValueList valueList )
		{
			Object oldValue = Parameter.GetValue( Index );
			if( !valueList.ContainsValue( oldValue, ElementType, _scriptInterpreter )
			   || ValueChangeTypeUtil.Priority( ParameterDataHelper.GetChangeType( Parameter.Data, this.Index ) ) <= ValueChangeTypeUtil.Priority( ValueChangeType.DynamicDefault ) )
			{
				Object newValue = ElementType.ConvertToFrameworkObject( valueList.DefaultValue, _scriptInterpreter );
				newValue = Welnevan.ProductModeling.DuplicationContext.DuplicateSingle<Object>( newValue, null );
				if( Parameter.TrySetValue( Index, newValue, ValueChangeType.DynamicDefault, true ) ){   SetScriptObjectValue( newValue );   }
			}
		}
		
		public override void SetValue( Object value, ValueChangeType changeType )
		{
			// Not forced: a lower-priority change is rejected, and the script object then keeps
			// the stored value.
			value = ElementType.ConvertToFrameworkObject( value, _scriptInterpreter );
			value = Welnevan.ProductModeling.DuplicationContext.DuplicateSingle<Object>( value, null );
			if( Parameter.TrySetValue( this.Index, value, changeType, false ) ){   SetScriptObjectValue( value );   }
		}
		
		/// <summary>
		/// Converts the value to its script form with the element type and stores it on the script
		/// object through __ScriptObject.
		/// </summary>
		public override void SetScriptObjectValue( Object value )
		{
			value = Welnevan.ProductModeling.DuplicationContext.DuplicateSingle<Object>( value, null );
			value = ElementType.FrameworkObjectToScriptObject( value, _scriptInterpreter );
			ScriptParamRef.__ScriptObject = value;
		}
		
		public override String ToString()
		{
			return String.Format( "ParameterReference(ParamName={0})", Parameter.Name );
		}
	}
}
