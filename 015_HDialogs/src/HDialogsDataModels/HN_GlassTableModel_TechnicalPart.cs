/*
 * Technical settings of a glass table entry: surface finish, colour, solar and U values, spacer
 * and armour choices, and glass flags, with each change announced through the notify base. The
 * sub-models are created with the part and are get-only, so views bind to the same instances for
 * its whole life. Changes inside those sub-models are not passed on by this class.
 */
using System.Drawing;

namespace HDialogsDataModels
{
    public class HN_GlassTableModel_TechnicalPart : HN_NotifyModel, IHN_GlassTableModel_TechnicalPart
    {
        private bool _useSurfaceFinish;
        private bool _useColorId;
        private Color _color = Color.White;
        /// <summary>
        /// Spacer type and armour class both start at -1.
        /// </summary>
        private int _spacerType = -1;
        private int _armourClass = -1;
        private bool _isLowEmmision;
        private bool _isBreathingGlass;

        /// <summary>
        /// The table choice codes are fixed here, with SPACER and ARMOUR as defaults, and have no
        /// setters.
        /// </summary>
        public HN_GlassTableModel_TechnicalPart(string spacerTableChoiceCode = "SPACER", string armourTableChoiceCode = "ARMOUR")
        {
            SpacerTableChoiceCode = spacerTableChoiceCode;
            ArmourTableChoiceCode = armourTableChoiceCode;
        }

        /// <summary>
        /// The Use flags sit beside the values they govern; turning one off leaves the stored
        /// SurfaceFinish or ColorId as they are.
        /// </summary>
        public bool UseSurfaceFinish
        {
            get { return _useSurfaceFinish; }
            set { Set(ref _useSurfaceFinish, value, nameof(UseSurfaceFinish)); }
        }

        public IHN_DbIdExpressionModel SurfaceFinish { get; } = new HN_DbIdExpressionModel();

        public bool UseColorId
        {
            get { return _useColorId; }
            set { Set(ref _useColorId, value, nameof(UseColorId)); }
        }

        public IHN_DbIdModel ColorId { get; } = new HN_DbIdModel();

        public Color Color
        {
            get { return _color; }
            set { Set(ref _color, value, nameof(Color)); }
        }

        public IHN_SolarFactorUwModel SolarFactorUw { get; } = new HN_SolarFactorUwModel();

        public int SpacerType
        {
            get { return _spacerType; }
            set { Set(ref _spacerType, value, nameof(SpacerType)); }
        }

        public string SpacerTableChoiceCode { get; }

        public int ArmourClass
        {
            get { return _armourClass; }
            set { Set(ref _armourClass, value, nameof(ArmourClass)); }
        }

        public string ArmourTableChoiceCode { get; }

        public bool IsLowEmmision
        {
            get { return _isLowEmmision; }
            set { Set(ref _isLowEmmision, value, nameof(IsLowEmmision)); }
        }

        public bool IsBreathingGlass
        {
            get { return _isBreathingGlass; }
            set { Set(ref _isBreathingGlass, value, nameof(IsBreathingGlass)); }
        }
    }
}
