/*
 * Holds an immutable currency: an id, a symbol and a count of decimals. ToString returns the
 * symbol, so a list control shows it.
 */
namespace HDialogsDataModels
{
    public class HN_Currency : IHN_Currency
    {
        public HN_Currency(int currencyId, string internationalSymbol, int digitsAfterDot)
        {
            CurrencyId = currencyId;
            InternationalSymbol = internationalSymbol;
            DigitsAfterDot = digitsAfterDot;
        }

        public int CurrencyId { get; }
        public string InternationalSymbol { get; }
        public int DigitsAfterDot { get; }

        public override string ToString()
        {
            return InternationalSymbol;
        }
    }
}
