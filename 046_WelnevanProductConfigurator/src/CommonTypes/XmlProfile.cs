/*
 * A profile shape named by a string id with a set of parameter instances, usually resolved from an
 * XmlProfileDefinition looked up in an object context. The public constructors either take an id
 * and parameters directly, leaving Definition null, or load the definition by id. In that case
 * they build parameters from defaults, a dictionary, a Ruby Hash or an ordered sequence of values.
 * Equality compares Id, Parameters and the optional smoothing override, while the hash uses only
 * Id and Parameters, which still agrees with Equals. Duplicate goes through a private cloning
 * constructor and duplicates the parameters and the override through the given context.
 */
using Welnevan.MathF.Extrusion;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;
using IronRuby.Builtins;
using System;
using System.Collections.Generic;
using System.Text;

namespace Welnevan.ProductConfigurator.CommonTypes
{
    public class XmlProfile : ProfileShapeBase
    {
        /// <summary>
        /// ProfileType writes an XmlProfile out as this Id alone.
        /// </summary>
        [IdAttribute]
        public string Id { get; private set; }

        public ParameterInstanceCollection Parameters { get; private set; }

        /// <summary>
        /// Set only by the constructors that take an object context; the id-and-parameters
        /// constructor leaves it null.
        /// </summary>
        internal XmlProfileDefinition Definition { get; private set; }
   
        /// <summary>
        /// Null means no override; set through ChangeSmoothing with index -2.
        /// </summary>
        internal SmoothingTechnique OverridenSmoothing { get; set; }

        public XmlProfile(string id, ParameterInstanceCollection parameters)
        {
            Id = id;
            Parameters = parameters;
        }

        /// <summary>
        /// Passing false lets the public overloads build parameters from supplied values instead of
        /// creating defaults first and then replacing them.
        /// </summary>
        XmlProfile(IObjectContext resourceManager, string id, bool initParameters)
        {
            OverridenSmoothing = null;
            Id = id;
            Definition = resourceManager.GetObject<XmlProfileDefinition>(id);
            if (initParameters)
            {
                Parameters = Definition.CreateParameterInstanceCollection();
            }
        }

        public XmlProfile(IObjectContext resourceManager, string id)
            : this(resourceManager, id, true)
        {
        }

        public XmlProfile(IObjectContext resourceManager, string id, IDictionary<string, object> parameterValues)
            : this(resourceManager, id, false)
        {
            Parameters = Definition.CreateParameterInstanceCollection(parameterValues);
        }

        public XmlProfile(IObjectContext resourceManager, string id, Hash parameterValues)
            : this(resourceManager, id, false)
        {
            Parameters = Definition.CreateParameterInstanceCollection(parameterValues);
        }

        public XmlProfile(IObjectContext resourceManager, string id, IEnumerable<object> parameterValuesInOrder)
            : this(resourceManager, id, false)
        {
            Parameters = Definition.CreateParameterInstanceCollection(parameterValuesInOrder);
        }


        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("(");
            builder.Append("Id=");
            builder.Append(Id);
            builder.Append(" Parameters= ");
            builder.Append(Parameters);
            builder.Append(")");
            return builder.ToString();
        }

        public override int GetHashCode()
        {
            // Multiplying by 31 keeps the two hashes from simply adding; for example, swapping
            // values between Id and Parameters changes the result.
            return Id.GetHashCode() * 31  + Parameters.GetHashCode();
        }

        public override void Accept(IProfileShapeVisitor visitor)
        {
            throw new NotImplementedException();
        }

        public override bool Equals(object obj)
        {
            XmlProfile other = obj as XmlProfile;
            if (other == null)
            {
                return false;
            }
            if (Id != other.Id)
            {
                return false;
            }
            if (!Parameters.Equals(other.Parameters))
            {
                return false;
            }
            // Unequal when exactly one side has an override.
            if (OverridenSmoothing == null && other.OverridenSmoothing != null || OverridenSmoothing != null && other.OverridenSmoothing == null)
            {
                return false;
            }
            // Reached with both overrides set or both null; two nulls fall through to equal.
            if (OverridenSmoothing != null && other.OverridenSmoothing != null && !OverridenSmoothing.Equals(other.OverridenSmoothing))
            {
                return false;
            }
            return true;
        }

        public override IDefinitionManager ProfileDefinition
        {
            get {
                return null;
            }
        }

        /// <summary>
        /// The flag only guards against accidental use; Duplicate is the caller that passes true.
        /// </summary>
        XmlProfile(bool areYouSureThatYouAreCloning)
        {
            if (!areYouSureThatYouAreCloning)
                throw new Exception("Cloning ctr.?");
        }

        public override IProfileShape Duplicate(DuplicationContext context)
        {
            // Definition is shared by reference, while Parameters and OverridenSmoothing are
            // copied through the context.
            return new XmlProfile(true)
            {
                Id = Id,
                Definition = Definition,
                Parameters = context.Duplicate(Parameters),
                OverridenSmoothing = context.Duplicate(OverridenSmoothing)
            };
        }

        public override void ChangeSmoothing(int idx, SmoothingTechnique smoothingTechnique)
        {
            // Index -2 addresses the whole profile and stores the technique as the override that
            // Equals compares.
            if (idx == -2)
            {
                OverridenSmoothing = smoothingTechnique;
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
