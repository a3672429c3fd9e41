/*
 * Exposes one native vulcanized frame order article to the translated context layer as read-only
 * properties: form sheet, letter, size, quantity and gross and net prices. Each getter reads the
 * native record through Module1 on every access, so values are never cached. The text properties
 * build a new managed string on each read. Unit prices are rounded to the decimal count from the
 * current user configuration, and totals multiply those rounded values by the quantity.
 */
#pragma warning disable 1591
using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using Translator;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 538, DefaultLabel = "Order Vulcanied Frame")]
    public class OrderVulcanizedFrameArticle : OrderArticle
    {
        public unsafe OrderVulcanizedFrameArticle(H_OrderArticle* t) : base(t)
        {
        }


        [ContextProperty(TranslateID = 153, DefaultLabel = "Form Sheet")]
        public string FormSheet
        {
            get
            {
                unsafe
                {
                    // A new managed string is built on each read, so repeated reads return
                    // separate instances with the current native text.
                    return new string(Module1.sku(Module1.too(OrderVulcanizedFrameArticlePointer())));
                }
            }
        }

        [ContextProperty(TranslateID = 156, DefaultLabel = "Letter")]
        public string Letter
        {
            get
            {
                unsafe
                {
                    return new string(Module1.sku(Module1.tol(OrderVulcanizedFrameArticlePointer())));
                }
            }
        }

        [ContextProperty(TranslateID = 65, DefaultLabel = "Width")]
        public double Width
        {
            get
            {
                unsafe
                {
                    // Width and height come from the frame-specific record, while quantity and
                    // prices read the shared base pointer.
                    return Module1.ton(OrderVulcanizedFrameArticlePointer());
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
                    return Module1.tom(OrderVulcanizedFrameArticlePointer());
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

                    // The rounded unit price is multiplied, so 4.125 at two decimals gives 4.12
                    // under round-to-even, and a quantity of 2 gives about 8.24, with no further
                    // rounding.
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

                    // Index 0 selects the figure reported as gross, and index 1 selects the net
                    // one. Math.Round throws if the configured digit count is below 0 or above 15.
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

        private unsafe H_OrderVulcanizedFrame* OrderVulcanizedFrameArticlePointer()
        {
            // The cast is unchecked and is valid only when the wrapped native object is a
            // vulcanized frame.
            return (H_OrderVulcanizedFrame*) pointer;
        }
    }
}
