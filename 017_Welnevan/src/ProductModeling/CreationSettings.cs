namespace Welnevan.ProductModeling
{
    /// <summary>
    /// How products are created: caching, references and what is kept afterwards.
    /// </summary>
    public class CreationSettings
    {
        public static CreationSettings Default { get; } = new CreationSettings();

        public bool EnableProductCaching { get; set; } = true;

        /// <summary>
        /// A cached aggregate root without parameters is handed out itself, not a copy.
        /// </summary>
        public bool ReturnNonParametricAggregatesByReference { get; set; } = true;

        /// <summary>
        /// The creation context of an aggregate root stays on its product after creation.
        /// </summary>
        public bool RetainCreatorContext { get; set; }

        public bool AllowDanglingReferencesInDefinitions { get; set; }

        public CreationSettings Clone()
        {
            return (CreationSettings)MemberwiseClone();
        }
    }
}
