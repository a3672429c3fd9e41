using System.Collections.Generic;

namespace HDialogsDataModels
{
    /// <summary>
    /// A group of layers of the composition (for example a laminated glass).
    /// </summary>
    public interface IHN_GlassTableModel_Compound
    {
        string Name { get; set; }
        List<IHN_GlassTableModel_Component> Components { get; }
    }
}
