/*
 * Wraps a native dimensioning configuration. The constructor passes the pointer to the base and
 * keeps it in _configuration for FontName. The getter copies the native font-name string into a
 * managed one, and the setter assigns new characters into that same native string in place.
 */
namespace Kernel.dotnet
{
    public unsafe partial class HN_DimensionConfiguration
    {
        public HN_DimensionConfiguration(H_DimensioningConfig* t)
            : base(t)
        {
            _configuration = t;
        }

        /// <summary>
        /// The name of the font the dimension texts are written in.
        /// </summary>
        public string FontName
        {
            get
            {
                return new string(Module1.StdString_CStr(Module1.DimensioningConfig_FontName(_configuration)));
            }
            set
            {
                // The fixed block pins the value's characters only while the native assignment
                // copies them.
                fixed (char* text = value)
                {
                    Module1.StdString_Assign(Module1.DimensioningConfig_FontName(_configuration), text);
                }
            }
        }
    }
}
