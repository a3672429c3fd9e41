/*
 * Converts a currency record into a node tree with two leaves and writes such a tree back into a
 * currency. __ToNodes gives each leaf display text plus the address of the matching field.
 * __ToObject ignores the text and copies the values found at those stored addresses, so the source
 * record must still be alive when the tree is applied.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;

using System.Security.Cryptography;

using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    internal static unsafe ICompositeNode __ToNodes(HN_Currency_Mapper* @this, H_Currency* currency)
    {

      INode[] inodes = new INode[0];
      IntPtr currencyPointer = new IntPtr((void*) currency);
      ICompositeNode childs = new CompositeNode(nameof (HN_Currency_Mapper), "Currency", currencyPointer, inodes);
      HN_Mappers.HN_LanguageTextId_Mapper mapper1 = new HN_LanguageTextId_Mapper();
      IntPtr digitsPointer = new IntPtr((void*) __Currency_Get_DigitsAfterDecimalPoint(currency));
      // The leaf value is the decimal text of the digit count, for example 2 becomes "2"; the
      // pointer keeps the field's address for __ToObject.
      int digits = *__Currency_Get_DigitsAfterDecimalPoint(currency);
      childs.Children.Add((INode) new LeafNode("DigitsAfterDecimalPoint", "Digits after decimal point", (object) digits.ToString(), digitsPointer));
      IntPtr symbolAsPrefixPointer = new IntPtr((void*) __Currency_Get_SymbolAsPrefix(currency));
      string data;
      // __boolOp__ turns the native flag into an int, and any non-zero result shows as "True".
      if (__boolOp__(__Currency_Get_SymbolAsPrefix(currency)) != 0)
      {
        data = "True";
      }
      else
      {
        data = "False";
      }
      childs.Children.Add(new LeafNode("SymbolAsPrefix", "Symbol as prefix", data, symbolAsPrefixPointer));
      return childs;
    }

    internal static unsafe void __ToObject(HN_Currency_Mapper* @this, ICompositeNode topNode, H_Currency* currency)
    {
      // Reads an int through the address kept in the leaf, so edits to the leaf's text do not
      // reach the currency.
      IntPtr digitsPointer = topNode.FindNode("DigitsAfterDecimalPoint").ObjectPointer;
      *__Currency_Get_DigitsAfterDecimalPoint(currency) = *(int*) digitsPointer.ToPointer();
      __Bool_op_assign(__Currency_Get_SymbolAsPrefix(currency), (H_Bool*) topNode.FindNode("SymbolAsPrefix").ObjectPointer.ToPointer());
    }
}
