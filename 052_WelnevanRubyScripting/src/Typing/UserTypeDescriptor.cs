/*
 * Base descriptor for types whose script objects are .NET wrapper classes around a framework
 * object. CreateRubyDefinitions emits Ruby code that binds the wrapper class to the type's Ruby
 * class name, adds a __ScriptObject method returning self and splices in extension code from an
 * ExtendedScriptObjectAttribute. It also finds the wrapper constructor that takes the framework
 * object, which FrameworkObjectToScriptObject needs, so definitions must be created before
 * conversion. Converting back unwraps through IScriptObject and by default duplicates the result.
 */
using System;
using System.Reflection;
using Welnevan.ProductModeling;

namespace Welnevan.RubyScripting.Typing
{
    public abstract class UserTypeDescriptor : TypeDescriptor
    {
        public UserTypeDescriptor(string typeName, string rubyClassName, bool canBeParameter, Type mainFrameworkObjectType, Type mainScriptObjectType)
            : base(typeName, rubyClassName, false, canBeParameter, mainFrameworkObjectType, mainScriptObjectType)
        {
        }

        protected override string ValueExtractorFuncion
        {
            // {0} is replaced by the value expression, so extraction calls __ScriptObject on it.
            get { return "{0}.__ScriptObject"; }
        }

        public override bool ThrowDebugErrorWhenMissing
        {
            get { return true; }
        }

        protected override string CreateRubyDefinitions()
        {
            var fullScriptObjectRubyName = Utils.ScriptUtils.GetFullRubyTypeName(MainScriptObjectType);
            // Only the first attribute declared directly on the wrapper type is used; inherit is
            // false.
            var customScriptobjectAttributes = MainScriptObjectType.GetCustomAttributes(typeof(Attributes.ExtendedScriptObjectAttribute), false);
            string extensionCode;
            if (customScriptobjectAttributes.Length > 0)
                extensionCode = ((Attributes.ExtendedScriptObjectAttribute)customScriptobjectAttributes[0]).ExtensionCode;
            else
                extensionCode = "# no extension code defined :(";

            // Doubled braces are literal braces for string.Format; {0} is the Ruby class name, {1}
            // the full wrapper type name and {2} the extension code.
            const string scriptObjectRubyDefinitionFormatString = @"
{0} = {1}
{0}.module_eval {{

    def __ScriptObject
        self
    end

    ### USER EXTENSIONS ###
    {2}
    ### END OF USER EXTENSIONS
}}
";
            // Null when the wrapper has no public constructor taking exactly the framework type.
            _scriptObjectWrappingConstructor = MainScriptObjectType.GetConstructor(new[] { MainFrameworkObjectType });
            if (_scriptObjectWrappingConstructor == null && CanBeParameter)
            {
                // nur eine Exception, wenn der Type als Parameter Verwednung finden soll. Typen die nur in Ports vorkommen,
                // sind hiervon nicht betroffen. Problem hierbei ist, wenn die meisten PortTypes eigentlich sinnvoll als Parameter
                // vorkommen könnten, allerdings wegen der Struktur von PortTypes das nicht können...
                throw new System.Exception(string.Format("The scriptobject type {0} must have a public constructor which takes an {1} object as parameter!", MainScriptObjectType, MainFrameworkObjectType));
            }

            string fullTypeRuby = string.Format(scriptObjectRubyDefinitionFormatString,
                RubyClassName, fullScriptObjectRubyName, extensionCode);

            // This type's definitions come before those the base class generates.
            return fullTypeRuby + base.CreateRubyDefinitions();
        }

        protected internal override object FrameworkObjectToScriptObject(
            object frameworkObject,
            ScriptInterpreter scriptInterpreter)
        {
            // Relies on the constructor found in CreateRubyDefinitions; a result that is not an
            // IScriptObject throws ScriptObjectImplementationException.
            var obj = (_scriptObjectWrappingConstructor.Invoke(new[] { frameworkObject })) as IScriptObject;
            if (obj == null)
            {
                throw new ScriptObjectImplementationException(this);
            }

            return obj;
        }

        /// <summary>
        /// Subclasses can return false to hand back the extracted framework object itself.
        /// </summary>
        protected virtual bool CloneOnS2FConversion
        {
            get
            {
                return true;
            }
        }

        protected internal override object ScriptObjectToFrameworkObject(object scriptObject, ScriptInterpreter scriptInterpreter)
        {
            var obj = scriptObject as IScriptObject;
            if (obj == null)
            {
                throw new ScriptObjectImplementationException(this);
            }

            var o = obj.__ExtractFrameworkObject(scriptInterpreter);
            // wir clonen den Wert instant, um bei Zuweisung von Variablen keine internen Referenzierungen zu erhalten
            if (CloneOnS2FConversion)
            {
                o = DuplicationContext.DuplicateSingle<object>(o, null);
            }
            return o;
        }

        protected internal override object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter)
        {
            // Parsing from a string and the generic conversions below always throw, so only
            // wrapper instances convert.
            throw new NotImplementedException("StringToFrameworkObject() not implemented for the type " + DisplayName + "!");
        }

        protected override object ConvertToFrameworkObjectImpl(
            object sourceObject,
            ScriptInterpreter scriptInterpreter)
        {
            throw new ToFrameworkObjectConversionFailedException(sourceObject, this);
        }

        protected override object ConvertToScriptObjectImpl(
            object sourceObject,
            ScriptInterpreter scriptInterpreter)
        {
            throw new ToScriptObjectConversionFailedException(sourceObject, this);
        }

        public override object DefaultValue
        {
            // No default instance exists, so a parameter of this type starts as null.
            get { return null; }
        }

        private ConstructorInfo _scriptObjectWrappingConstructor;

    }
}
