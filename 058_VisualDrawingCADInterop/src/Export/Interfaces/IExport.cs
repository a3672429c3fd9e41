namespace VisualDrawing.CADInterop.Export.Interfaces
{
    using System;
    using System.Collections.Generic;
    using WW.Cad.Model;

    /// <summary>
    /// Interface for visual drawing exports.
    /// </summary>
    internal interface IExport
    {
        /// <summary>
        /// Writes all layers of a specific drawing file to a (csv) file.
        /// </summary>
        void WriteToFile();

        /// <summary>
        /// Writes a selection of all drawing layers to a (csv) file.
        /// </summary>
        /// <param name="layers">List of layer guids.</param>
        /// <param name="layerName">Name of the layers to be exported.</param>
        void WriteToFile(List<Guid> layers, string layerName);

        /// <summary>
        /// Writes a selection of all drawing layers to a (csv) file.
        /// </summary>
        /// <param name="layers">Dictonary of layers and user defined names.</param>
        void WriteToFile(Dictionary<Guid, string> layers);
    }
}
