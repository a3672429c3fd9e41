using System;
using Kernel.dotnet.MemoryBuffer;

namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// Managed view of a native framework: size, camera, stored data and type lists.
    /// </summary>
    public class FrameworkPtr : Framework3DHandle
    {
        public unsafe FrameworkPtr(H_3DFramework* t) : base(t)
        {
            // The framework's type lists, as the kernel holds them.
            nodeTypeReferenceList = new NodeTypeReferenceList(Module1.Framework_NodeTypes(t));
            edgeTypeReferenceList = new EdgeTypeReferenceList(Module1.Framework_EdgeTypes(t));
            infillTypeReferenceList = new InfillTypeReferenceList(Module1.Framework_InfillTypes(t));
            compositionTypeReferenceList = new CompositionTypeReferenceList(Module1.Framework_CompositionTypes(t));
        }

        private NodeTypeReferenceList nodeTypeReferenceList;

        private EdgeTypeReferenceList edgeTypeReferenceList;

        private InfillTypeReferenceList infillTypeReferenceList;

        private CompositionTypeReferenceList compositionTypeReferenceList;

        private CameraConstruction camera;

        public unsafe double Width
        {
            get { return Module1.fzi(pointer); }
            set { Module1.fzj(pointer, value); }
        }

        public unsafe double Height
        {
            get { return Module1.fzg(pointer); }
            set { Module1.fzh(pointer, value); }
        }

        /// <summary>
        /// Write-only; the value goes straight to the kernel.
        /// </summary>
        public unsafe bool IsOneByOneRectangle
        {
            set { Module1.fzk(pointer, value); }
        }

        /// <summary>
        /// Índice del relleno en la lista de tipos de rellenos.
        /// </summary>
        public unsafe int InfillTypeIndex
        {
            // Narrowed to short, so values outside -32768..32767 wrap.
            set { Module1.fzf(pointer, (short)value); }
        }

        /// <summary>
        /// Lista de referencias a los tipos de nodo que se asignarán del
        /// marco actual.
        /// </summary>
        public NodeTypeReferenceList NodeTypes
        {
            get { return nodeTypeReferenceList; }
        }

        /// <summary>
        /// Lista de referencias a los tipos de tramo que se asignarán del
        /// marco actual.
        /// </summary>
        public EdgeTypeReferenceList EdgeTypes
        {
            get { return edgeTypeReferenceList; }
        }

        /// <summary>
        /// Lista de referencias a los tipos de relleno que se asignarán del
        /// marco actual.
        /// </summary>
        public InfillTypeReferenceList InfillTypes
        {
            get { return infillTypeReferenceList; }
        }

        /// <summary>
        /// Lista de referencias a los tipos de combinaciones que se
        /// asignarán del marco actual.
        /// </summary>
        public CompositionTypeReferenceList CompositionTypes
        {
            get { return compositionTypeReferenceList; }
        }

        /// <summary>
        /// Builds a new object on every read; it is a snapshot and edits to it do not reach the
        /// kernel.
        /// </summary>
        public unsafe CameraConstruction Camera
        {
            get
            {
                camera = new CameraConstruction();
                var delta = Module1.fyu(Module1.fzd(Module1.fzc((H_GenFramework*)(pointer))));
                // Shifts the kernel angle by pi/2; a kernel value of pi/2 gives Delta 0, a
                // horizontal view.
                camera.Delta = *delta - Math.PI / 2.0;
                double* phi = Module1.fyt(Module1.fzd(Module1.fzc((H_GenFramework*)(pointer))));
                camera.Phi = *phi;
                // Example: Phi 0 and Delta 0 give X 0, Y -1, Z 0.
                camera.Y = -(Math.Cos(camera.Phi) * Math.Cos(camera.Delta));
                camera.X = Math.Sin(camera.Phi) * Math.Cos(camera.Delta);
                camera.Z = -Math.Sin(camera.Delta);
                return camera;
            }
        }

        /// <summary>
        /// Obtiene el lector binario de la memoria del marco entregado.
        /// </summary>
        /// <returns>Obtiene el IHN_MemoryReader con respecto al marco.</returns>
        public unsafe IHN_MemoryReader GetReader()
        {
            HN_MemoryBufferReader hn_MemoryBufferReader;
            var hp_Blob = Module1.fyz(pointer);
            hn_MemoryBufferReader = new HN_MemoryBufferReader();

            // Returns null when the stored blob cannot be decompressed; callers must check.
            if (!hn_MemoryBufferReader.DecompressFrom(new HN_Blob(hp_Blob)))
            {
                return null;
            }

            // Rewinds the reader so reading starts at the beginning of the data.
            hn_MemoryBufferReader.reset();
            return hn_MemoryBufferReader;
        }

        /// <summary>
        /// Establece el escritor binario de la memoria del marco entregado.
        /// </summary>
        /// <param name="writer">IHN_MemoryWriter que se desea establecer.</param>
        public unsafe void SetWriter(IHN_MemoryWriter writer)
        {
            var hp_Blob = Module1.fyz(pointer);
            // Overwrites the framework's stored blob with the writer's compressed contents.
            writer.CompressTo(new HN_Blob(hp_Blob), COMPRESS_TYPE.COMPRESS_DEFAULT);
        }

        /// <summary>
        /// The kind of construction the framework is (conservatory, curtain wall, ...), as the
        /// kernel numbers it.
        /// </summary>
        public unsafe int ConstructionType
        {
            get { return Module1.Framework_ConstructionType(pointer); }
        }

        /// <summary>
        /// Write-only: the edge type index of each side of a single rectangular frame.
        /// </summary>
        public unsafe System.Collections.Generic.List<int> EdgeTypeIndexes
        {
            set { Module1.Framework_SetEdgeTypeIndexes(pointer, value); }
        }

        /// <summary>
        /// Write-only: the number of sashes of an infill grid.
        /// </summary>
        public unsafe int SashNumber
        {
            set { Module1.Framework_SetSashNumber(pointer, value); }
        }

        /// <summary>
        /// The framework's text variable of that name; false when it has none.
        /// </summary>
        public unsafe bool Gets(string name, ref string value)
        {
            string text = Module1.ModelObject_Gets(pointer, name);
            if (text == null)
                return false;
            value = text;
            return true;
        }

        public unsafe bool SameEdgeDir
        {
            get { return Module1.fzb(pointer); }
        }
    }
}
