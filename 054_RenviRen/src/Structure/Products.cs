/*
 * Keeps a structure's product list and mirrors it into the component's children. Adding appends to
 * the list, registers the product as a child, then raises ProductAdded. Removal undoes both and
 * raises ProductRemoved only for a product that was listed. A deep copy replaces the list with
 * duplicates made by the duplication context.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;

namespace RenviRen.Structure
{
    /// <summary>
    /// The products of a structure; each one is also a child, so views and serialization reach it.
    /// </summary>
    public class Products : StructureComponent
    {
        protected List<RenviRenProduct> _products = new List<RenviRenProduct>();

        public event Action<RenviRenProduct> ProductAdded;
        public event Action<RenviRenProduct> ProductRemoved;

        protected internal Products() { }
        protected internal Products(IViewContext viewContext) : base(viewContext) { }

        public int Count { get { return _products.Count; } }

        public IEnumerable<RenviRenProduct> Items { get { return _products; } }

        public void AddProduct(RenviRenProduct product)
        {
            // Nothing checks for duplicates, so adding a product twice lists it twice, and one
            // removal takes out only one entry.
            _products.Add(product);
            AddChild(product);
            ProductAdded?.Invoke(product);
        }

        public void RemoveProduct(RenviRenProduct product)
        {
            if (_products.Remove(product))
            {
                RemoveChild(product);
                ProductRemoved?.Invoke(product);
            }
        }

        protected override void DeepCopyFrom(StructureComponent other, DuplicationContext context)
        {
            base.DeepCopyFrom(other, context);
            _products = context.Duplicate(((Products)other)._products);
        }
    }
}
