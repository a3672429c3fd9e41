namespace Welnevan.ProductModeling
{
    /// <summary>
    /// The parameters of a product that has none of its own: one shared instance.
    /// </summary>
    public sealed class IdentityParameters
    {
        public static readonly IdentityParameters Instance = new IdentityParameters();

        private IdentityParameters()
        {
        }
    }
}
