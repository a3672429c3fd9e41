/*
 * Runs a single script text on behalf of one functionality definition group. Init must supply the
 * group before Build, because the group provides the functionality types, the product name and the
 * parameter definitions. A ParametricScript is created once for each distinct update mask and
 * cached in _configurations. The script interfaces that match types outside the mask are passed to
 * it as dummy interfaces. Build gathers, for each definition in the group, its functionality
 * instance and the matching update context, then runs the script with the parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator
{
    public class ScriptFunctionalityBuilder : IFunctionalityBuilder, IScriptCodeProvider
    {
        private FunctionalityDefinitionGroup _definitionGroup;
        private string _scriptCode;        
        private Action _ScriptCodeChanged;
                
        private ScriptInterpreter _scriptInterpreter;
        private System.Type[] _scriptInterfaces;
        /// <summary>
        /// Keyed by the full update mask, so two updates with different masks get separate scripts
        /// even if their code is the same.
        /// </summary>
        private Dictionary<FunctionalityFlags, ParametricScript> _configurations = new Dictionary<FunctionalityFlags, ParametricScript>();
                        
        public ScriptFunctionalityBuilder (ScriptInterpreter scriptInterpreter, string scriptCode, params System.Type[] scriptInterfaces)            
        {                                    
            _scriptInterpreter = scriptInterpreter;            
            _scriptCode = scriptCode;            
            _scriptInterfaces = scriptInterfaces;          
            
            // A script that never mentions "callobject" (in any letter case) is treated as
            // defining no child products. The check is run on the code given to the
            // constructor and repeated whenever ScriptCode changes.
            DefinesNoChildProducts = !_scriptCode.ToLower().Contains("callobject");
        }
        
        /// <summary>
        /// Pairs the group's functionality types with _scriptInterfaces by position, so both arrays
        /// must have the same length and order, or an exception is thrown. For example, types [A,
        /// B], interfaces [IA, IB] and the mask A give all [IA, IB] and dummy [IB].
        /// </summary>
        private void SeparateScriptInterfaces(FunctionalityFlags effectiveFlags, out System.Type[] allInterfaces, out System.Type[] dummyInterfaces)
        {
            var _funcTypesArray = _definitionGroup.GetFunctionalityTypesArray();
            
            if  (_funcTypesArray.Length != _scriptInterfaces.Length)
            {
                throw new System.Exception ("ScriptFunctionalityBuilder: _funcTypesArray.Length != _scriptInterfaces.Length !");                
            }

            var alInter = new List<System.Type>();
            var duInter = new List<System.Type>();

            for ( int i = 0; i < _funcTypesArray.Length; i++)
            {
                alInter.Add(_scriptInterfaces[i]);

                if ( !effectiveFlags.HasFlag(_funcTypesArray[i]))
                {                                        
                    duInter.Add(_scriptInterfaces[i]);
                }                
            }

            allInterfaces = alInter.ToArray();
            dummyInterfaces = duInter.ToArray();
        }

        private ParametricScript GetScript(FunctionalityFlags typeMask)
        {            
            ParametricScript script;
            if ( !_configurations.TryGetValue (typeMask, out script))
            {       
                System.Type[] allScriptInterfaces;
                System.Type[] dummyScriptInterfaces;
                SeparateScriptInterfaces ( typeMask, out allScriptInterfaces, out dummyScriptInterfaces);

                // The builder passes itself as the code provider, and through it the script
                // reaches ScriptCode, the product's parameter definitions and the Changed event.
                script = new ParametricScript(_definitionGroup.ProductDefinition.Name, _scriptInterpreter, this, LowerCasePreprocessor.Instance, allScriptInterfaces, dummyScriptInterfaces);
                _configurations[typeMask] = script;
            }

            return script;
        }
        
        public string ScriptCode
        {
            get { return _scriptCode; }
            set 
            {                 
                _scriptCode = value;
                // DefinesNoChildProducts is recomputed before subscribers are told, so handlers of
                // Changed already see the new value.
                DefinesNoChildProducts = !_scriptCode.ToLower().Contains("callobject");
                if ( _ScriptCodeChanged != null)
                    _ScriptCodeChanged();
            }
        }

        public bool DefinesNoChildProducts { get; private set;}           
   
        ParameterDefinitionCollection IScriptCodeProvider.ParameterDefinitionCollection
        {
            get { return _definitionGroup.ProductDefinition.ParameterDefinitions; }
        }
                
        event Action IScriptCodeProvider.Changed
        {
            add { _ScriptCodeChanged += value; }
            remove {_ScriptCodeChanged -= value; }
        }

        public void Build(FunctionalityGroupInstance group, ParameterInstanceCollection parameters, ProductTreeUpdateContext updateContext)
        {            
            var effectiveFlags = updateContext.UpdateMask;

            var funcInstances = group.DefinitionGroup.Select (fs => 
            {
                var fi = group.GetFunctionality(fs.Type);
                // Each entry is a two-element array: the instance and its update context, or two
                // nulls when the group has no instance of that type. This keeps the entries
                // aligned with the group's definitions.
                return fi == null ? new object[] {null, null} : new object[] {fi, updateContext.GetFunctionalityUpdateContext(fs.Type)};
            }).ToArray();
            
            var script = GetScript (effectiveFlags);
            script.ExecuteAndKeepParameterChanges( parameters, updateContext.DebugMode, funcInstances );
        }


        public void Init(FunctionalityDefinitionGroup definitionGroup)
        {
            _definitionGroup = definitionGroup;
        }
    }
}
