/*
 * A marker attribute with no members, applicable to any target.
 */
namespace Welnevan.ProductModeling
{
	public class ProductModelEnabledPrimitiveTypeAttribute : System.Attribute { }
}
