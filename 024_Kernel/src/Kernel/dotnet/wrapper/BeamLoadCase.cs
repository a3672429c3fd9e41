/*
 * Read-only wrapper exposing the native beam load case's ID, read through Module1.sld on each
 * access; freeing is left to the base handle.
 */
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 874, DefaultLabel = "Beam Load Case")]
    public class BeamLoadCase : Kernel.dotnet.BeamLoadCaseHandle
    {
        public unsafe BeamLoadCase(H_BeamLoadCase* t) : base(t)
        {
        }

        [ContextProperty(TranslateID = 129, DefaultLabel = "ID")]
        public unsafe int ID
        {
            get
            {
                return Module1.sld(pointer);
            }
        }
    }
}
