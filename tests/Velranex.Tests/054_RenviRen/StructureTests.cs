using System.IO;
using System.Linq;
using RenviRen.Structure;
using Velranex.Tests.ParametricBlocksTests;
using Welnevan.Commands;
using Welnevan.ParametricBlocks;
using Welnevan.Serialization;
using Xunit;

namespace Velranex.Tests.RenviRenStructure
{
    public class StructureTests : BlockModelTests
    {
        private static Structure StructureWithOneBlock(CommandStack stack, out PB001 block)
        {
            var structure = new Structure(new RenviRenWireframeModel());
            block = (PB001)ParametricBlocksFactory.Instance.CreateClassInstance("PB001");
            stack.Execute(new AddBuildingBlockCommand(structure, block));
            return structure;
        }

        [Fact]
        public void AStructureWithOneBlockSavedAndOpenedAgainHasThatBlock()
        {
            Structure structure = StructureWithOneBlock(new CommandStack(), out PB001 block);
            var stream = new MemoryStream();
            SerializationContext ctx = RenviRenSerialization.CreateSerializationContext();
            ctx.Serialize(structure);
            ctx.Save(stream, null);

            stream.Position = 0;
            Structure opened = new DeserializationContext(stream, null).Deserialize<Structure>();

            BuildingBlockChain chain = opened.Blocks.Chains.Single();
            PB001 loaded = Assert.IsType<PB001>(chain.Blocks.Single());
            Assert.Equal(block.Width, loaded.Width);
            Assert.Same(chain, loaded.Chain);
            Assert.Same(opened.Wireframe, chain.WireframeObject.Wireframe);
            Assert.Equal(structure.Wireframe.AllFaces.Count(), opened.Wireframe.AllFaces.Count());
        }
    }
}
