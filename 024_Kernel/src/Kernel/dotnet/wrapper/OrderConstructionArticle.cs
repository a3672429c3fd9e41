/*
 * Exposes one native construction order article to the translated context layer as read-only
 * properties: size, quantity and gross and net prices. Each getter reads the native record through
 * Module1 on every access, so nothing is cached. Unit prices are rounded to the decimal count held
 * in the current user configuration, and totals multiply those rounded unit prices by the
 * quantity.
 */
#pragma warning disable 1591
using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using Translator;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 513, DefaultLabel = "Order Construction Article")]
    public class OrderConstructionArticle : OrderArticle
    {
        public unsafe OrderConstructionArticle(H_OrderArticle* t) : base(t)
        {
        }

        // Properties
        [ContextProperty(TranslateID = 65, DefaultLabel = "Width")]
        public double Width
        {
            get
            {
                unsafe
                {
                    // Width and height need the construction-specific record, so they go through
                    // the cast helper rather than the base pointer.
                    return Module1.tmw(OrderConstructionArticlePointer());
                }
            }
        }

        [ContextProperty(TranslateID = 112, DefaultLabel = "Height")]
        public double Height
        {
            get
            {
                unsafe
                {
                    return Module1.tmv(OrderConstructionArticlePointer());
                }
            }
        }

        [ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
        public int Quantity
        {
            get
            {
                unsafe
                {
                    return Module1.tmu(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 514, DefaultLabel = "Total Gross Price")]
        public double TotalGrossPrice
        {
            get
            {
                unsafe
                {
                    int quantity = Module1.tmu(pointer);

                    // The already rounded unit price is multiplied: a unit of 10.256 at two
                    // decimals becomes 10.26, and with a quantity of 3 the total is about 30.78,
                    // which is not rounded again.
                    return UnitGrossPrice * quantity;
                }
            }
        }

        [ContextProperty(TranslateID = 515, DefaultLabel = "Unit Gross Price")]
        public double UnitGrossPrice
        {
            get
            {
                unsafe
                {
                    HP_UserConfiguration* config = Module1.taf();

                    // Index 0 gives the gross figure and UnitNetPrice reads index 1. Math.Round
                    // rounds to even by default and throws if the configured digit count lies
                    // outside 0 to 15.
                    return Math.Round(Module1.srj(Module1.tmt(pointer, 0)), Module1.tbn(Module1.tae(config)));
                }
            }
        }

        [ContextProperty(TranslateID = 516, DefaultLabel = "Total Net Price")]
        public double TotalNetPrice
        {
            get
            {
                unsafe
                {
                    int quantity = Module1.tmu(pointer);

                    return UnitNetPrice * quantity;
                }
            }
        }

        [ContextProperty(TranslateID = 517, DefaultLabel = "Unit Net Price")]
        public double UnitNetPrice
        {
            get
            {
                unsafe
                {
                    HP_UserConfiguration* config = Module1.taf();

                    return Math.Round(Module1.srj(Module1.tmt(pointer, 1)), Module1.tbn(Module1.tae(config)));
                }
            }
        }

        private unsafe H_OrderConstructionArticle* OrderConstructionArticlePointer()
        {
            // Reinterprets the base pointer with no check, so it holds only when the wrapped
            // native object really is a construction article.
            return (H_OrderConstructionArticle*) pointer;
        }
    }
}
