/*
 * Declares a callback type for printed messages and the choice between metric and imperial units.
 */
namespace Welnevan.RubyScripting
{
    public delegate void PrintMessageDelegate(string message);
    public enum MeasurementSystem { Metric, Imperial };
}
