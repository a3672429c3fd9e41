/*
 * View registered for every ProductElement, whose creation and update both call
 * ProductElement.Update, so invalidating it rebuilds the product. Register must run before
 * ProductElement.InvalidateProduct is used, since that call passes _Type.
 */
using System;
using Welnevan.AppFwExt.ProjectFramework;

namespace RenviRen.Common
{
    public class ProductUpdateManagerView : ProjectElementView
    {
        internal static Enum _Type { get; private set; }
        public static void Register(Enum type, ViewRegistry registry)
        {
            // Stored so ProductElement can target this view type when it invalidates views.
            _Type = type;
            registry.Register<ProductElement, ProductUpdateManagerView>();
        }

        protected ProductElement ProductElement { get { return (ProductElement)ProjectElement; } }

        [Obsolete("Use ViewType64 instead!")]
        public override Enum Type { get { return _Type; } }
        protected override void Create()
        {
            ProductElement.Update();
        }

        protected override void UpdateImpl()
        {
            ProductElement.Update();
        }

        protected override void Delete()
        {
        }

        protected override int Priority
        {
            get
            {
                return 1000;
            }
        }
    }
}
