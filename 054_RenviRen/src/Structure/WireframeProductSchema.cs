/*
 * Holds a parameter collection schema and script code text for a structure component and exposes
 * both through the script-code provider interface. Assigning either property raises Changed
 * whenever handlers are attached. Deep copying duplicates both values through the duplication
 * context and assigns them via the setters.
 */
using System;
using System.Diagnostics.Contracts;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.Serialization.Attributes;
using Welnevan.Utils;
using Welnevan.VisualModeler3;

namespace RenviRen.Structure
{
    public class WireframeProductSchema : StructureComponent, IScriptCodeProvider
    {
        [RefAttribute]
        protected ParameterCollectionSchema _ParameterCollectionSchema;
        protected string _scriptCode;

        /// <summary>
        /// Leaves both fields null and raises no event.
        /// </summary>
        protected internal WireframeProductSchema() {}

        public WireframeProductSchema(ParameterCollectionSchema pcsch, string scriptCode)
        {
            // No handler can be attached yet, so neither setter raises Changed here.
            ParameterCollectionSchema = pcsch;
            ScriptCode = scriptCode;
        }
        #region IScriptCodeProvider Members

        /// <summary>
        /// Explicit interface member returning the same object as the public property.
        /// </summary>
        ParameterDefinitionCollection IScriptCodeProvider.ParameterDefinitionCollection
        {
            get { return ParameterCollectionSchema; }
        }


        public ParameterCollectionSchema ParameterCollectionSchema
        {
            get { return _ParameterCollectionSchema; }
            set
            {
                _ParameterCollectionSchema = value;
                // Fires on every assignment, even of an unchanged value; the null check skips the
                // call when nothing is subscribed.
                if (Changed != null)
                    Changed();

            }
        }

        public string ScriptCode
        {
            get { return _scriptCode; }
            set
            {
                _scriptCode = value;
                if (Changed != null)
                    Changed();
            }
        }
        #endregion

        #region IChanged Members

        public event Action Changed;

        #endregion
        
        protected sealed override void DeepCopyFrom(StructureComponent other, DuplicationContext context)
        {
            base.DeepCopyFrom(other, context);
            // Throws InvalidCastException when other is not a WireframeProductSchema.
            var other2 = (WireframeProductSchema) other;
            // Going through the setters raises Changed once per property, so twice per copy.
            ParameterCollectionSchema = context.Duplicate(other2.ParameterCollectionSchema);
            ScriptCode = context.Duplicate(other2.ScriptCode);
        }
    }
}
