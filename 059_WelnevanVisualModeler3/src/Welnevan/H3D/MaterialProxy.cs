using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.H3D
{
    [Serializable]
    class TextureDataProxy : IH3DProxy
    {
        public string TextureAttachmentId;

        public Vect2F TextureScale;

        public float TextureRotation;

        public Vect2F TextureTranslation;

        public bool MixColor;

        public int TextureAddressingMode;

        public IH3DSerializable ToObject(H3DDeserializationContextBase context)
        {
            // The cast throws `InvalidCastException` if another context type is passed, because
            // only `H3DDeserializationContext` can resolve texture attachments.
            H3DDeserializationContext myContext = (H3DDeserializationContext) context;
            return new VisualModeler3.Appearance.TextureData()
            {
                TextureUrl = myContext.GetTextureUrl(TextureAttachmentId),
                TextureScale = TextureScale,
                TextureRotation = TextureRotation,
                TextureTranslation = TextureTranslation,
                MixColor = MixColor,
                TextureAddressingMode = (TextureAddressingMode)TextureAddressingMode
            };
        }
    }

    interface IMaterialProxy : IH3DProxy
    {
    }

    [Serializable]
    class MaterialProxy : IMaterialProxy
    {
        public string Name;

        public float SpecularPower;

        public Vect3F DiffuseColor;

        public Vect3F SpecularColor;

        public Vect3F EmissiveColor;

        public float Alpha;

        public TextureDataProxy TextureData;

        public IH3DSerializable ToObject(H3DDeserializationContextBase context)
        {
            return new VisualMaterial()
            {
                Name = Name,
                Alpha = Alpha,
                DiffuseColor = DiffuseColor,
                EmissiveColor = EmissiveColor,
                SpecularColor = SpecularColor,
                SpecularPower = SpecularPower,
                TextureData = context.ToObject<VisualModeler3.Appearance.TextureData>(TextureData)
            };
        }
    }

    [Serializable]
    class MaterialReferenceProxy : IMaterialProxy
    {
        public IMaterialProxy ReferencedMaterial;

        public virtual IH3DSerializable ToObject(H3DDeserializationContextBase context)
        {
            return new MaterialReference()
            {
                ReferencedMaterial = context.ToObject<IVisualMaterial>(ReferencedMaterial)
            };
        }
    }

    [Serializable]
    class MaterialParameterProxy : MaterialReferenceProxy
    {
        public string Name;

        /// <summary>
        /// Overrides the base conversion so the result is a `MaterialParameter` carrying `Name`,
        /// not a plain `MaterialReference`.
        /// </summary>
        public override IH3DSerializable ToObject(H3DDeserializationContextBase context)
        {
            return new MaterialParameter(Name)
            {
                ReferencedMaterial = context.ToObject<IVisualMaterial>(ReferencedMaterial)
            };
        }
    }
}
