/*
 * Defines an item-list element whose choices can be built from the materials of a named group in a
 * material library. One constructor takes a ready value list. The other starts from an empty list,
 * adds one item per material of every group whose name matches, and hands the list to the
 * parameter reference only when something was found. Duplication copies the group name after the
 * base data.
 */
using System.Linq;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.Appearance.Content;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class MaterialComboBox : ItemList
    {

        public string MaterialGroupName
        {
            get;
            private set;
        }

        
        public MaterialComboBox()
        { }

        public MaterialComboBox(ParameterReference parameterReference, ValueList list, int x, int y, int width, int height, int itemWidth, int itemHeight, int labelRow, int scrollBarVisible)
            : base(parameterReference, list, x, y, width, height, itemWidth, itemHeight, labelRow, scrollBarVisible, 5)
        {
        }

        public MaterialComboBox(ParameterReference parameterReference, string materialGroupName, int x, int y, int width, int height, int itemWidth, int itemHeight, int labelRow, int scrollBarVisible, int defaultIndex , XmlLibrary context)
            : base(parameterReference, new ValueList(), x, y, width, height, itemWidth, itemHeight, labelRow, scrollBarVisible, 5)
        {
            MaterialGroupName = materialGroupName;
            var list = GetValueList();
            // Only a positive index overrides the list's default, so 0 or a negative value leaves
            // it unchanged.
            if (defaultIndex > 0)
                list.DefaultIndex = defaultIndex;
            // Every group with a matching name contributes, so two groups with the same name
            // holding three and two materials give five items, duplicates included.
            foreach (var materialGroup in context.GetAllManaged<MaterialDefinitionGroup>().Where(e => e.Name == this.MaterialGroupName))
            {
                foreach (MaterialDefinition material in materialGroup)
                {
                    // Each item carries only the material name; the other two item fields stay
                    // empty strings.
                    list.Add(new ValueList.Item(material.Name, "", ""));
                }
            }
            // An empty list, for example when no group matches, is never assigned to the parameter
            // reference.
            if (!list.IsEmpty)
                parameterReference.AssignValueList(list);
        }
        
        #region Duplication

        protected override GuiObject CreateClone()
        {
            return new MaterialComboBox();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var source = (MaterialComboBox)original;
            MaterialGroupName = source.MaterialGroupName;
        } 
        #endregion

    }
}
