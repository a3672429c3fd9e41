/*
 * Represents a path of definition sub-entries, starting from a product component definition, that
 * leads to a reference to another aggregate root. Every entry except the last is used to step into
 * a nested complex definition. The last entry holds the referred EntityId. TryParse resolves a
 * semicolon-joined list of friendly names into such a chain. The constructor caches that same
 * joined text, which then serves as the concise string, the equality key and the hash code. SetTo
 * and SetToNull change only the last entry.
 */
#region Using directives

using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Welnevan.ProductModeling.Data;


#endregion

namespace Welnevan.ProductModeling.DefinitionDOM.SafeOperations
{
    public class DefinitionSubEntryChain :
        IReferenceBetweenAggregateRoots,
        IEquatable<IReferenceBetweenAggregateRoots>,
        IEquatable<DefinitionSubEntryChain>,
        IEnumerable<DefinitionSubEntry>
    {
        public string NameOfReferredARBaseType
        {
            get
            {
                // The referred type name comes from the last entry's declared value class, not
                // from the stored id.
                return _chain.Last().DeclaredValueClassMeta.InstanceClrType.Name;
            }
        }


        public EntityId ReferredId
        {
            get
            {
                return _chain.Last().GetSourceAs<EntityId>();
            }
        }


        private readonly DefinitionSubEntry[] _chain;
        private readonly string _textualRepresentation;


        internal DefinitionSubEntryChain(IEnumerable<DefinitionSubEntry> chain)
        {
            // An array argument is kept as given rather than copied, so the chain shares it with
            // the caller.
            this._chain = chain is DefinitionSubEntry[] ? chain as DefinitionSubEntry[] : chain.ToArray();

            // For entries named A and B this gives "A;B". Equality and hashing depend only on this
            // text.
            this._textualRepresentation = string.Join(";", this._chain.Select(s => s.FriendlyName));
        }

        public IEnumerator<DefinitionSubEntry> GetEnumerator()
        {
            return ((IEnumerable<DefinitionSubEntry>)_chain).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        
        public void SetTo(EntityId newId)
        {
            this._chain.Last().Set(newId, null);
        }


        public void SetToNull()
        {
            var lastInChain = this._chain.Last();

            // A list item is removed from its owning list rather than being set to the null id.
            var lastInChainAsListItem = lastInChain as ListDefinitionItem;

            if (lastInChainAsListItem != null)
            {
                lastInChainAsListItem.OwnerList.Remove(lastInChainAsListItem);
            }
            else
            {
                lastInChain.Set(EntityId.NullId, null);
            }
        }


        public string ToConciseString() { return this._textualRepresentation; }
        public string ToUserFriendlyString()
        {
            StringBuilder displayResult = new StringBuilder();

            const char indentChar = ' ';

            // Starting at -1 makes the pre-increment give the first entry 0 spaces, the second 2
            // and the third 4.
            int count = -1;
            foreach (var item in _chain)
            {
                displayResult.Append(new string(indentChar, (++count) * 2));
                displayResult.AppendLine("╘ " + item.FriendlyName);
            }
            return displayResult.ToString();
        }

        public bool Equals(IReferenceBetweenAggregateRoots other)
        {
            var asDscChain = other as DefinitionSubEntryChain;

            return asDscChain != null && Equals(asDscChain);
        }

        public bool Equals(DefinitionSubEntryChain other)
        {
            return other != null && object.Equals(this._textualRepresentation, other._textualRepresentation);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required, so an instance of a derived type never equals a
            // base instance here.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return Equals((DefinitionSubEntryChain)obj);
        }

        public override int GetHashCode()
        {
            return this._textualRepresentation.GetHashCode();
        }



        internal static bool TryParse(ProductComponentDefinition start, string str, out DefinitionSubEntryChain chain)
        {
            // The out value stays null on every failing path.
            chain = null;
            ComplexComponentDefinition currentlyAt = start;
            // Empty segments are dropped, so "A;;B" resolves A then B, and an empty string yields
            // no names and returns false.
            string[] propertyNameChain = str.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            if (propertyNameChain.Length < 1) return false;

            DefinitionSubEntry[] result = new DefinitionSubEntry[propertyNameChain.Length];

            for (int i = 0; i < propertyNameChain.Length; i++)
            {
                // The first sub-entry whose friendly name matches exactly is taken; one unmatched
                // name fails the whole parse.
                var dse = currentlyAt.SubEntries.FirstOrDefault(se => se.FriendlyName.Equals(propertyNameChain[i]));
                if (dse == null)
                    return false;

                result[i] = dse;

                // The last entry is not stepped into, because it holds the referred id rather than
                // a nested definition.
                if (i < propertyNameChain.Length - 1)
                {
                    currentlyAt = result[i].GetSourceAs<ComplexComponentDefinition>();
                }
            }

            chain = new DefinitionSubEntryChain(result);
            return true;
        }


    }
}
