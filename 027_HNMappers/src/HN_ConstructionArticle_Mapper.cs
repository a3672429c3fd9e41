/*
 * Maps a construction article in both directions. GetComposite emits twelve leaves, each showing
 * one field as text and keeping that field's native address. GetObject looks the fields up in a
 * merged node by names such as "Description" and ".PriceFormula", which end the keys GetComposite
 * builds, and copies each field back from the address its node carries. Text, flag, id, table,
 * price and cost type fields are copied through Assign, while discount and margin are plain
 * doubles copied by value.
 */
using System;

using HMerge.Base;

namespace HN_Mappers
{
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

            IntPtr priceFormula = node.FindNode(".PriceFormula").ObjectPointer;
            expr->PriceFormula()->Assign((H_String*)priceFormula.ToPointer());

            IntPtr useTable = node.FindNode("UsePriceTable").ObjectPointer;
            expr->UsePriceTable()->Assign((H_Bool*)useTable.ToPointer());

            IntPtr priceTable = node.FindNode(".PriceTable").ObjectPointer;
            expr->PriceTable()->Assign((H_GridTable*)priceTable.ToPointer());

            // The whole price is assigned first and its currency afterwards, so the field always
            // ends with the id taken from the Currency node.
            IntPtr price = node.FindNode("Price").ObjectPointer;
            expr->Price()->Assign((H_Price*)price.ToPointer());
            IntPtr priceCurrency = node.FindNode("Currency").ObjectPointer;
            expr->Price()->Currency()->Assign((H_DbId*)priceCurrency.ToPointer());

            // The Discount node must point at a native double, which is copied by value rather
            // than through Assign.
            IntPtr discount = node.FindNode("Discount").ObjectPointer;
            void* discountPointer = discount.ToPointer();
            *expr->Discount() = *(Double*)discountPointer;

            // Margin follows the same rule as discount: the node must address a native double.
            IntPtr margin = node.FindNode("Margin").ObjectPointer;
            void* marginPointer = margin.ToPointer();
            *expr->Margin() = *(Double*)marginPointer;

            IntPtr supplier = node.FindNode("Supplier").ObjectPointer;
            expr->Supplier()->Assign((H_DbId*)supplier.ToPointer());

            IntPtr calcVar = node.FindNode("CalcVar").ObjectPointer;
            expr->CalcVar()->Assign((H_CostType*)calcVar.ToPointer());
        }

        /// <summary>
        /// One leaf per field, each keeping the address that GetObject assigns from.
        /// </summary>
        public unsafe INode[] GetComposite(H_ConstructionArticle* expr, string key)
        {
            // Appending the mapper name prefixes every leaf key. With key "K", the first leaf's
            // key is "KHN_ConstructionArticle_Mapper.Description".
            key += nameof(HN_ConstructionArticle_Mapper);
            INode[] ex = new INode[12];
            ex[0] = new LeafNode(key + ".Description", "Description", (object)H_String.ToManagedString(expr->Description()), new IntPtr(expr->Description()));
            // Flags are shown as the text "True" or "False", and any non-zero value from
            // H_Bool_get reads as True.
            ex[1] = new LeafNode(key + ".UseDimensions", "Use dimensions", (object)(HNative.H_Bool_get(expr->UseDimensions()) != 0 ? "True" : "False"), new IntPtr(expr->UseDimensions()));
            ex[2] = new LeafNode(key + ".UsePriceFormula", "Use price formula", (object)(HNative.H_Bool_get(expr->UsePriceFormula()) != 0 ? "True" : "False"), new IntPtr(expr->UsePriceFormula()));
            ex[3] = new LeafNode(key + ".PriceFormula", "Price formula", (object)H_String.ToManagedString(expr->PriceFormula()), new IntPtr(expr->PriceFormula()));
            ex[4] = new LeafNode(key + ".UsePriceTable", "Use price table", (object)(HNative.H_Bool_get(expr->UsePriceTable()) != 0 ? "True" : "False"), new IntPtr(expr->UsePriceTable()));
            // The price table is not rendered: its display text is only its address printed as a
            // number.
            ex[5] = new LeafNode(key + ".PriceTable", "Price table", (object)new IntPtr(expr->PriceTable()).ToString(), new IntPtr(expr->PriceTable()));
            // The price leaf keeps the address of the whole H_Price, which GetObject assigns the
            // full price from.
            ex[6] = new LeafNode(key + ".Price", "Price", (object)(*expr->Price()->Value()).ToString(), new IntPtr(expr->Price()));
            // Ids are shown as the ToString of what Module1.edg returns, while the leaf still
            // keeps the id's own address.
            ex[7] = new LeafNode(key + ".Currency", "Currency", (object)Module1.edg(expr->Price()->Currency()).ToString(), new IntPtr(expr->Price()->Currency()));
            ex[8] = new LeafNode(key + ".Discount", "Discount", (object)(*expr->Discount()).ToString(), new IntPtr(expr->Discount()));
            ex[9] = new LeafNode(key + ".Margin", "Margin", (object)(*expr->Margin()).ToString(), new IntPtr(expr->Margin()));
            ex[10] = new LeafNode(key + ".Supplier", "Supplier", (object)Module1.edg(expr->Supplier()).ToString(), new IntPtr(expr->Supplier()));
            // The calculation variable is displayed by its cost type's name, but the leaf keeps
            // the cost type's address.
            ex[11] = new LeafNode(key + ".CalcVar", "Calculation variable", (object)expr->CalcVar()->Name()->Value(), new IntPtr(expr->CalcVar()));
            return ex;
        }
    }
}
