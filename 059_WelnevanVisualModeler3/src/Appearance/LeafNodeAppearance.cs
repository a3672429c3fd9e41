/*
 * Turns the materials bound to a leaf node into one computed VisualMaterial per material slot.
 * Init fixes the slot count and BindMaterials supplies the source materials. These two may come in
 * either order; whichever runs second builds one MaterialReference per slot through the material
 * mapping and registers it as a modifier. GetMaterialValues calculates each reference, lets the
 * traversal's global modifiers write into it, and keeps the result. UpdateMaterialValues uses that
 * kept result to report which slots changed.
 */
using System;
using System.Linq;
using Welnevan.Collections;
using Welnevan.H3D;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.Appearance
{
    public class LeafNodeAppearance : AppearanceBase, IDuplicatable
    {
        /// <summary>
        /// Holds one reference per material slot. It is null until Init, and its size is fixed once
        /// set.
        /// </summary>
        private MaterialReference[] _materialReferences;
        private IMaterialMapping _mapping;
        /// <summary>
        /// Once true, InitMaterialReferences reconciles existing references with newly bound
        /// materials instead of creating new ones.
        /// </summary>
        private bool _materialReferencesCreated;

        /// <summary>
        /// Holds the bound source materials. After InitMaterialReferences it holds one entry per
        /// slot, as produced by the mapping.
        /// </summary>
        private IVisualMaterial[] _materials;
        /// <summary>
        /// Returns the source materials, not the values computed through modifiers.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IVisualMaterial> UnchangedMaterials
        {
            get { return _materials; }
        }


        /// <summary>
        /// The last array returned by GetMaterialValues, used as the baseline for
        /// UpdateMaterialValues.
        /// </summary>
        private VisualMaterial[] _previousMaterials;


        public LeafNodeAppearance(IMaterialMapping mapping)
            : this(null, mapping)
        {

        }

        public LeafNodeAppearance(LeafNode owner, IMaterialMapping mapping)
            : base(owner)
        {
            _inheritParentGlobalModifiers = true;
            _mapping = mapping;
        }

        public LeafNodeAppearance(LeafNode owner)
            : this(owner, DefaultMaterialMapping.Instance)
        {

        }

        /// <summary>
        /// Leaves the mapping null. Only FromProxy uses this constructor, and it assigns the
        /// default mapping itself.
        /// </summary>
        private LeafNodeAppearance()
            : this(null, null)
        {
        }

        /// <summary>
        /// No references are created here because no materials are bound yet; a later BindMaterials
        /// completes the setup.
        /// </summary>
        public LeafNodeAppearance(LeafNode onwer, int materialCount)
            : this(onwer, DefaultMaterialMapping.Instance)
        {
            Init(materialCount);
        }

        public int MaterialReferenceCount
        {
            get { return _materialReferences.Length; }
        }

        public MaterialReference GetMaterialReference(int idx)
        {
            return _materialReferences[idx];
        }


        /// <summary>
        /// Calling again with the same count is allowed and reruns the setup if materials are
        /// bound. A different count throws.
        /// </summary>
        public void Init(int materialCount)
        {
            if (_materialReferences == null)
            {
                _materialReferences = new MaterialReference[materialCount];
            }
            else if (_materialReferences.Length != materialCount)
            {
                throw new Exception("LeafNodeAppearance already initialized with a different materialParameterCount!");
            }

            if (_materials != null)
            {
                InitMaterialReferences();
            }
        }

        public void BindMaterials(params IVisualMaterial[] materials)
        {
            _materials = materials;
            if (_materialReferences != null)
            {
                InitMaterialReferences();
            }
        }

        /// <summary>
        /// The mapping runs on first creation, and again whenever the bound count differs from the
        /// slot count. For example, RepeatLastMaterialMapping turns two materials for four slots
        /// into [m0, m1, m1, m1]. DefaultMaterialMapping throws on any mismatch.
        /// </summary>
        private void InitMaterialReferences()
        {
            if (!_materialReferencesCreated || _materials.Length != _materialReferences.Length)
            {
                _materials = _mapping.MapMaterials(_materials, _materialReferences.Length);
            }

            if (!_materialReferencesCreated)
            {
                for (int i = 0; i < _materials.Length; i++)
                {
                    _materialReferences[i] = new MaterialReference();
                    _materialReferences[i].AddParent(_materials[i]);
                    RegisterModifier(_materialReferences[i]);
                }

                _materialReferencesCreated = true;
            }
            else
            {
                // On later binds, a slot with no referenced material adopts the newly bound one. A
                // slot that already references a material keeps it and copies it back into
                // _materials, so rebinding does not replace existing references.
                for (int i = 0; i < _materials.Length; i++)
                {
                    var materialReference = _materialReferences[i];
                    if (materialReference.ReferencedMaterial == null)
                    {
                        materialReference.ReferencedMaterial = _materials[i];
                    }
                    else
                    {
                        _materials[i] = materialReference.ReferencedMaterial;
                    }
                }
            }
        }

        /// <summary>
        /// Appends the extra materials after the current ones and wraps the mapping so a later
        /// remap keeps those trailing entries fixed. For example, 3 materials plus 2 extra give 5.
        /// The references themselves are not changed here.
        /// </summary>
        internal void ExtendMaterials(IVisualMaterial[] additionalMaterials)
        {
            var newMaterials = new IVisualMaterial[_materials.Length + additionalMaterials.Length];
            Array.Copy(_materials, newMaterials, _materials.Length);
            Array.Copy(additionalMaterials, 0, newMaterials, _materials.Length, additionalMaterials.Length);

            _materials = newMaterials;
            _mapping = new ExtendedMaterialMapping(_mapping, additionalMaterials.Length);
        }

        public VisualMaterial[] GetMaterialValues(TraversalContext updateContext)
        {
            return GetMaterialValues(updateContext.AppearanceUpdateCache, updateContext.CurrentGlobalAppearanceModifiers);
        }

        /// <summary>
        /// Returns slot 0 of a fresh computation, and throws IndexOutOfRangeException when there
        /// are no slots.
        /// </summary>
        public VisualMaterial GetSingleMaterialValue(TraversalContext updateContext)
        {
            return GetMaterialValues(updateContext)[0];
        }

        /// <summary>
        /// Throws until the references exist. Each global modifier is calculated once up front.
        /// Then, for each slot, the reference is calculated and each global modifier, in array
        /// order, writes into it through ApplyToChild. The interface cast is needed because
        /// ApplyToChild is protected on the class.
        /// </summary>
        internal VisualMaterial[] GetMaterialValues(AppearanceUpdateCache cache, AppearanceModifier[] globalModifiers)
        {
            if (!_materialReferencesCreated)
            {
                throw new Exception("Material references not created yet!");
            }

            var result = new VisualMaterial[_materialReferences.Length];

            foreach (var globalModifier in globalModifiers)
            {
                globalModifier.Calculate(cache);
            }

            for (int i = 0; i < result.Length; i++)
            {
                _materialReferences[i].Calculate(cache);

                foreach (var globalModifier in globalModifiers)
                {
                    ((IAppearanceModifier)globalModifier).ApplyToChild(_materialReferences[i]);
                }
                // A slot that is still null after the chain means no modifier supplied a value,
                // and this throws.
                if (_materialReferences[i].CalculatedMaterial == null)
                {
                    throw new Exception("Material values not set correctly in AppearanceModifiers chain!");
                }
                result[i] = _materialReferences[i].CalculatedMaterial;
            }

            _previousMaterials = result;

            return result;
        }

        /// <summary>
        /// Needs a prior GetMaterialValues call to supply its baseline, and compares slots by index
        /// with Equals. For example, previous [A, B, C] and new [A, B2, C] give newMaterials [B2],
        /// changedIndices [1] and a return of true. The new values become the next baseline.
        /// </summary>
        public bool UpdateMaterialValues(AppearanceUpdateCache cache, AppearanceModifier[] globalModifiers, out VisualMaterial[] newMaterials, out int[] changedIndices)
        {
            var prevMaterials = _previousMaterials;
            var calculatedMaterials = GetMaterialValues(cache, globalModifiers);

            var changedIndicesList = new LimitedFastList<int>(prevMaterials.Length);
            var resultMaterials = new LimitedFastList<VisualMaterial>(prevMaterials.Length);

            for (int i = 0; i < prevMaterials.Length; i++)
            {
                if (!prevMaterials[i].Equals(calculatedMaterials[i]))
                {
                    changedIndicesList.Add(i);
                    resultMaterials.Add(calculatedMaterials[i]);
                }
            }

            newMaterials = resultMaterials.ToArray();
            changedIndices = changedIndicesList.ToArray();

            return changedIndicesList.Count > 0;
        }

        object IDuplicatable.Duplicate(DuplicationContext context)
        {
            return Duplicate(context);
        }

        /// <summary>
        /// Duplicates the owner, mapping, references and materials through the context, and
        /// re-registers the copied references on the result. _previousMaterials is not copied, so
        /// the copy needs GetMaterialValues before UpdateMaterialValues.
        /// </summary>
        public LeafNodeAppearance Duplicate(DuplicationContext context)
        {
            var result = new LeafNodeAppearance((LeafNode)context.Duplicate(Owner), context.Duplicate(_mapping))
            {
                _inheritParentGlobalModifiers = _inheritParentGlobalModifiers
            };

            if (_materialReferences != null)
            {
                result._materialReferences = new MaterialReference[_materialReferences.Length];
                for (int i = 0; i < _materialReferences.Length; i++)
                {
                    result._materialReferences[i] = context.Duplicate(_materialReferences[i]);
                    result.RegisterModifier(result._materialReferences[i]);
                }
            }

            result._materialReferencesCreated = _materialReferencesCreated;

            if (_materials != null)
            {
                result._materials = new IVisualMaterial[_materials.Length];
                for (int i = 0; i < _materials.Length; i++)
                {
                    result._materials[i] = context.Duplicate(_materials[i]);
                }
            }

            return result;
        }

        /// <summary>
        /// Only the references go into the proxy; the mapping is not stored.
        /// </summary>
        protected override AppearanceProxy ToProxy(H3DSerializationContextBase context)
        {
            var materialReferences = _materialReferences.Select(context.ToProxy<MaterialReferenceProxy>).ToArray();

            return new LeafNodeAppearanceProxy()
            {
                MaterialReferences = materialReferences
            };

        }

        /// <summary>
        /// Loads with the default mapping and marks the references as created. _materials is
        /// rebuilt from each reference's ReferencedMaterial, so a later bind reconciles the
        /// references rather than recreating them. The result has no owner.
        /// </summary>
        internal static LeafNodeAppearance FromProxy(LeafNodeAppearanceProxy proxy,
                                                     H3DDeserializationContextBase context)
        {
            var result = new LeafNodeAppearance()
            {
                _mapping = DefaultMaterialMapping.Instance,
                _materialReferences =
                    proxy.MaterialReferences.Select(context.ToObject<MaterialReference>).ToArray(),
                _materialReferencesCreated = true
            };

            result._materials = result._materialReferences.Select(mr => mr.ReferencedMaterial).ToArray();

            foreach (var materialReference in result._materialReferences)
            {
                result.RegisterModifier(materialReference);
            }

            return result;
        }
    }
}
