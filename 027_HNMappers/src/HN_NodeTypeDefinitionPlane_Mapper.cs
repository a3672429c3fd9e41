/*
 * Builds two nodes for an H_NodeTypeDefinitionPlane record: a Name leaf copied up to its
 * terminating null, and a Plane composite holding one child from
 * HN_NodeTypePlane3Expression_Mapper.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_NodeTypeDefinitionPlane_Mapper
    {
        public HN_NodeTypeDefinitionPlane_Mapper()
        {
        }

        public unsafe INode[] GetComposite(H_NodeTypeDefinitionPlane* expr, string key)
        {
            INode[] nodes = new INode[2];
            string text = null;
            INode[] planeChildren;
            HN_NodeTypePlane3Expression_Mapper hn_NodeTypePlane3Expression_Mapper;
            H_NodeTypePlane3Expression** planeField;
            hn_NodeTypePlane3Expression_Mapper = new HN_NodeTypePlane3Expression_Mapper();
            text = "Name";

            nodes[0] = new LeafNode(key + typeof(HN_NodeTypeDefinitionPlane_Mapper).Name + text, text, new string(H.dxt(H.gex(expr))));
            planeChildren = new INode[1];
            // H.fwl yields the address of a pointer. Its target is passed on as a long address,
            // and the child key ends in "node_plane", the same suffix as the wrapping composite.
            planeField = H.fwl(expr);
            planeChildren[0] = hn_NodeTypePlane3Expression_Mapper.GetComposite((long)(*planeField), key + typeof(HN_NodeTypeDefinitionPlane_Mapper).Name + "node_plane");
            nodes[1] = new CompositeNode(key + typeof(HN_NodeTypeDefinitionPlane_Mapper).Name + "node_plane", "Plane", planeChildren);
            return nodes;
        }
    }
}
