/*
 * Provides mappings that fit a list of bound materials to a required slot count, and
 * MaterialReference, the modifier that holds one computed material per slot. A MaterialReference
 * takes its source material as a parent and produces CalculatedMaterial when calculated. It can
 * also push a clone of that value into another MaterialReference. MaterialUtil uses a throwaway
 * reference to resolve a single material outside any node.
 */
using System;
using System.Linq;
using Welnevan.H3D;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance
{
    public static class MaterialUtil
    {
        /// <summary>
        /// Calculates without a shared cache and returns a clone, so the caller can change the
        /// result freely.
        /// </summary>
        public static VisualMaterial CalculateAndClone(this IVisualMaterial material)
        {
            var mReference = new MaterialReference();
            mReference.AddParent(material);
            mReference.Calculate();
            return mReference.CalculatedMaterial.Clone();
        }
    }

    public class DefaultMaterialMapping : IMaterialMapping
    {
        public static readonly DefaultMaterialMapping Instance = new DefaultMaterialMapping();

        /// <summary>
        /// When the counts match, returns the given array itself, not a copy; otherwise throws.
        /// </summary>
        public IVisualMaterial[] MapMaterials(IVisualMaterial[] givenMaterials, int desiredMaterialCount)
        {
            if (givenMaterials.Length != desiredMaterialCount)
            {
                throw new MaterialParameterCountMismatchException(null);
            }

            return givenMaterials;
        }
    }

    public class RepeatLastMaterialMapping : IMaterialMapping
    {
        public static readonly RepeatLastMaterialMapping Instance = new RepeatLastMaterialMapping();

        /// <summary>
        /// Copies as many materials as fit and pads the rest with the last one given. For example,
        /// [a, b] mapped to 4 gives [a, b, b, b], and mapped to 1 gives [a]. An empty input with a
        /// positive count throws from Last().
        /// </summary>
        public IVisualMaterial[] MapMaterials(IVisualMaterial[] givenMaterials, int desiredMaterialCount)
        {
            var mapped = new IVisualMaterial[desiredMaterialCount];
            Array.Copy(givenMaterials, 0, mapped, 0, System.Math.Min(givenMaterials.Length, desiredMaterialCount));

            if (desiredMaterialCount > givenMaterials.Length)
            {
                var final = givenMaterials.Last();
                for (int i = givenMaterials.Length; i < mapped.Length; i++)
                {
                    mapped[i] = final;
                }
            }

            return mapped;
        }
    }

    public class ExtendedMaterialMapping : IMaterialMapping
    {
        private readonly IMaterialMapping _baseMapping;
        private readonly int _additionalMaterialCount;

        public ExtendedMaterialMapping(IMaterialMapping baseMapping, int additionalMaterialCount)
        {
            _baseMapping = baseMapping;
            _additionalMaterialCount = additionalMaterialCount;
        }

        /// <summary>
        /// Splits off the trailing extra materials, maps only the rest to the desired count minus
        /// the extras, then appends the extras unchanged. For example, with RepeatLast as the base,
        /// one extra, input [a, b, x] and 4 wanted: [a, b] maps to [a, b, b], so the result is [a,
        /// b, b, x].
        /// </summary>
        public IVisualMaterial[] MapMaterials(IVisualMaterial[] givenMaterials, int desiredMaterialCount)
        {
            var toMap = new IVisualMaterial[givenMaterials.Length - _additionalMaterialCount];
            Array.Copy(givenMaterials, toMap, toMap.Length);

            var mapped = _baseMapping.MapMaterials(toMap, desiredMaterialCount - _additionalMaterialCount);

            var finalResult = new IVisualMaterial[mapped.Length + _additionalMaterialCount];
            Array.Copy(mapped, finalResult, mapped.Length);
            Array.Copy(givenMaterials, givenMaterials.Length - _additionalMaterialCount, finalResult, mapped.Length, _additionalMaterialCount);

            return finalResult;
        }
    }

    /// <summary>
    /// Also an IVisualMaterial, so one reference can act as another's parent material.
    /// </summary>
    public class MaterialReference : AppearanceModifier, IVisualMaterial
    {
        private VisualMaterial _calculatedMaterial;

        public VisualMaterial CalculatedMaterial
        {
            get { return _calculatedMaterial; }
            // This setter notifies listeners, while UpdateMaterialValue writes the field without
            // notifying.
            internal set
            {
                _calculatedMaterial = value;
                NotifyChanged();
            }
        }

        public IVisualMaterial ReferencedMaterial
        {
            get
            {
                // Returns the first parent that is a material, or null if there is none. The
                // setter only adds a parent.
                return Parents.FirstOrDefault(p => p is IVisualMaterial) as IVisualMaterial;
            }
            set
            {
                AddParent(value);
            }
        }

        public MaterialReference()
            : base(AppearanceUpdateFlags.None)
        {

        }

        /// <summary>
        /// Throws for any child that is not a MaterialReference. Otherwise the child receives a
        /// clone of this value.
        /// </summary>
        protected override void ApplyToChild(IAppearanceModifier childModifier)
        {
            var materialReference = childModifier as MaterialReference;
            if (materialReference == null)
            {
                throw new InvalidOperationException("MaterialReference can be applyed only to MaterialReference!");
            }

            materialReference.UpdateMaterialValue(CalculatedMaterial);
        }

        internal void UpdateMaterialValue(VisualMaterial value)
        {
            // Clones the value, so the child never shares the source's VisualMaterial instance.
            _calculatedMaterial = value.Clone();
        }

        /// <summary>
        /// Copies only the computed value.
        /// </summary>
        protected override AppearanceModifier DuplicateLocalData(DuplicationContext context)
        {
            return new MaterialReference()
            {
                CalculatedMaterial = context.Duplicate(CalculatedMaterial)
            };
        }

        /// <summary>
        /// Conflicts with any other material-valued modifier, including another MaterialReference.
        /// </summary>
        public override bool ConfictsWith(IAppearanceModifier other)
        {
            return other is IVisualMaterial;
        }

        public void Calculate()
        {
            Calculate(new VoidAppearanceUpdateCache());
        }

        /// <summary>
        /// Serializes only the referenced material; the computed value is not stored.
        /// </summary>
        public virtual IH3DProxy ToProxy(H3DSerializationContextBase context)
        {
            return new MaterialReferenceProxy()
            {
                ReferencedMaterial = context.ToProxy<IMaterialProxy>(ReferencedMaterial)
            };
        }

        public override string ToString()
        {
            return _calculatedMaterial?.ToString() ?? base.ToString();
        }
    }
}
