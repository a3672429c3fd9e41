/*
 * Describes one kind of infill, named by its Id string. The Is… flags test that Id against fixed
 * names. The geometry link is read from and written to XML through its Id, and equality and
 * hashing use only the Id. Two instances with the same Id are therefore equal even if their
 * geometries differ.
 */
using System.Xml.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.UIControls;

using RenviRen.Common.Content;



namespace RenviRen.Common.Infills
{
    [Managed]
	public class InfillType : ContentElement, ILibraryElement
	{
        public virtual InfillGeometry Geometry { get; set; }

        public virtual GeomTypesA GeomType { get; set; }

	    #region Convenience

		public bool IsFix
		{
			get { return Id == "Fix"; }
		}

		public bool IsCasement
		{
			get { return Id == "Casement"; }
		}

		public bool IsTwoLeafCasement
        {
			get { return Id == "TwoLeafCasement"; }
		}

		public bool IsFireExit
		{
			get { return Id == "FireExit"; }
		}

		public bool IsPanel
        {
			get { return Id == "Panel"; }
		}

		public bool IsItalian
        {
			get { return Id == "Italian"; }
		}

		public bool IsDoor
		{
			// Both "Door" and "DoubleDoor" count as doors.
			get { return Id == "Door" || Id == "DoubleDoor"; }
		}
		
		public bool IsSliding
		{
			get { return Id == "Sliding"; }
		}
		
		public bool IsBrick
        {
			get { return Id == "Brick"; }
		}

		public bool IsWindow
		{
			// Only the three opening-leaf kinds count as windows, so Fix, Sliding and Door types
			// give false.
			get { return IsCasement || IsTwoLeafCasement || IsItalian; }
		}

		public bool IsEmpty
        {
			get { return Id == "Empty"; }
		}

		#endregion

        // --- de-/serialization
        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            base.Deserialize(xml, ctx, args);
            // Runs after the base so the shared fields are read first. The "geometry" attribute
            // must be present: Attribute returns null when it is missing, and reading Value would
            // then throw.
            Geometry = ctx.GetObject<InfillGeometry>(xml.Attribute("geometry").Value);
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            XElement x = base.Serialize(ctx, name, args);

            x.SetAttributeValue("geometry", Geometry.Id);

            return x;
        }

		public override string ToString()
		{
			return (string.Format("InfillType: {0}, Geometry: {1}", Id, Geometry.Id));
		}
	        
		#region Object-overridden methods

		public override bool Equals(object obj)
		{
			if (obj is InfillType)
			{
				// The operator forwards to Equals(InfillType), so the result comes down to
				// comparing Ids.
				return this == (InfillType)obj;
			}

			return false;
		}

		public bool Equals(InfillType other)
		{
            if (other == null) { return false; };

			return (Id == other.Id);
		}

		public override int GetHashCode()
		{
			// Hashes the Id alone, matching Equals, so equal types fall into the same hash bucket.
			return Id.GetHashCode();
		}

		public static bool operator ==(InfillType x, InfillType y)
		{
            // The cast to object stops this null check from calling the operator again and
            // recursing.
            if ((object)x == null) { return (object)y == null; }

            return x.Equals(y);
		}

		public static bool operator !=(InfillType x, InfillType y)
		{
			return !(x == y);
 		}

		#endregion

        #region ILibraryElement Members

        string ILibraryElement.DisplayName { get { return DisplayName; } }
        string ILibraryElement.ID { get { return Id; } }
        /// <summary>
        /// The library sees the icon only through its Id.
        /// </summary>
        string ILibraryElement.Icon { get { return Icon.Id; } }

        #endregion
	}
}
