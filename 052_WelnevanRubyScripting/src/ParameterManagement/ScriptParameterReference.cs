/*
 * Exposes a parameter reference to Ruby scripts: changed?, changetype, setval and reset read or
 * write the framework ParameterReference behind the script object. Two Ruby source templates add
 * <<, which calls setval, along with changed? and changed_with_priority? to a generated class or
 * to an existing module. Concrete subclasses supply __getobj__ and __setobj__, through which
 * __ScriptObject reads and stores the wrapped value.
 */
using System;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.RubyScripting.ParameterManagement
{
	public abstract class ScriptParameterReferenceBase
	{
		public abstract Object __ScriptObject{ get; internal set; }
		
		/// <summary>
		/// {0} names the new class, {2} is its base class, and {0} and {1} are passed to
		/// __make_delegate_class. changed_with_priority? is true only if the value changed and
		/// changetype is 'user' or 'locked'.
		/// </summary>
		internal const String ParamRefRubyDefinitionFormatString = "\r\nclass {0} < {2}\r\n    def <<(val)\r\n        setval(val)\r\n    end\r\n\r\n    def changed?\r\n        __Changed\r\n    end\r\n\r\n    def changed_with_priority?\r\n        return __Changed && (changetype == 'user' || changetype == 'locked')\r\n    end\r\nend\r\n__make_delegate_class({0}, {1})\r\n\r\n";
		/// <summary>
		/// The doubled braces emit literal braces for module_eval. Array gains a __ScriptObject
		/// that returns itself, and the module named by {0} gets an inspect that delegates to
		/// __ScriptObject.
		/// </summary>
		internal const String ParamRefArrayRubyDefinitionsFormatString = "\r\nArray.module_eval {{\r\n    def __ScriptObject\r\n        self\r\n    end\r\n}}\r\n\r\n{0}.module_eval {{\r\n    def inspect\r\n        __ScriptObject.inspect\r\n    end\r\n\r\n    def <<(val)\r\n        setval(val)\r\n    end\r\n\r\n    def changed?\r\n        __Changed\r\n    end\r\n\r\n    def changed_with_priority?\r\n        return __Changed && (changetype == 'user' || changetype == 'locked')\r\n    end\r\n}}\r\n";

		public ParameterReferenceBase __FrameworkParameterReference{ get; internal set; }
		public bool __Changed
		{
			get
			{
				ValueChangeType changeType;
				bool changed;
				__FrameworkParameterReference.GetData( out changeType, out changed );
				return changed;
			}
		}
		
        public String changetype
		{
			get
			{
				ValueChangeType changeType;
				bool changed;
				__FrameworkParameterReference.GetData( out changeType, out changed );
				// UserGUI and UserProgrammatic both map to "user"; any other enum value throws.
				switch( changeType )
				{
				case ValueChangeType.StaticDefault:       return "paramlist";
				case ValueChangeType.DynamicDefault:      return "scriptdefault";
				case ValueChangeType.Callobject:          return "callobject";
				case ValueChangeType.UserGUI:
				case ValueChangeType.UserProgrammatic:    return "user";
				case ValueChangeType.Locked:              return "locked";
				default:                                  throw new Exception("?");
				}
			}
		}
		
		/// <summary>
		/// Always writes with UserProgrammatic priority and returns this, so the Ruby &lt;&lt; call
		/// yields the reference.
		/// </summary>
		public ScriptParameterReferenceBase setval( Object value )
		{
			__FrameworkParameterReference.SetValue( value, ValueChangeType.UserProgrammatic );
			return this;
		}
	}
	
	public abstract class ScriptParameterReference : ScriptParameterReferenceBase
	{
		protected abstract Object __getobj__();
		protected abstract void   __setobj__( Object obj );
		
		public readonly static String FullRubyName = ScriptUtils.GetFullRubyTypeName( typeof( ScriptParameterReference ) );
		
		public new ParameterReference __FrameworkParameterReference
		{
			get{ return (ParameterReference)base.__FrameworkParameterReference; }
			internal set{ base.__FrameworkParameterReference = value; }
		}

		public void reset(){   __FrameworkParameterReference       .ResetValue();
		}
		
		public override Object __ScriptObject
		{
			get{         return __getobj__();    }
			internal set{        __setobj__(value);   }
		}

	}
}
