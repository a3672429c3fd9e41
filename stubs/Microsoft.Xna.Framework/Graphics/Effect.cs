// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): shader effects. The compiled shader is kept, not run:
// parameters, techniques and passes are made when first named and keep the values set on them; Apply draws nothing.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public class Effect : GraphicsResource
    {
        private readonly byte[] _bytecode;

        public Effect(GraphicsDevice device, byte[] bytecode) : base(device)
        {
            _bytecode = bytecode;
            // Techniques[0] always succeeds here, because indexing creates a technique named "0"
            // when none exists.
            CurrentTechnique = Techniques[0];
        }

        public EffectParameterCollection Parameters { get; } = new EffectParameterCollection();
        public EffectTechniqueCollection Techniques { get; } = new EffectTechniqueCollection();
        public EffectTechnique CurrentTechnique { get; set; }
    }

    public class EffectParameter
    {
        private object _value;

        public void SetValue(bool value) => _value = value;
        public void SetValue(int value) => _value = value;
        public void SetValue(float value) => _value = value;
        public void SetValue(float[] value) => _value = value;
        public void SetValue(Vector2 value) => _value = value;
        public void SetValue(Vector3 value) => _value = value;
        public void SetValue(Vector4 value) => _value = value;
        public void SetValue(Matrix value) => _value = value;
        public void SetValue(Texture value) => _value = value;
    }

    public class EffectParameterCollection
    {
        private readonly Dictionary<string, EffectParameter> _parameters = new Dictionary<string, EffectParameter>();

        public EffectParameter this[string name]
        {
            get
            {
                // An unknown name adds a parameter here, whereas XNA returns null for a name the
                // effect does not define.
                if (!_parameters.TryGetValue(name, out var p)) _parameters[name] = p = new EffectParameter();
                return p;
            }
        }
    }

    public class EffectTechnique
    {
        internal EffectTechnique(string name) { Name = name; }

        public string Name { get; }
        public EffectPassCollection Passes { get; } = new EffectPassCollection();
    }

    /// <summary>Techniques by name, or by index in the order they were first named.</summary>
    public class EffectTechniqueCollection
    {
        private readonly List<EffectTechnique> _techniques = new List<EffectTechnique>();

        public EffectTechnique this[string name]
        {
            get
            {
                var t = _techniques.Find(x => x.Name == name);
                // An unknown name adds a technique here, whereas XNA returns null.
                if (t == null) _techniques.Add(t = new EffectTechnique(name));
                return t;
            }
        }

        /// <summary>
        /// An index past the end is filled in with techniques named by their index, whereas XNA
        /// throws.
        /// </summary>
        public EffectTechnique this[int index]
        {
            get
            {
                while (_techniques.Count <= index) _techniques.Add(new EffectTechnique(_techniques.Count.ToString()));
                return _techniques[index];
            }
        }
    }

    public class EffectPass
    {
        internal EffectPass(string name) { Name = name; }

        internal string Name { get; }

        public void Apply() { }
    }

    /// <summary>Passes by name, or by index in the order they were first named.</summary>
    public class EffectPassCollection
    {
        private readonly List<EffectPass> _passes = new List<EffectPass>();

        public EffectPass this[string name]
        {
            get
            {
                var p = _passes.Find(x => x.Name == name);
                if (p == null) _passes.Add(p = new EffectPass(name));
                return p;
            }
        }

        public EffectPass this[int index]
        {
            get
            {
                while (_passes.Count <= index) _passes.Add(new EffectPass(_passes.Count.ToString()));
                return _passes[index];
            }
        }
    }
}
