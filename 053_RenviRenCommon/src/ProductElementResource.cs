/*
 * Wireframe resource that holds one ProductElement as a child and forwards cloning and equality to
 * it.
 */
using System;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;


namespace RenviRen.Common
{
  public class ProductElementResource : WireframeResource
  {
    /// <summary>
    /// Leaves ProductElement null; ToString handles that case by printing "?".
    /// </summary>
    protected ProductElementResource() { }


    public ProductElementResource(ProductElement productElement)
      : base(productElement.ViewContext)
    {
      ProductElement = productElement;

      AddChild(ProductElement);
    }


    protected internal Object OwnerPersistentObject { get; set; }


    public ProductElement ProductElement { get; private set; }


    #region WireframeResource
    public override WireframeResource Clone()
    {
      // Relies on ProductElement.Clone, which throws unless the element overrides CreateClone.
      return new ProductElementResource(ProductElement.Clone());
    }


    public override bool Equals(WireframeResource other)
    {
      var pr = other as ProductElementResource;
      // False for null or for any other resource type; otherwise ProductElement.Equals decides.
      return pr != null && ProductElement.Equals(pr.ProductElement);
    }


    public override string ToString()
    {
      string pt = (ProductElement != null && ProductElement.Product != null) ? ProductElement.Product.Definition.Name : "?";
      return String.Format("(pe={0})", pt);
    }
    #endregion WireframeResource
  }
}
