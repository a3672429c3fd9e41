/*
 * Keeps one ParameterInstance for each parameter definition in a dictionary keyed by parameter
 * name, while enumeration, positional setting, equality and ToString follow the definition
 * collection's NamesInDefinitionOrder. Values come in from Ruby hashes, name dictionaries, ordered
 * sequences, a serialization proxy or another collection, and go out as name/value dictionaries, a
 * Hashtable or a RubyArray. Duplication calls CreateClone and then CopyDataIntoClone, both
 * overridable. Equals, ReplaceValuesOfLessOrEqualPriority and UpdateValuesFrom first compare the
 * two ParameterDefinitions with != and return false or throw when they differ.
 */
using Welnevan.RubyScripting.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.ProductModeling;
using System.Collections;
using IronRuby.Builtins;
using Welnevan.RubyScripting.SerializationProxies;


namespace Welnevan.RubyScripting.ParameterManagement
{
    public class ParameterInstanceCollection : IEnumerable<ParameterInstance>, IEquatable<ParameterInstanceCollection>, IDuplicatable
    {
        public ParameterDefinitionCollection ParameterDefinitions
        {
            get;
            private set;
        }

        public int Count
        {
            get { return _data.Count; }
        }

        /// <summary>
        /// Filled with an entry for every definition at construction, so the name indexers throw
        /// KeyNotFoundException for names outside the definitions.
        /// </summary>
        private Dictionary<string, ParameterInstance> _data = new Dictionary<string, ParameterInstance>();

        public ParameterInstanceCollection(ParameterDefinitionCollection definitions)
        {
            ParameterDefinitions = definitions;

            foreach (ParameterDefinition def in definitions)
            {
                // Indexer assignment means a repeated ParameterName overwrites the earlier
                // instance instead of throwing.
                _data[def.ParameterName] = new ParameterInstance(def);
            }
        }
        /// <summary>
        /// Any over the values, so an empty collection gives false.
        /// </summary>
        public bool CheckIfContainsUserGUIChange()
        {
            return _data.Values.Any(p => p.Data.CheckIfContainsUserGUIChange());
        }

        public ParameterInstance this[string name]
        {
            get { return _data[name]; }
        }

        public Object this[NamedParameterIndex namedIndex]
        {
            get
            {
                return _data[namedIndex.Name].GetValue(namedIndex.Index);
            }
        }

        public Object this[string name, ParameterIndex index]
        {
            get
            {
                return _data[name].GetValue(index);
            }
        }

        /// <summary>
        /// A call such as this["w", 0, 1] wraps the indices 0 and 1 into one ParameterIndex for
        /// parameter "w".
        /// </summary>
        public Object this[string name, params int[] indices]
        {
            get
            {
                return _data[name].GetValue(new ParameterIndex(indices));
            }
        }

        public bool TryGetValue(string key, out ParameterInstance value)
        {
            return _data.TryGetValue(key, out value);
        }


        public bool TrySetValue(NamedParameterIndex index, Object value, ValueChangeType changeType = ValueChangeType.UserProgrammatic, bool force = false)
        {
            // An unknown name throws from the dictionary indexer instead of making the method
            // return false.
            return _data[index.Name].TrySetValue(index.Index, value, changeType, force);
        }

        /// <summary>
        /// Each entry is checked just before it is set, so a bad key throws after earlier entries
        /// are already applied; the result of each TrySetValue is ignored.
        /// </summary>
        public void SetValues(Hash values, ValueChangeType changeType = ValueChangeType.UserProgrammatic)
        {
            foreach (var kvp in values)
            {
                // Ruby hash keys may be strings or other objects; a null result means the key
                // could not be read as a string.
                string key = ScriptUtils.TryGetString(kvp.Key);

                if (key == null)
                {
                    throw new Exception("Non-string key in parameter value hash!");
                }

                if (!ParameterDefinitions.ContainsParameterDefinition(key))
                {
                    throw new Exception("No such paramter in def: " + kvp.Key);
                }

                _data[key].TrySetValue(kvp.Value, changeType);
            }
        }

        public void SetValues(IDictionary<string, object> values, ValueChangeType changeType = ValueChangeType.UserProgrammatic)
        {
            foreach (var kvp in values)
            {
                if (!ParameterDefinitions.ContainsParameterDefinition(kvp.Key))
                {
                    throw new Exception("No such paramter in def: " + kvp.Key);
                }

                _data[kvp.Key].TrySetValue(kvp.Value, changeType);
            }
        }

        /// <summary>
        /// Pairs values with names in definition order and stops at the shorter side: with
        /// definitions a, b, c and values [1, 2], a gets 1 and b gets 2 while c is left alone, and
        /// any extra values are ignored.
        /// </summary>
        public void SetValues(IEnumerable<object> valuesInOrder, ValueChangeType valuePriority = ValueChangeType.UserProgrammatic)
        {
            var orderEnum = valuesInOrder.GetEnumerator();
            foreach (var name in ParameterDefinitions.NamesInDefinitionOrder)
            {
                if (!orderEnum.MoveNext())
                {
                    break;
                }

                this._data[name].TrySetValue(orderEnum.Current, valuePriority);
            }

        }

        /// <summary>
        /// Keys follow dictionary enumeration, not definition order.
        /// </summary>
        public IDictionary<string, object> ExtractScriptValues()
        {
            var res = new Dictionary<string, object>(this._data.Count);
            foreach (var kvp in _data)
            {
                res[kvp.Key] = kvp.Value.ExtractScriptValue();
            }
            return res;
        }
        internal RubyArray ExtractRubyArray()
        {
            // Uses this collection's own enumerator, so the array is in definition order.
            return new RubyArray(this.Select(p => p.ExtractScriptValue()));
        }

        public IEnumerator<ParameterInstance> GetEnumerator()
        {
            // The order comes from the definitions, not from the dictionary.
            foreach (var name in ParameterDefinitions.NamesInDefinitionOrder)
            {
                yield return _data[name];
            }
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Multiplier used to combine hashes in GetHashCode.
        /// </summary>
        const int P = 31;

        public override bool Equals(object obj)
        {
            var other = obj as ParameterInstanceCollection;
            // Null or a different type yields false before the typed overload is reached.
            return other != null && Equals(other);
        }


        public bool Equals(ParameterInstanceCollection other)
        {
            if (this.ParameterDefinitions != other.ParameterDefinitions)
            {
                return false;
            }

            // Both sides have entries for every name here, since their definitions passed the
            // check above.
            foreach (var name in ParameterDefinitions.NamesInDefinitionOrder)
            {
                if (!_data[name].Equals(other._data[name]))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Mixes the definitions' hash with the hashes of at most the first three instances in
        /// dictionary order; with two instances it is (d * 31 + h1) * 31 + h2, and with none it is
        /// just d.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = ParameterDefinitions.GetHashCode();

            IEnumerator<ParameterInstance> e = _data.Values.GetEnumerator();

            if (e.MoveNext())
            {
                hash = hash * P + e.Current.GetHashCode();
            }
            if (e.MoveNext())
            {
                hash = hash * P + e.Current.GetHashCode();
            }
            if (e.MoveNext())
            {
                hash = hash * P + e.Current.GetHashCode();
            }
            return hash;
        }


        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append("{");
            foreach (var param in this)
            {
                // Shows only the value at ParameterIndex.Simple; two parameters give e.g. "{a = 1,
                // b = 2}".
                builder.AppendFormat("{0} = {1}", param.Definition.ParameterName, param.GetValueString(ParameterIndex.Simple));
                // The comma is left out after the element matching Last(), i.e. the final one in
                // definition order; Last() runs again on each pass.
                if (param != this.Last()) builder.Append(", ");
            }
            builder.Append("}");
            return builder.ToString();
        }

        /// <summary>
        /// Leaves ParameterDefinitions null and the dictionary empty; CopyDataIntoClone must run
        /// before the clone is used.
        /// </summary>
        private ParameterInstanceCollection()
        {
        }

        /// <summary>
        /// The loop runs over the definitions, so proxy entries with other names are ignored, and a
        /// missing entry or one with null Data falls back to a default instance.
        /// </summary>
        public ParameterInstanceCollection(ParameterDefinitionCollection definitions, ParameterInstanceCollectionProxy proxy)
        {
            ParameterDefinitions = definitions;

            foreach (var def in ParameterDefinitions)
            {
                var p = proxy[def.ParameterName];

                ParameterInstance instance;
                if (p == null || p.Data == null)
                {
                    instance = new ParameterInstance(def);
                }
                else
                {
                    instance = new ParameterInstance(def, proxy[def.ParameterName]);
                }

                _data[def.ParameterName] = instance;
            }
        }

        /// <summary>
        /// Subclasses override this to return a clone of their own type.
        /// </summary>
        protected virtual ParameterInstanceCollection CreateClone(DuplicationContext context)
        {
            return new ParameterInstanceCollection();
        }

        protected virtual void CopyDataIntoClone(ParameterInstanceCollection clone, DuplicationContext context)
        {
            // The definitions object is shared with the clone, while the dictionary goes through
            // the duplication context.
            clone.ParameterDefinitions = this.ParameterDefinitions;
            clone._data = context.Duplicate(_data);
        }

        /// <summary>
        /// Creation must come before copying, since the copy step fills the fields of the object
        /// that creation returned.
        /// </summary>
        public object Duplicate(DuplicationContext context)
        {
            var d = CreateClone(context);
            CopyDataIntoClone(d, context);
            return d;
        }

        public void NotifyUpdated()
        {
            // Forwards the notification to each instance in dictionary order.
            foreach (var param in this._data.Values)
            {
                param.NotifyUpdated();
            }
        }



        /// <summary>
        /// Keyed by each instance's Name, which can differ from the dictionary key.
        /// </summary>
        public IDictionary<string, object> GetNameValueDictionary()
        {
            var res = new Dictionary<string, object>(this.Count);
            foreach (var param in this._data.Values)
            {
                res[param.Name] = param.Value;
            }

            return res;
        }

        public System.Collections.Hashtable GetNameValueHashtable()
        {
            var res = new Hashtable();
            foreach (var param in this._data.Values)
            {
                res[param.Name] = param.Value;
            }

            return res;
        }

        /// <summary>
        /// Throws when the definitions differ, then merges each parameter with its counterpart in
        /// definition order.
        /// </summary>
        public void ReplaceValuesOfLessOrEqualPriority(ParameterInstanceCollection other)
        {
            if (this.ParameterDefinitions != other.ParameterDefinitions)
            {
                throw new Exception("ReplaceValuesIfPriorityIsNotGreater: different definitions!");
            }

            foreach (var name in this.ParameterDefinitions.NamesInDefinitionOrder)
            {
                this._data[name].ReplaceValuesOfLessOrEqualPriority(other._data[name]);
            }
        }

        public void UpdateValuesFrom(ParameterInstanceCollection other, bool fireChangedEvent = false)
        {
            if (this.ParameterDefinitions != other.ParameterDefinitions)
            {
                throw new Exception("ParameterInstanceCollection.UpdateFrom(): definitions do not match!");
            }

            // The cast picks the enumerable overload, which walks other in its definition order.
            this.UpdateValuesFrom((IEnumerable<ParameterInstance>)other, fireChangedEvent);
        }

        /// <summary>
        /// No definition check: each incoming Name must exist here or the indexer throws, and
        /// parameters absent from the input keep their values.
        /// </summary>
        public void UpdateValuesFrom(IEnumerable<ParameterInstance> otherParameters, bool fireChangedEvent = false)
        {
            foreach (var e in otherParameters)
            {

                this._data[e.Name].UpdateFrom(e, fireChangedEvent);
            }
        }
    }
}
