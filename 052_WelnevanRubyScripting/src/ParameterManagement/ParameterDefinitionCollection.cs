using Welnevan.FrameworkCore;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.RubyScripting.ParameterManagement
{
    /// <summary>
    /// Raised with the value a parameter held before the change.
    /// </summary>
    public delegate void ParameterChangedDelegate(ParameterInstance parameter, ParameterIndex index, object oldValue);
}
