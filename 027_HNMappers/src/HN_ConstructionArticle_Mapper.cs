using System;

using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Writes every field of a construction article back from its named nodes.
    /// </summary>
    public class HN_ConstructionArticle_Mapper
    {
        /// <summary>
        /// Get object
        /// </summary>
        /// <param name="expr">H_ConstructionArticle</param>
        /// <param name="node">Composite node</param>
        public unsafe void GetObject(H_ConstructionArticle* expr, ICompositeNode node)
        {
            IntPtr description = node.FindNode("Description").ObjectPointer;
            expr->Description()->Assign((H_String*)description.ToPointer());

            IntPtr useDimensions = node.FindNode("UseDimensions").ObjectPointer;
            expr->UseDimensions()->Assign((H_Bool*)useDimensions.ToPointer());

            IntPtr useFormula = node.FindNode("UsePriceFormula").ObjectPointer;
            expr->UsePriceFormula()->Assign((H_Bool*)useFormula.ToPointer());

            // The dot in ".PriceFormula" and ".PriceTable" keeps these searches from landing on
            // "UsePriceFormula" or "UsePriceTable".
            IntPtr priceFormula = node.FindNode(".PriceFormula").ObjectPointer;
            expr->PriceFormula()->Assign((H_String*)priceFormula.ToPointer());

            IntPtr useTable = node.FindNode("UsePriceTable").ObjectPointer;
            expr->UsePriceTable()->Assign((H_Bool*)useTable.ToPointer());

            IntPtr priceTable = node.FindNode(".PriceTable").ObjectPointer;
            expr->PriceTable()->Assign((H_GridTable*)priceTable.ToPointer());

            // The bare name "Price" could also match the ".PriceFormula" or ".PriceTable" keys, so
            // which node is found depends on the order FindNode searches in.
            IntPtr price = node.FindNode("Price").ObjectPointer;
            expr->Price()->Assign((H_Price*)price.ToPointer());
            // The currency is applied after the whole price is assigned, so the currency node is
            // the one that counts.
            IntPtr priceCurrency = node.FindNode("Currency").ObjectPointer;
            expr->Price()->Currency()->Assign((H_DbId*)priceCurrency.ToPointer());

            // Discount and margin are copied by value as doubles from the memory their nodes point
            // to.
            IntPtr discount = node.FindNode("Discount").ObjectPointer;
            void* discountPointer = discount.ToPointer();
            *expr->Discount() = *(Double*)discountPointer;

            IntPtr margin = node.FindNode("Margin").ObjectPointer;
            void* marginPointer = margin.ToPointer();
            *expr->Margin() = *(Double*)marginPointer;

            IntPtr supplier = node.FindNode("Supplier").ObjectPointer;
            expr->Supplier()->Assign((H_DbId*)supplier.ToPointer());

            IntPtr calcVar = node.FindNode("CalcVar").ObjectPointer;
            expr->CalcVar()->Assign((H_CostType*)calcVar.ToPointer());
        }
    }
}
