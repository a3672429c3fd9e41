/*
 * Holds an id, display name and optional icon reference for a managed object, and converts it to
 * and from an XML element and into clones. Serialize writes only the fields that are set,
 * Deserialize reads them back and resolves the icon by id through the context, and cloning copies
 * the strings while duplicating the icon.
 */
using System.Xml.Linq;

using Welnevan.Utils;

namespace Welnevan.ProductModeling.LegacyCMF {
        [Managed]
    public class DisplayInfo : ManagedObject, IDisplayInfo {        
        #region EF
        [Id]
        public virtual string Id { get; set; }
        #endregion
        #region definition

        public virtual string DisplayName { get; set; }

        public virtual ImageReference Icon { get; set; }
    
        #endregion

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args) {
            var xml = new XElement(name);

            // Null and empty strings are both omitted, so the written XML does not tell them
            // apart.
            if (!string.IsNullOrEmpty(Id)) 
                xml.Add(new XAttribute("id", Id));

            if (!string.IsNullOrEmpty(DisplayName))
                xml.Add(new XAttribute("displayName", DisplayName));            

            if (Icon != null)
                xml.Add(new XAttribute("icon", Icon.Id));        
            
            return xml;
        }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args) {
            Id = xml.GetAttribute("id");
            DisplayName = xml.GetAttribute("displayName");
            // Icon is assigned only when the attribute exists, so without it the current Icon
            // stays as it was.
            if (xml.HasAttribute("icon"))
                Icon = ctx.GetObject<ImageReference>(xml.GetAttribute("icon"));
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx) {
            var ncClone = (DisplayInfo)clone;
            ncClone.Id = Id;
            ncClone.DisplayName = DisplayName;
            ncClone.Icon = ctx.Duplicate(Icon);            
        }

        public override string ToString() {
            return string.Format("Id:{0}, DisplayName:{1}, Icon:{2}", Id, DisplayName, Icon != null ? Icon.ToString() : "");
        }
    }
}
