/*
 * Turns each add command into a node stub of the matching kind and registers it through
 * AddNodeStub together with the command. Primitive commands are the only ones that touch device
 * resources: their meshes are uploaded once per key into _gpuMeshes and shared among stubs. The
 * other stubs take the command's points, colour, style and world transform directly.
 */
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Welnevan.VisualModeler3.Primitives;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    /// <summary>
    /// The commands that add primitives, lines, polylines, overlays and dimensions: each becomes
    /// the node stub of its node.
    /// </summary>
    internal partial class OpenGLRenderer
    {
        /// <summary>
        /// Primitives of equal parameters share one mesh on the device; a primitive without
        /// parameters gets a mesh of its own.
        /// </summary>
        private void AddPrimitiveNodeImpl(AddPrimitiveNodePC command, PrimitiveParameters geometryParameters)
        {
            // With parameters, the parameters object is the key, so primitives whose parameters
            // the cache counts as equal share one mesh. Without parameters, the command's own mesh
            // instance is the key.
            object key = (object)geometryParameters ?? command.Mesh;
            GPUMesh3D gpuMesh;
            if (!_gpuMeshes.TryGetValue(key, out gpuMesh))
            {
                // Only the first command for a key uploads its mesh; later commands reuse that
                // device mesh, even when their own mesh object differs.
                gpuMesh = new GPUMesh3D(command.Mesh, RendererDevice);
                _gpuMeshes.Add(key, gpuMesh);
            }
            var stub = new PrimitiveNodeStub(gpuMesh, ref command.WorldTransform, command.Materials);
            AddNodeStub(stub, command);
        }

        void IPresentationCommandAcceptor.Accept(AddLine3DPC command)
        {
            // A single line is a group holding one start and end pair.
            var stub = new Line3DGroupStub(new[] { command.Start, command.End }, command.Color, ref command.WorldTransform);
            AddNodeStub(stub, command);
        }

        void IPresentationCommandAcceptor.Accept(AddLine3DGroupPC command)
        {
            var stub = new Line3DGroupStub(command.Points, command.Color, ref command.WorldTransform);
            AddNodeStub(stub, command);
        }

        void IPresentationCommandAcceptor.Accept(AddPolyline3DPC command)
        {
            var stub = new Polyline3DStub(command.Points, command.Color, command.DashLength, command.ReferenceDir, command.Style, ref command.WorldTransform);
            AddNodeStub(stub, command);
        }

        void IPresentationCommandAcceptor.Accept(AddOverlayPolyLine3DPC command)
        {
            var stub = new OverlayPolyLine3DStub(command.Points, command.IsClosed, command.OverlayPen, ref command.WorldTransform, command.Material);
            AddNodeStub(stub, command);
        }

        void IPresentationCommandAcceptor.Accept(AddDimensionPC command)
        {
            var stub = new DimensionStub(command.Start, command.End, command.Text, GetFont(command.FontId), command.Color,
                command.EndingStyle, command.ForceTextHorizontality, command.IsTextScalable, ref command.WorldTransform);
            AddNodeStub(stub, command);
        }
    }
}
