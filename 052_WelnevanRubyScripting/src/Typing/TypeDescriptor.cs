/*
 * Describes one script value type and converts its values between a .NET framework form, a Ruby
 * script form and strings. The public Convert methods test what the source already is (script
 * object, framework object, string, parameter reference, anything else) and route it to one of the
 * abstract or virtual hooks that subclasses implement, wrapping unexpected failures in conversion
 * exceptions. The constructor sets the name and type properties before calling the virtual
 * CreateRubyDefinitions, whose Ruby text later goes into AppendRubyDefinitions.
 * CreateParameterReference pairs a framework ParameterReference with an instance of the generated
 * Ruby _ParamRef class. Equality between descriptors depends only on the runtime subclass.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Text;
using Microsoft.Scripting;
using System.Reflection;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Globalization;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Runtime;
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductModeling;
using IronRuby.Builtins;

namespace Welnevan.RubyScripting.Typing
{
  public abstract class TypeDescriptor
  {
    /// <summary>
    /// Assignments run before the CreateRubyDefinitions call at the end, because that override
    /// reads the names and CanBeParameter.
    /// </summary>
    internal TypeDescriptor(string typeName, string rubyClassName, bool isPrimitiveType, bool canBeParameter, Type mainFrameworkObjectType, Type mainScriptObjectType)
    {
      IsPrimitiveType = isPrimitiveType;

      DisplayName = typeName;
      RubyClassName = rubyClassName;
      if (rubyClassName != null)
      {
        // For a Ruby class "Foo" this gives "Foo_ParamRef"; it stays null when rubyClassName is
        // null.
        ParamRefRubyClassName = this.RubyClassName + "_ParamRef";
      }
      MainFrameworkObjectType = mainFrameworkObjectType;
      // Without a separate script type, script and framework values share one CLR type, so
      // IsScriptObject and IsFrameworkObject both succeed for the same value.
      MainScriptObjectType = mainScriptObjectType ?? MainFrameworkObjectType;
      CanBeParameter = canBeParameter;
      // This virtual call runs a derived override before the derived constructor body, so the
      // override can rely only on the base properties set above.
      RubyDefinitions = CreateRubyDefinitions(); //may use RubyClassName, ParamRefRubyClassName, CanBeParameter
    }

    public string DisplayName { get; private set; }
    public string RubyClassName { get; private set; }
    public string ParamRefRubyClassName { get; private set; }
    public Type MainFrameworkObjectType { get; private set; }
    public Type MainScriptObjectType { get; private set; }
    public bool IsPrimitiveType { get; private set; }
    public bool CanBeParameter { get; private set; }
    protected string RubyDefinitions { get; private set; }

    public virtual bool ThrowDebugErrorWhenMissing
    {
      get { return false; }
    }

    protected internal virtual bool InitParamRefFactory
    {
      // True only for parameter-capable types that also have a Ruby class name; otherwise
      // ParamRefRubyClassName would be null.
      get { return this.CanBeParameter && this.RubyClassName != null; }
    }

    protected virtual string CreateRubyDefinitions()
    {
      if (CanBeParameter)
      {
        // Builds a Ruby class {0} deriving from the reference base class {2}, where << calls
        // setval, changed? returns __Changed, and changed_with_priority? also needs the change
        // type 'user' or 'locked'; it then passes the new class and {1} to __make_delegate_class.
        return string.Format(
@"
class {0} < {2}
    def <<(val)
        setval(val)
    end

    def changed?
        __Changed
    end

    def changed_with_priority?
        return __Changed && (changetype == 'user' || changetype == 'locked')
    end
end
__make_delegate_class({0}, {1})

", this.ParamRefRubyClassName, this.RubyClassName, ScriptParameterReference.FullRubyName);
      }
      else
      {
        // Non-parameter types contribute no Ruby code, but AppendRubyDefinitions still writes
        // their header and footer.
        return "";
      }
    }

    public virtual string[] AlternativeNames
    {
      get { return new string[] { }; }
    }

    /// <remarks>returns null if no hints are known</remarks>
    public virtual string[] GetValueHints(ScriptInterpreter scriptInterpreter)
    {
      return null;
    }

    public bool IsFrameworkObject(object obj)
    {
      // obj must be non-null, because GetType is called on it.
      return IsFrameworkObjectType(obj.GetType());
    }

    public bool IsScriptObject(object obj)
    {
      return IsScriptObjectType(obj.GetType());
    }

    public virtual bool IsFrameworkObjectType(Type type)
    {
      return MainFrameworkObjectType.IsAssignableFrom(type);
    }

    public virtual bool IsScriptObjectType(Type type)
    {
      return MainScriptObjectType.IsAssignableFrom(type);
    }

    public bool IsScriptObjectOrParamRef(object obj)
    {
      if (IsScriptObject(obj))
        return true;
      // A parameter reference counts when the script object it wraps matches this type.
      if (obj is ScriptParameterReferenceBase)
        return IsScriptObject(((ScriptParameterReferenceBase)obj).__ScriptObject);
      return false;
    }

    /// <summary>
    /// The order of tests matters: a script object is returned unchanged before the framework test
    /// runs, and a string is parsed to a framework object and then converted again, so subclasses
    /// need only a single string parser.
    /// </summary>
    public object ConvertToScriptObject(object sourceObject, ScriptInterpreter scriptInterpreter)
    {
      if (sourceObject == null)
        return sourceObject;
      try
      {
        if (IsScriptObject(sourceObject))
        {
          return sourceObject;
        }
        else if (IsFrameworkObject(sourceObject))
        {
          return FrameworkObjectToScriptObject(sourceObject, scriptInterpreter);
        }
        else if (ScriptUtils.TryGetString(sourceObject) is String)
        {
          object tmp = StringToFrameworkObject(sourceObject.TryGetString(), scriptInterpreter);
          return FrameworkObjectToScriptObject(tmp, scriptInterpreter);
        }
        else if (sourceObject is ScriptParameterReference)
        {
          // Unwraps the reference and converts its inner script object recursively.
          return ConvertToScriptObject(((ScriptParameterReference)sourceObject).__ScriptObject, scriptInterpreter);
        }
        else
        {
          return ConvertToScriptObjectImpl(sourceObject, scriptInterpreter);
        }
      }
      catch (ToScriptObjectConversionFailedException ex)
      {
        // Conversion exceptions from nested calls pass through, so the catch below does not wrap
        // them a second time.
        throw ex;
      }
      catch (Exception ex)
      {
        // Any other failure is reported with the source object and this descriptor.
        throw new ToScriptObjectConversionFailedException(sourceObject, this, ex, false);
      }
    }

    /// <summary>
    /// Mirrors ConvertToScriptObject but tests the framework type first; there is no null guard, so
    /// a null source fails in IsFrameworkObject and is wrapped below.
    /// </summary>
    public object ConvertToFrameworkObject(object sourceObject, ScriptInterpreter scriptInterpreter)
    {
      try
      {
        if (IsFrameworkObject(sourceObject))
        {
          return sourceObject;
        }
        else if (IsScriptObject(sourceObject))
        {
          return ScriptObjectToFrameworkObject(sourceObject, scriptInterpreter);
        }
        else if (ScriptUtils.TryGetString(sourceObject) is String)
        {
          return StringToFrameworkObject(sourceObject.TryGetString(), scriptInterpreter);
        }
        else if (sourceObject is ScriptParameterReferenceBase)
        {
          return ConvertToFrameworkObject(((ScriptParameterReferenceBase)sourceObject).__ScriptObject, scriptInterpreter);
        }
        else
        {
          return ConvertToFrameworkObjectImpl(sourceObject, scriptInterpreter);
        }
      }
      catch (ToFrameworkObjectConversionFailedException ex)
      {
        throw ex;
      }
      catch (Exception ex)
      {
        throw new ToFrameworkObjectConversionFailedException(sourceObject, this, ex, false);
      }
    }

    /// <summary>
    /// Konvertiert alle Objekte in <paramref name="values"/> in T-Objekte.
    /// </summary>
    /// <typeparam name="T">Framework objektklasse des Rueckgabearrays</typeparam>
    /// <exception cref="ToFrameworkObjectConversionFailedException"/>
    public T[] ConvertAllToFrameworkObject<T>(IEnumerable<Object> values, ScriptInterpreter scriptInterpreter)
    {
      // ToArray forces every conversion at once; the first element that fails stops the whole call
      // with its exception.
      return values.Select(obj => (T)this.ConvertToFrameworkObject(obj, scriptInterpreter)).ToArray();
    }

    public string ConvertToString(Object sourceObject, ScriptInterpreter scriptInterpreter)
    {
      // Null becomes an empty string, not the string form of DefaultValue.
      if (sourceObject == null)
        return "";

      try
      {
        // Strings are returned as they are, without being parsed or normalised.
        if (sourceObject is String)
          return (String)sourceObject;

        // Every other value is first turned into a framework object, so FrameworkObjectToString
        // only ever sees framework values.
        sourceObject = this.ConvertToFrameworkObject(sourceObject, scriptInterpreter);
        return this.FrameworkObjectToString(sourceObject, scriptInterpreter);
      }
      catch (Exception ex)
      {
        throw new ToStringConversionFailedException(sourceObject, this, ex, false);
      }
    }

    protected internal abstract object ScriptObjectToFrameworkObject(object scriptObject, ScriptInterpreter scriptInterpreter);

    protected internal abstract object FrameworkObjectToScriptObject(object frameworkObject, ScriptInterpreter scriptInterpreter);

    protected internal abstract object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter);

    protected virtual object ConvertToScriptObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
    {
      // By default, values that match no test above pass through unchanged.
      return sourceObject;
    }

    protected virtual object ConvertToFrameworkObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
    {
      return sourceObject;
    }

    protected virtual string FrameworkObjectToString(object frameworkObject, ScriptInterpreter scriptInterpreter)
    {
      return frameworkObject.ToString();
    }

    /// <summary>
    /// This default value is the value of any new parameter in the beginning.
    /// It should be equal to EmptyValue in most cases.
    /// </summary>
    public abstract Object DefaultValue { get; }

    #region Equality Stuff
    public static bool operator ==(TypeDescriptor type1, TypeDescriptor type2)
    {
      // The casts to object keep the null checks from calling this operator again.
      if ((object)type1 == null)
        return (object)type2 == null;
      return type1.Equals(type2);
    }

    public static bool operator !=(TypeDescriptor type1, TypeDescriptor type2)
    {
      if ((object)type1 == null)
        return (object)type2 != null;
      return !type1.Equals(type2);
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;
      // Any two instances of the same subclass are equal, and GetHashCode below uses the same
      // runtime type, so the two stay consistent.
      return obj.GetType() == this.GetType(); // member variables are not needed right now since each known subclass is singleton
    }

    public override int GetHashCode()
    {
      return GetType().GetHashCode();
    }
    #endregion

    #region ToString()
    public override string ToString()
    {
      return DisplayName;
    }
    #endregion

    /// <summary>
    /// Derived classes should override this method if the type is IEnumerable
    /// and the type of the collection has a specialized implementation of GetHashCode and Equals
    /// instead of the reference equality.
    /// </summary>
    public virtual Int32 GetHashCodeOfFrameworkObject(Object value)
    {
      return value != null ? value.GetHashCode() : 0;
    }

    /// <summary>
    /// Derived classes can then override this method if they must uses SequenceEqual instead of Equals.
    /// </summary>
    public virtual Boolean FrameworkObjectsAreEqual(Object val1, Object val2)
    {
      // val1 must be non-null; val2 may be null, and then the result depends on val1.Equals.
      return val1.Equals(val2);
    }

    protected virtual String ValueExtractorFuncion
    {
      // A composite format string whose {0} receives the Ruby expression for the object.
      get { return "{0}"; }
    }

    internal String ExtractValueRubyExpression(String obj)
    {
      // With the default "{0}" and the input "x", the result is just "x".
      return String.Format(CultureInfo.InvariantCulture, this.ValueExtractorFuncion, obj);
    }

    /// <summary>
    /// For DisplayName "Integer" this writes "#### DEFINITIONS FOR TYPE Integer", then the Ruby
    /// code, then "#### Integer END" and a blank line.
    /// </summary>
    internal void AppendRubyDefinitions(StringBuilder sb)
    {
      // build result with string builder
      sb.Append("######################################################\n");
      sb.Append("#### DEFINITIONS FOR TYPE ");
      sb.Append(DisplayName);
      sb.AppendLine();
      sb.Append(this.RubyDefinitions);
      sb.Append("#### ");
      sb.Append(DisplayName);
      sb.Append(" END\n\n");
    }

    protected internal virtual ParameterReferenceBase CreateParameterReference(ParameterInstance parameter, ParameterIndex index, ScriptInterpreter scriptInterpreter)
    {
      var result = new ParameterReference(parameter, index);
      // The named Ruby class must already exist in the interpreter, such as the one emitted by
      // CreateRubyDefinitions; if ParamRefRubyClassName is null, this call has no class to create.
      var paramRef = (ScriptParameterReference)scriptInterpreter.RubyOperations.CreateInstance(this.ParamRefRubyClassName);
      result.ScriptParamRef = paramRef;
      // Both objects point to each other before Init runs.
      paramRef.__FrameworkParameterReference = result;
      result.Init();
      return result;
    }

    #region IParameterData Stuff

    internal virtual IParameterDataInternal CreateParameterData()
    {
      return new ElementParameterData();
    }

    internal virtual object DuplicateValue(object value, DuplicationContext context)
    {
      // By default, copying is left entirely to the duplication context.
      return context.Duplicate(value);
    }

    /// <summary>
    ///  E.g. null for arrays.
    /// </summary>
    internal virtual object EmptyValue
    {
      get { return null; }
    }

    internal virtual TypeDescriptor GetElementTypeAtDimensionLevel(Int32 dimension)
    {
      // Non-array types have only dimension 0, which is the type itself; any other level throws.
      if (dimension != 0) throw new Exception("GetElementTypeAtDimensionLevel: dimension != 0!");
      return this;
    }
    #endregion
  }
}
