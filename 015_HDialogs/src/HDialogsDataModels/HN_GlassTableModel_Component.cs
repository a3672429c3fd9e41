/*
 * One layer of a glass composition: its name, its thickness both as a number and as expression
 * text, its extension group, its material and its colours. Each change is announced through the
 * notify base. Every layer owns its own material, and that material's change events are passed on
 * as a change of Material, so an owner listening only to the layer still hears them. Copy builds
 * an independent layer, and the composition relies on it when it adds panes and gaps.
 */
using System.Collections.Generic;
using System.Drawing;

namespace HDialogsDataModels
{
    public class HN_GlassTableModel_Component : HN_NotifyModel, IHN_GlassTableModel_Component
    {
        private string _name = "";
        private double _thickness;
        private string _thicknessExpression = "";
        private bool _isExtended;
        private COMPONENT_EXTENSION_TYPE _selectedExtensionType = COMPONENT_EXTENSION_TYPE.INSULATION;
        private Dictionary<COMPONENT_EXTENSION_TYPE, string> _extensionTypes;
        private Color _color = Color.White;
        private Color _pickedColor = Color.White;
        private Color _externalColor = Color.White;
        private bool _useExternalColor;

        /// <summary>
        /// The parameterless form gives an empty name, thickness 0 and a blank material, so the
        /// expression starts as "0".
        /// </summary>
        public HN_GlassTableModel_Component()
            : this("", 0, new HN_MaterialModel())
        {
        }

        public HN_GlassTableModel_Component(string name, double thickness, HN_MaterialModel material)
        {
            _name = name;
            _thickness = thickness;
            // Invariant culture keeps the dot as the decimal mark whatever the user's locale: 2.5
            // becomes "2.5" and never "2,5".
            _thicknessExpression = thickness.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Each layer gets its own dictionary of the three groups and their display texts, and
            // a copy gets a fresh one from here rather than sharing the source's.
            _extensionTypes = new Dictionary<COMPONENT_EXTENSION_TYPE, string>
            {
                { COMPONENT_EXTENSION_TYPE.OUTSIDE, "Outside" },
                { COMPONENT_EXTENSION_TYPE.INSULATION, "Insulation" },
                { COMPONENT_EXTENSION_TYPE.INSIDE, "Inside" }
            };
            Material = material;
            // ColorDbId is created here and only here; it is get-only, so neither callers nor Copy
            // replace it.
            ColorDbId = new HN_DbIdModel();
            // A new material weight or thickness changes the layer, so its owner is told.
            material.PropertyChanged += (s, e) => OnPropertyChanged(nameof(Material));
        }

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value, nameof(Name)); }
        }

        public double Thickness
        {
            get { return _thickness; }
            set { Set(ref _thickness, value, nameof(Thickness)); }
        }

        public string ThicknessExpression
        {
            get { return _thicknessExpression; }
            // Null is stored as an empty string, so readers never see null.
            set { Set(ref _thicknessExpression, value ?? "", nameof(ThicknessExpression)); }
        }

        public bool IsExtended
        {
            get { return _isExtended; }
            set { Set(ref _isExtended, value, nameof(IsExtended)); }
        }

        public COMPONENT_EXTENSION_TYPE SelectedExtensionType
        {
            get { return _selectedExtensionType; }
            set { Set(ref _selectedExtensionType, value, nameof(SelectedExtensionType)); }
        }

        public Dictionary<COMPONENT_EXTENSION_TYPE, string> ExtensionTypes
        {
            get { return _extensionTypes; }
            set { Set(ref _extensionTypes, value, nameof(ExtensionTypes)); }
        }

        public IHN_MaterialModel Material { get; }

        public IHN_DbIdModel ColorDbId { get; }

        public Color Color
        {
            get { return _color; }
            set { Set(ref _color, value, nameof(Color)); }
        }

        public Color PickedColor
        {
            get { return _pickedColor; }
            set { Set(ref _pickedColor, value, nameof(PickedColor)); }
        }

        public Color ExternalColor
        {
            get { return _externalColor; }
            set { Set(ref _externalColor, value, nameof(ExternalColor)); }
        }

        public bool UseExternalColor
        {
            get { return _useExternalColor; }
            set { Set(ref _useExternalColor, value, nameof(UseExternalColor)); }
        }

        /// <summary>
        /// A new layer like this one: same name, thickness, group, material and colours.
        /// </summary>
        public HN_GlassTableModel_Component Copy()
        {
            // The material is copied, not shared, so editing the new layer's material leaves the
            // old one alone. The cast holds because Material is get-only and is set only from the
            // constructor's HN_MaterialModel parameter.
            var copy = new HN_GlassTableModel_Component(_name, _thickness, ((HN_MaterialModel)Material).Copy());
            // Fields are written directly rather than through the setters, so the copy raises no
            // change events while it is filled in. Its ColorDbId stays the new one made by the
            // constructor.
            copy._thicknessExpression = _thicknessExpression;
            copy._isExtended = _isExtended;
            copy._selectedExtensionType = _selectedExtensionType;
            copy._color = _color;
            copy._pickedColor = _pickedColor;
            copy._externalColor = _externalColor;
            copy._useExternalColor = _useExternalColor;
            return copy;
        }
    }
}
