/*
 * Holds an internal scene node's appearance: named material parameters plus global modifiers meant
 * to reach descendants. Each entry in either collection is also registered with the base class as
 * a modifier, so adding or removing one updates both places. Global modifier changes invalidate
 * the owner's appearance flag, but material parameter changes do not. AggregateGlobalModifiers
 * merges this node's modifiers with the parent's when inheritance is on. Duplicate and the proxy
 * methods rebuild the same registrations on a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Welnevan.H3D;
using Welnevan.NativeUtils;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance
{
    public class InternalNodeAppearance : AppearanceBase, IDuplicatable
    {
        /// <summary>
        /// Keyed by parameter name, and a name may appear only once. The field is not readonly
        /// because Duplicate replaces the whole dictionary on the copy.
        /// </summary>
        private Dictionary<string, MaterialParameter> _materialParameters = new Dictionary<string, MaterialParameter>();

        /// <summary>
        /// Maps each caller-supplied modifier to the AppearanceModifier actually registered, which
        /// is either the same object or a wrapper. Unregistering by the original key therefore
        /// finds the wrapper. Keys compare by reference identity.
        /// </summary>
        private readonly Dictionary<IAppearanceModifier, AppearanceModifier> _modifiers =
            new Dictionary<IAppearanceModifier, AppearanceModifier>(EqualityComparer.Instance);


        /// <summary>
        /// Starts with no owner. Internal nodes default to not inheriting parent global modifiers,
        /// unlike leaf appearances.
        /// </summary>
        public InternalNodeAppearance()
            : base(null)
        {
            InheritParentGlobalModifiers = false;
        }

        public IEnumerable<MaterialParameter> MaterialParameters
        {
            get { return _materialParameters.Values; }
        }

        public int MaterialParameterCount
        {
            get { return _materialParameters.Count; }
        }

        /// <summary>
        /// Uses the indexer, so an unknown name throws KeyNotFoundException instead of returning
        /// null.
        /// </summary>
        public MaterialParameter GetMaterialParameter(string name)
        {
            return _materialParameters[name];
        }
        /// <summary>
        /// A null or already registered name throws ArgumentException and nothing is stored.
        /// Otherwise the parameter is stored by name and also registered as a base modifier.
        /// </summary>
        public void RegisterMaterialParameter(MaterialParameter materialParameter)
        {

            if (materialParameter.Name == null)
            {
                throw new ArgumentException("InternalAppearance.RegisterMaterialReference(): materialReference should have a name!");
            }

            if (_materialParameters.ContainsKey(materialParameter.Name))
            {
                throw new ArgumentException("InternalAppearance.RegisterMaterialReference(): a materialReference already registered with the given name!");
            }

            _materialParameters[materialParameter.Name] = materialParameter;
            RegisterModifier(materialParameter);
        }

        public MaterialParameter RegisterMaterialParameter(string name)
        {
            var materialReference = new MaterialParameter(name);
            RegisterMaterialParameter(materialReference);
            return materialReference;
        }

        /// <summary>
        /// Succeeds only if the name is registered and this exact instance is among the stored
        /// values. The entry is then removed by name and its base registration is dropped.
        /// </summary>
        public void UnregisterMaterialParameter(MaterialParameter materialParameter)
        {
            if (!_materialParameters.ContainsKey(materialParameter.Name)
                || !_materialParameters.Values.Contains(materialParameter))
            {
                throw new ArgumentException("InternalAppearance.UnregisterMaterialReference(): materialReference was not found!");
            }

            _materialParameters.Remove(materialParameter.Name);
            UnregisterModifier(materialParameter);
        }

        public void UnregisterMaterialParameter(string name)
        {
            MaterialParameter materialReference;
            if (!_materialParameters.TryGetValue(name, out materialReference))
            {
                throw new ArgumentException("InternalAppearance.UnregisterMaterialReference(): materialReference was not found!");
            }

            _materialParameters.Remove(name);
            UnregisterModifier(materialReference);
        }

        /// <summary>
        /// Invalidates the owner even when the modifier was already present, so Owner must be set.
        /// </summary>
        public void RegisterGlobalModifier(IAppearanceModifier modifier)
        {
            RegisterModifierImpl(modifier);
            Owner.Invalidate(SceneGraph.SceneFlags.Appearance);
        }

        /// <summary>
        /// A modifier that is already registered is ignored without error. A modifier that is not
        /// an AppearanceModifier is wrapped in ApperanceModifierReference so the base class can
        /// register it.
        /// </summary>
        private void RegisterModifierImpl(IAppearanceModifier modifier)
        {
            if (!_modifiers.ContainsKey(modifier))
            {
                var actual = modifier as AppearanceModifier ?? new ApperanceModifierReference(modifier);

                _modifiers[modifier] = actual;
                RegisterModifier(actual);
            }
        }

        /// <summary>
        /// Registers every modifier first and then invalidates the owner once, not once per
        /// modifier.
        /// </summary>
        public void RegisterGlobalModifiers(params IAppearanceModifier[] modifiers)
        {
            foreach (var modifier in modifiers)
            {
                RegisterModifierImpl(modifier);
            }

            Owner.Invalidate(SceneGraph.SceneFlags.Appearance);
        }

        public bool UnregisterGlobalModifier(IAppearanceModifier modifier)
        {
            AppearanceModifier appearanceModifier;
            if (_modifiers.TryGetValue(modifier, out appearanceModifier))
            {
                _modifiers.Remove(modifier);
                UnregisterModifier(appearanceModifier);
                Owner.Invalidate(SceneGraph.SceneFlags.Appearance);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unregisters from the base class before Clear, because clearing first would lose the
        /// record of what was registered.
        /// </summary>
        public void ClearGlobalModifiers()
        {
            foreach (var modifier in _modifiers.Values)
            {
                UnregisterModifier(modifier);
            }
            _modifiers.Clear();

            Owner.Invalidate(SceneGraph.SceneFlags.Appearance);
        }

        /// <summary>
        /// This node's own modifiers come first. Union removes duplicates by the modifiers' own
        /// equality, so a parent modifier equal to a local one appears once. Without inheritance
        /// the parent array is ignored.
        /// </summary>
        internal override AppearanceModifier[] AggregateGlobalModifiers(AppearanceModifier[] parentModifiers)
        {
            if (!InheritParentGlobalModifiers)
            {
                return _modifiers.Values.ToArray();
            }


            return _modifiers.Values.Union(parentModifiers).ToArray();
        }

        object IDuplicatable.Duplicate(DuplicationContext context)
        {
            return Duplicate(context);
        }

        /// <summary>
        /// Owner is set in the initializer before any modifier is added, because
        /// RegisterGlobalModifier invalidates it. The parameter dictionary is assigned whole,
        /// bypassing RegisterMaterialParameter, so each parameter is registered as a modifier
        /// afterwards.
        /// </summary>
        public InternalNodeAppearance Duplicate(DuplicationContext context)
        {
            var result = new InternalNodeAppearance()
            {
                Owner = context.Duplicate(Owner),
                _inheritParentGlobalModifiers = _inheritParentGlobalModifiers
            };


            foreach (var modifier in _modifiers.Keys)
            {
                result.RegisterGlobalModifier(context.Duplicate(modifier));
            }

            result._materialParameters = context.Duplicate(_materialParameters);

            foreach (var parameter in result._materialParameters.Values)
            {
                result.RegisterModifier(parameter);
            }

            return result;
        }

        /// <summary>
        /// Only material parameters go into the proxy. Global modifiers and the inheritance flag
        /// are not stored.
        /// </summary>
        protected override AppearanceProxy ToProxy(H3DSerializationContextBase context)
        {
            var materialParameters =
                _materialParameters.Values.Select(context.ToProxy<MaterialParameterProxy>).ToArray();

            return new InternalNodeAppearanceProxy()
            {
                MaterialParameters = materialParameters
            };
        }

        /// <summary>
        /// Rebuilds through RegisterMaterialParameter, so duplicate names in the proxy throw. The
        /// result has no owner.
        /// </summary>
        internal static InternalNodeAppearance FromProxy(InternalNodeAppearanceProxy proxy,
                                                         H3DDeserializationContextBase context)
        {
            var result = new InternalNodeAppearance();
            foreach (var materialParameterProxy in proxy.MaterialParameters)
            {
                result.RegisterMaterialParameter(context.ToObject<MaterialParameter>(materialParameterProxy));
            }

            return result;
        }

        /// <summary>
        /// Compares by identity: == on interface-typed operands compares references, and
        /// RuntimeHelpers.GetHashCode ignores any overridden GetHashCode. Two distinct modifiers
        /// that are Equal therefore still get separate entries.
        /// </summary>
        private class EqualityComparer : IEqualityComparer<IAppearanceModifier>
        {
            public bool Equals(IAppearanceModifier x, IAppearanceModifier y)
            {
                return x == y;
            }

            public int GetHashCode(IAppearanceModifier obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }

            public static readonly EqualityComparer Instance = new EqualityComparer();
        }
    }
}
