/*
 * Lets a product's tree building script add child products through Callobject. Each call resolves
 * the product definition, picks an instance name that is either given or generated from a
 * per-definition counter, rejects names already used, and notifies the functionality group. When
 * the tree is being rebuilt it then reuses or creates the child and returns it wrapped as a
 * ScriptProduct; otherwise it returns an instance of the Ruby class DevNullObject. Counters and
 * used names live in this instance, so numbering and uniqueness hold per interface instance.
 */
using System.Collections.Generic;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;
using Welnevan.ProductConfigurator.CommonTypes;
using IronRuby.Builtins;

namespace Welnevan.ProductConfigurator.ProductTreeBuilding
{
    [ScriptInterface]
    public class ProductTreeBuilderInterface
    {
        ProductLibrary _library;
        FunctionalityUpdateContext _updateContext;
        ProductTreeBuilder _treeBuilder;
        ScriptInterpreter _scriptInterpreter;
        /// <summary>
        /// Number of completed calls per definition; drives the generated names.
        /// </summary>
        Dictionary<ProductDefinition, int> _counters = new Dictionary<ProductDefinition, int>();
        /// <summary>
        /// Every name that reaches CallobjectImpl, generated or explicit; a name is added before
        /// the rest of the call runs, so it stays taken even if that call later fails.
        /// </summary>
        HashSet<string> _usedNames = new HashSet<string>();
        /// <summary>
        /// Existing children of the product being updated, by instance name, consulted to reuse
        /// children on rebuild.
        /// </summary>
        IDictionary<string, ProductInstance> _childMap;

        public ProductTreeBuilderInterface(ProductTreeBuilder treeBuilder, FunctionalityUpdateContext updateContext)
        {
            _treeBuilder = treeBuilder;
            _library = updateContext.TreeContext.Library;
            _scriptInterpreter = _library.ScriptInterpreter;
            _updateContext =  updateContext;
            _childMap = updateContext.TreeContext.ProductContext.ChildMap;
        }

        string GetCurrentDefaultChildName(ProductDefinition definition)
        {
            int counter;
            if (!_counters.TryGetValue(definition, out counter))
            {
                counter = 0;
                _counters[definition] = counter;
            }

            // The counter is zero-padded to two digits: definition "Door" gives "Door_00" at
            // counter 0 and "Door_12" at 12; the counter is not advanced here.
            return string.Format("{0}_{1:D2}", definition.Name, counter);
        }

        void IncreaseCounter(ProductDefinition definition)
        {
            int counter;
            // A missing entry leaves counter at 0, so the first increment stores 1.
            _counters.TryGetValue(definition, out counter);
            _counters[definition] = counter + 1;
        }

        [ScriptMethod]
        public object Callobject(string productName, params object[] args)
        {
            ProductDefinition definition = _library.GetProductDefinition(productName);
            string instanceName;
            Hash parameterValues;
            // Accepted forms are (name, instanceName, hash), (name, hash) and (name); a value that
            // is not a Hash where one is expected fails the cast.
            if (args.Length == 2)
            {
                instanceName = ScriptUtils.TryGetString(args[0]);
                parameterValues = (Hash)args[1];
            }
            else
            {
                // Generated names use the current counter value, which only advances at the end of
                // CallobjectImpl.
                instanceName = GetCurrentDefaultChildName(definition);
                if (args.Length == 0)
                {
                    parameterValues = null;
                }
                else if (args.Length == 1)
                {
                    parameterValues = (Hash)args[0];
                }
                else
                {
                    throw new System.Exception("callobject: invalid parameters!");
                }                
            }

            return CallobjectImpl(definition, instanceName, parameterValues);
        }

        object CallobjectImpl(ProductDefinition definition, string instanceName, Hash parameterValues)
        {
            // A duplicate throws before the group is notified, so nothing is recorded for the
            // rejected call.
            if (_usedNames.Contains(instanceName))
            {
                throw new System.Exception("callobject: child instance names must be unique in a product!" + instanceName);
            }
            _usedNames.Add(instanceName);
			
			// 
			// Notify the functionality group about the additional child product
			// 
			
			_treeBuilder.Group.NotifyAddingChildProduct(instanceName);
            
            object returnValue;
            // Only a rebuild touches products; otherwise the name is still reserved and the
            // counter still advances.
            if (_updateContext.TreeContext.RebuildProductTree)
            {
                var parameterInstanceCollection = new ParameterInstanceCollection(definition.ParameterDefinitions);
                if (parameterValues != null)
                {
                    var par = ScriptUtils.RubyHashToDictionary(parameterValues);
                    // Values from the hash are applied with ValueChangeType.UserProgrammatic.
                    parameterInstanceCollection.SetValues(par, ValueChangeType.UserProgrammatic);
                }
                ProductInstance existingChild;
                // An existing child is reused only when both name and definition match; a child
                // with the same name but another definition is not reused, and a new instance is
                // created instead.
                if (_childMap.TryGetValue(instanceName, out existingChild) && existingChild.Definition == definition)
                {
                    // Incoming values replace the child's parameters only where the existing value
                    // has less or equal priority, then the child is updated and added to the group
                    // again.
                    existingChild.Parameters.ReplaceValuesOfLessOrEqualPriority(parameterInstanceCollection);
                    existingChild.Update(_updateContext.TreeContext);
                    _treeBuilder.Group.AddChildProduct(existingChild);
                }
                else
                {
                    existingChild = definition.CreateProductInstance(_treeBuilder.Group, parameterInstanceCollection, _updateContext.TreeContext, instanceName);
                }
                returnValue = new ScriptProduct(existingChild);
            }
            else
            {
                returnValue = _scriptInterpreter.RubyOperations.CreateInstance("DevNullObject");
            }

            // The counter advances after explicit names too: Callobject("Door", "Left", h)
            // followed by Callobject("Door") yields "Door_01".
            IncreaseCounter(definition);
                        
            return returnValue;

        }
        
    }

}
