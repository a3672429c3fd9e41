/*
 * Subclass of ParameterDefinitionCollection that adds no members and passes each constructor's
 * arguments straight to the matching base constructor. It is marked Obsolete, so any use draws a
 * compiler warning.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.RubyScripting.ParameterManagement
{
    [Obsolete("This class exists only gor compatibility purposes!")]
    public class ParameterCollectionSchema : ParameterDefinitionCollection
    {
        public ParameterCollectionSchema()
        {
        }

        public ParameterCollectionSchema(params ParameterDefinition[] parameterDefinitions)
            : base(parameterDefinitions)
        {
        }

        public ParameterCollectionSchema(IEnumerable<ParameterDefinition> parameterDefinitions)
            :base(parameterDefinitions)
        {
        }
    }
}
