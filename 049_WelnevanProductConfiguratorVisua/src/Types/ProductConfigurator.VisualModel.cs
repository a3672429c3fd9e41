namespace Welnevan.ProductConfigurator.VisualModel.Types
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welnevan.VisualModeler3.Appearance;
    using Welnevan.VisualModeler3.Appearance.Content;
    using MathF;
    using MathF.LinearAlgebra;
    using RubyScripting.Typing;
    using ProductModeling;
    using ProductModeling.Utils;
    using RubyScripting;
    using RubyScripting.Utils;
    using ColorType = CommonTypes.ColorType;
#if !PCE_SERVER
#endif

    public class TextureRandoms : IDuplicatable, IEquatable<TextureRandoms>
    {
        public RandomValue Rotation { get; set; }
        public RandomValue ScaleX { get; set; }
        public RandomValue ScaleY { get; set; }
        public RandomValue TranslationX { get; set; }
        public RandomValue TranslationY { get; set; }

        public void Apply(TextureData textureData, ValueRandomizer randomizer)
        {
            if (textureData != null)
            {
                TrySetRandom(randomizer, Rotation, v => textureData.TextureRotation = v);
                TrySetRandom(randomizer, ScaleX, v => textureData.TextureScale = new Vect2F(v, textureData.TextureScale.y));
                TrySetRandom(randomizer, ScaleY, v => textureData.TextureScale = new Vect2F(textureData.TextureScale.x, v));
                TrySetRandom(randomizer, TranslationX, v => textureData.TextureTranslation = new Vect2F(v, textureData.TextureTranslation.y));
                TrySetRandom(randomizer, TranslationY, v => textureData.TextureTranslation = new Vect2F(textureData.TextureTranslation.x, v));
            }
        }

        private static void TrySetRandom(ValueRandomizer randomizer, RandomValue val, Action<float> setter)
        {
            if (val != null)
            {
                setter(val.GetSingleValue(randomizer));
            }
        }

        public object Duplicate(DuplicationContext context)
        {
            return new TextureRandoms
                       {
                           Rotation = DuplicationContext.DuplicateSingle(Rotation),
                           ScaleX = DuplicationContext.DuplicateSingle(ScaleX),
                           ScaleY = DuplicationContext.DuplicateSingle(ScaleY),
                           TranslationX = DuplicationContext.DuplicateSingle(TranslationX),
                           TranslationY = DuplicationContext.DuplicateSingle(TranslationY)
                       };
        }

        public override bool Equals(object obj)
        {
            var other = obj as TextureRandoms;
            return other != null && Equals(other);
        }

        #region IEquatable<TextureRandoms> Members

        public bool Equals(TextureRandoms other)
        {
            return other != null &&
                   Rotation == other.Rotation && 
                   ScaleX == other.ScaleX && 
                   ScaleY == other.ScaleY && 
                   TranslationX == other.TranslationX &&
                   TranslationY == other.TranslationY;
        }

        #endregion
    }

    public class ScriptMaterial : IScriptObject
    {
        public ScriptMaterial(string name)
            : this(GetResourceMaterial(name))
        { }

        private static VisualMaterial GetResourceMaterial(string name)
        {
            var material = ProductTreeUpdateContext.CurrentObjectContext.GetObject<VisualMaterial>(name);
            if (material == null)
            {
                throw new MaterialNotFoundException(name);
            }
            return material;
        }

        public ScriptMaterial(VisualMaterial material)
        {
            _originalMaterial = material;
            _material = _originalMaterial.Clone();
            _textureData = _material.TextureData ?? new TextureData();
            _textureRandoms = new TextureRandoms();
        }

        public override string ToString() { return _material.ToString(); }

        private VisualMaterial _material;

        private TextureData _textureData;
        
        private readonly VisualMaterial _originalMaterial;

        public object rgb
        {
            get { return ColorType.RGBToRubyArray(_material.DiffuseColor); }
            set
            {
                _material.DiffuseColor = GetRGBVect(value);
                _material.Name = null;
            }
        }

        public object specular_rgb
        {
            get { return ColorType.RGBToRubyArray(_material.SpecularColor); }
            set
            {
                _material.SpecularColor = GetRGBVect(value);
                _material.Name = null;
            }
        }

        public float specular_power
        {
            get { return _material.SpecularPower; }
            set
            {
                _material.SpecularPower = value;
                _material.Name = null;
            }
        }

        public float opacity
        {
            get { return _material.Alpha; }
            set
            {
                _material.Alpha = value;
                _material.Name = null;
            }
        }

        private static Vect3F GetRGBVect(object value)
        {
            return (Vect3F) ColorType.Instance.ConvertToFrameworkObject(value, null);
        }

        public bool texture_enabled
        {
            get { return _material.TextureData != null; }
            set
            {
                _material.TextureData = value ? _textureData : null;
                _material.Name = null;
            }
        }

        private readonly TextureRandoms _textureRandoms;

        public object tex_scale_x
        {
            get { return _textureData.TextureScale.x; }
            set
            {
                var valueRand = value as RandomValue;
                if (valueRand != null)
                {
                    _textureRandoms.ScaleX = valueRand;

                }
                else
                {
                    _textureData.TextureScale = new Vect2F(value.ToSingle(), _textureData.TextureScale.y);
                }
                _material.Name = null;
            }
        }

        public object tex_scale_y
        {
            get { return _textureData.TextureScale.y; }
            set
            {
                var valueRand = value as RandomValue;
                if (valueRand != null)
                {
                    _textureRandoms.ScaleY = valueRand;
                }
                else
                {
                    _textureData.TextureScale = new Vect2F(_textureData.TextureScale.x, value.ToSingle());
                }
                _material.Name = null;
            }
        }

        public object tex_rot
        {
            get { return _textureData.TextureRotation * 180f / (float) Math.PI; }
            set
            {
                var valueRand = value as RandomValue;
                if (valueRand != null)
                {
                    _textureRandoms.Rotation = valueRand.ToRadian();
                }
                else
                {
                    _textureData.TextureRotation = MathX.Deg2Rad(value.ToSingle());
                }
                _material.Name = null;
            }
        }

        public object tex_offset_x
        {
            get { return _textureData.TextureTranslation.x; }
            set
            {
                var valueRand = value as RandomValue;
                if (valueRand != null)
                {
                    _textureRandoms.TranslationX = valueRand;
                }
                else
                {
                    _textureData.TextureTranslation = new Vect2F(value.ToSingle(), _textureData.TextureTranslation.y);
                }
                _material.Name = null;
            }
        }

        public object tex_offset_y
        {
            get { return _textureData.TextureTranslation.y; }
            set
            {
                var valueRand = value as RandomValue;
                if (valueRand != null)
                {
                    _textureRandoms.TranslationY = valueRand;
                }
                else
                {
                    _textureData.TextureTranslation = new Vect2F(_textureData.TextureTranslation.x, value.ToSingle());
                }
                _material.Name = null;
            }
        }

        public void reset()
        {
            _material = _originalMaterial.Clone();
            _textureData = _material.TextureData ?? new TextureData();
        }

        internal void ApplyTextureRandoms(VisualMaterial material, ValueRandomizer randomizer)
        {
            _textureRandoms.Apply(material.TextureData, randomizer);
        }

        public ScriptMaterial clone()
        {
            return new ScriptMaterial(_material.Clone());
        }

        public static bool operator ==(ScriptMaterial m, object obj) { return m.Equals(obj); }
        public static bool operator !=(ScriptMaterial m, object obj) { return !m.Equals(obj); }
        public static bool operator ==(object obj, ScriptMaterial m) { return m.Equals(obj); }
        public static bool operator !=(object obj, ScriptMaterial m) { return !m.Equals(obj); }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var str = obj.TryGetString();
            if (str != null && _material.Name != null)
            {
                return _material.Name == str;
            }
            var otherMaterial = MaterialType.Instance.ConvertToFrameworkObject(obj, ExecutionContext.Current.ScriptInterpreter) as VisualMaterial;
            return _material.Equals(otherMaterial);
        }

        #region IScriptObject Members

        public object __ExtractFrameworkObject(ScriptInterpreter scriptInterpreter)
        {
            return _material;
        }

        #endregion
    }

    public class MaterialType : UserTypeDescriptor
    {
        public static readonly MaterialType Instance = new MaterialType();

        private MaterialType()
            : base("material", "Material", true, typeof(VisualMaterial), typeof(ScriptMaterial))

        { }
        
        protected override object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter)
        {
            var material = scriptInterpreter.Library.GetObject<VisualMaterial>(str);
            if (material == null)
            {
                throw new MaterialNotFoundException(str);
            }
            return material;
        }

        protected override object ConvertToFrameworkObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            var material = sourceObject as VisualMaterial;
            if (material == null)
            {
                throw new ToFrameworkObjectConversionFailedException(sourceObject, this);
            }
            return material.Clone();
        }

        protected override object ConvertToScriptObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            var material = sourceObject as VisualMaterial;
            if (material == null)
            {
                throw new ToScriptObjectConversionFailedException(sourceObject, this);
            }
            return new ScriptMaterial(material.Clone());
        }

        public override string[] GetValueHints(ScriptInterpreter scriptInterpreter)
        {
            return scriptInterpreter.Library.GetAllManaged<MaterialDefinition>().Select(e => e.Name).ToArray();
        }

        public static IVisualMaterial[] ConvertAllToMaterial(IEnumerable<object> stuff, ScriptInterpreter scriptInterpreter, ValueRandomizer randomizer)
        {
            var result = stuff.Select(obj =>
                              {
                                  var material = ((VisualMaterial)Instance.ConvertToFrameworkObject(obj, scriptInterpreter)).Clone();
                                  var scriptMaterial = obj as ScriptMaterial;
                                  if ((object)scriptMaterial != null)
                                  {
                                      scriptMaterial.ApplyTextureRandoms(material, randomizer);
                                  }
                                  return material;
                              }).ToArray();

            return result;
        }

        public override bool FrameworkObjectsAreEqual(object val1, object val2)
        {
            if (!string.IsNullOrEmpty(((VisualMaterial) val1).Name) && !string.IsNullOrEmpty(((VisualMaterial) val2).Name))
            {
                return ((VisualMaterial) val1).Name == ((VisualMaterial) val2).Name;
            }
            return base.FrameworkObjectsAreEqual(val1, val2);
        }
    }
}

namespace Welnevan.ProductConfigurator.VisualModel.Configuration
{
    using System;
    using System.Xml.Linq;
    using ProductConfigurator.Configuration;
    using MathF.LinearAlgebra;

    public class CameraSettings: ConfigurationNode
    {
        #region Variables
        public bool IsValid { get 
        {
            return !float.IsNaN(Azimuth) && !float.IsNaN(Inclination) && !float.IsNaN(Distance) && IsLookatPointValid;
        } }

        private float _azimuth = float.NaN;
        private float _inclination = float.NaN;
        private float _distance = float.NaN;
        private Vect3F _lookAtPoint = Vect3F.NaN;
        
        private CameraSettings Base
        {
            get { return base.Base as CameraSettings; }
        }
        
        public float Azimuth
        {
            get { return GetFloat(sett => sett._azimuth, this); }
            set { _azimuth = value; }
        }

        public float Inclination
        {
            get { return GetFloat(sett => sett._inclination, this); }
            set { _inclination = value; }
        }

        public float Distance
        {
            get { return GetFloat(sett => sett._distance, this); }
            set { _distance = value; }
        }

        public Vect3F LookAtPoint
        {
            get { return GetVect3(sett => sett._lookAtPoint, this); }
            set { _lookAtPoint = value; }
        }
        #endregion

        #region Loading & Saving

        public CameraSettings(ProductLibrary library, XContainer parentXml, ConfigurationNode basedOn)
            : base(library, parentXml, basedOn)
        { }


        protected override void Load(XContainer elementXml)
        {
            _azimuth = LoadFloat(elementXml, "Azimuth", "value");
            _inclination = LoadFloat(elementXml, "Inclination", "value");
            _distance = LoadFloat(elementXml, "Distance", "value");
            _lookAtPoint = LoadVect3F(elementXml, "LookAtPoint");
        }


        protected override void CreateDefault()
        {
            _azimuth = float.NaN;
            _inclination = float.NaN;
            _distance = float.NaN;
            _lookAtPoint = Vect3F.NaN;
        }


        protected override void SaveTo(XElement elementXml)
        {
            SaveFloatIntoElement(_azimuth, elementXml, "Azimuth", "value");
            SaveFloatIntoElement(_inclination, elementXml, "Inclination", "value");
            SaveFloatIntoElement(_distance, elementXml, "Distance", "value");
            if (IsLookatPointValid)
            {
                XElement lookAtPointElem = new XElement("LookAtPoint");
                SaveFloatInto(_lookAtPoint.x, lookAtPointElem, "x");
                SaveFloatInto(_lookAtPoint.y, lookAtPointElem, "y");
                SaveFloatInto(_lookAtPoint.z, lookAtPointElem, "z");
                elementXml.Add(lookAtPointElem);
            }
        }

        internal void Save(XContainer parentXml)
        {
            XElement elem = new XElement(XmlNodeName);
            SaveTo(elem);
            parentXml.Add(elem);
        }
        #endregion

        private bool IsLookatPointValid
        {
            get { return IsValidVect3F(_lookAtPoint) || Base != null && IsValidVect3F(Base._lookAtPoint); }
        }
    }

    /// <summary>
    /// Class that handles settings regarding the visualization in a VisualModel.
    /// </summary>
    public class VisualModelSettings : VisualModelSettingsBase
    {
        #region Variables

        private bool? _castShadow;

        private float _defaultSmoothAngleInDeg = float.NaN;

        /// <summary>
        /// Settings describing where the Camera looks at.
        /// </summary>
        private CameraSettings _cameraSettings;

        /// <summary>
        /// Settings describing the sun.
        /// </summary>
        private SunSettings _sunSettings;

        private VisualModelSettings Base
        {
            get { return base.Base as VisualModelSettings; }
        }

        /// <summary>
        /// Gets or sets the whether the visual model should cast shadow.
        /// </summary>
        public bool CastShadow
        {
            get { return GetBool<VisualModelSettings>(setting => setting._castShadow); }
            set { _castShadow = value; }
        }
        
        /// <summary>
        /// Gets or sets the default smooth angle.
        /// </summary>
        /// <value>
        /// Defines the default smooth angle. The default value is 20 degrees.
        /// </value>
        public override float DefaultSmoothAngleInDeg
        {
            get
            {
                var val = GetFloat(s => s._defaultSmoothAngleInDeg, this);
                return float.IsNaN(val) ? 20f : val;
            }
            set
            {
                _defaultSmoothAngleInDeg = value;
            }
        }

        /// <summary>
        /// Gets the description of the camera.
        /// </summary>
        /// <value>
        /// The description of the camera.
        /// </value>
        public CameraSettings CameraSettings
        {
            get { return _cameraSettings; }
        }

        /// <summary>
        /// Gets the description of the sun.
        /// </summary>
        /// <value>
        /// The description of the sun.
        /// </value>
        public SunSettings SunSettings
        {
            get { return _sunSettings; }
        }
        #endregion

        public VisualModelSettings(ProductLibrary library, XContainer parentXml, VisualModelSettings basedOn)
            : base(library, parentXml, basedOn)
        {
            _cameraSettings = new CameraSettings(library,
                parentXml != null ? parentXml.Element(XmlNodeName) : parentXml,
                basedOn != null ? basedOn.CameraSettings : null);

            _sunSettings = new SunSettings(library,
                parentXml != null ? parentXml.Element(XmlNodeName) : parentXml,
                basedOn != null ? basedOn.SunSettings : null);
        }

        protected override FunctionalityFlags FunctionalityType { get { return FunctionalityFlags.Visualization; } }

        #region Loading & Saving

        protected override void Load(XContainer elementXml)
        {
            var node = (XElement) elementXml;

            var attrib = node.Attribute("ShowFloor");

            attrib = node.Attribute("CastShadow");
            if (attrib != null)
            {
                _castShadow = bool.Parse(attrib.Value);
            }
            
            attrib = node.Attribute("DefaultSmoothAngle");
            if (attrib != null)
            {
                _defaultSmoothAngleInDeg = float.Parse(attrib.Value);
            }
        }

        protected override void CreateDefault()
        { }

        protected override void SaveTo(XElement elementXml)
        {
            if (_castShadow != null) { elementXml.Add(new XAttribute("CastShadow", _castShadow.Value)); }
            if (!float.IsNaN(_defaultSmoothAngleInDeg)) { elementXml.Add(new XAttribute("DefaultSmoothAngle", _defaultSmoothAngleInDeg)); }

            _cameraSettings.Save(elementXml);
            _sunSettings.Save(elementXml);
        }
        #endregion
    }
}
