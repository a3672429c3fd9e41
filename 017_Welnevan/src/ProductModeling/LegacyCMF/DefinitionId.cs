using System;

namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// The parameters of a definition whose product takes none: the definition's id, so each
    /// definition's product is cached under its own key.
    /// </summary>
    public sealed class DefinitionId : IEquatable<DefinitionId>
    {
        public DefinitionId(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public bool Equals(DefinitionId other) => other != null && string.Equals(Id, other.Id, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => Equals(obj as DefinitionId);

        public override int GetHashCode() => Id == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Id);

        public override string ToString() => Id;
    }
}
