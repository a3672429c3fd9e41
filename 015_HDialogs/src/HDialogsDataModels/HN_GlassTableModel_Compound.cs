/*
 * A named group of layers in a composition; its name starts as Compound, and its layer list is
 * created with it and never replaced.
 */
using System.Collections.Generic;

namespace HDialogsDataModels
{
    public class HN_GlassTableModel_Compound : IHN_GlassTableModel_Compound
    {
        public HN_GlassTableModel_Compound()
        {
            Name = "Compound";
        }

        public string Name { get; set; }
        public List<IHN_GlassTableModel_Component> Components { get; } = new List<IHN_GlassTableModel_Component>();
    }
}
