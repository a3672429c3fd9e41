/*
 * Checks that undoing the command that attached a lean-to block to a main block, through chosen
 * connection faces, restores the wireframe the main block had alone. Snapshots of faces and edges
 * are taken after the first addition. After Undo they are compared element by element with the
 * current wireframe, both sides sorted by CustomId.Id.
 */
using System.Linq;
using Framework3D.VirtualDatabase;
using RenviRen.Structure;
using Welnevan.Commands;
using Welnevan.ParametricBlocks;
using Xunit;

namespace Velranex.Tests.Framework3DTests
{
    public class BlockUndoTests : ParametricBlocksTests.BlockModelTests
    {
        [Fact]
        public void UndoingALeanToAddedToAFrameworkBringsBackTheMainBlockAlone()
        {
            var framework = new Framework();
            var stack = new CommandStack();
            var main = new PB001();
            stack.Execute(new AddBuildingBlockCommand(framework.Structure, main));
            var faces = framework.Wireframe.AllFaces.ToList();
            var edges = framework.Wireframe.AllEdges.ToList();

            // The lean-to snaps on the main block's side, whose faces it splits and replaces.
            var leanTo = new PB023();
            leanTo.ActiveConnectionFace = leanTo.ConnectionFaces[0];
            main.ActiveConnectionFace = main.ConnectionFaces[1];
            stack.Execute(new AddBuildingBlockCommand(framework.Structure, leanTo, main));
            Assert.NotEqual(faces.Count, framework.Wireframe.AllFaces.Count());

            stack.Undo();
            Assert.Equal(faces.OrderBy(f => f.CustomId.Id), framework.Wireframe.AllFaces.OrderBy(f => f.CustomId.Id));
            Assert.Equal(edges.OrderBy(e => e.CustomId.Id), framework.Wireframe.AllEdges.OrderBy(e => e.CustomId.Id));
            // Each restored face must again be listed in the AllFaces of every one of its
            // vertices, not only be back in the wireframe's face list.
            Assert.All(faces, f => Assert.All(f.Verts, v => Assert.Contains(f, v.AllFaces)));
        }
    }
}
