/*
 * Creates building blocks and queries their parameters by type name through reflection, acting as
 * Welnevan's global blocks factory.
 */
using System;
using System.Reflection;
using Welnevan.ParametricBlocks;


namespace Framework3D.Geometry.Blocks
{
    public class ParametricBlocksFactory : IParametricBlocksFactory
    {
        public BuildingBlock BuildBlock(IParametricDataManager pDataMgr, int pNbVerts, int pNbEdges, int pNbFaces, string pName, bool isClosed)
        {
            Type blockType = Type.GetType(pName);

            // The named type must resolve through Type.GetType and have a public or non-public
            // constructor taking the vertex, edge and face counts, then the data manager, then
            // isClosed, in that order.
            object o = Activator.CreateInstance(blockType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { pNbVerts, pNbEdges, pNbFaces, pDataMgr, isClosed }, null);
            return (BuildingBlock)o;
        }

        public ObjectParameter GetParameter(string type, int i)
        {
            Type blockType = Type.GetType(type);
            return (ObjectParameter)(typeof(ObjectParameter).GetMethod("GetParameter").Invoke(null, new object[] {blockType,i}));
        }

        public int GetNbParameters(string type)
        {
            Type blockType = Type.GetType(type);
            return (int)typeof(ObjectParameter).GetMethod("GetNbParameters").Invoke(null, new object[] { blockType });
        }
    }
}
