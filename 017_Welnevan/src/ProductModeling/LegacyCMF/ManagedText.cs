namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// Represents the module that suits 'TextDocumentDefintion'. Allows to manage textual documents.
    /// </summary>
    [Managed]
    [IdDefinedByDocumentName]
    public class ManagedText : IDuplicatable
    {
        [Id]
        public virtual string Id { get; set; }

        /// <summary>
        /// Managed content of the object
        /// </summary>
        public virtual string Text { get; set; }

        object IDuplicatable.Duplicate(DuplicationContext ctx)
        {
            // The clone is created through the library, so it is proxied like any managed object.
            // The Id is copied unchanged, so the duplicate has the same id as the source.
            ManagedText cloned = ctx.Library.CreateUninitialized<ManagedText>();
            cloned.Id = Id;
            cloned.Text = Text;
            return cloned;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
