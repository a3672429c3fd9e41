/*
 * Read-only view of a slider's integer range, current value and change callback.
 */
using System;

namespace Welnevan.ProductConfigurator.Assembling.Controls
{
    public interface ISliderEx
    {
        int Minimum { get;}
        int Maximum { get;}
        int Value { get;}
        Action<int> OnValueChanged { get;}
    }
}
