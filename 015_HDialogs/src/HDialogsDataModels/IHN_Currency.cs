/*
 * A currency: its id, international symbol and decimal digits.
 */
namespace HDialogsDataModels
{
    public interface IHN_Currency
    {
        int CurrencyId { get; }
        string InternationalSymbol { get; }
        int DigitsAfterDot { get; }
    }
}
