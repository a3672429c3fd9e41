/*
 * Builds display nodes for a point given in Cartesian coordinates: a leaf with the coordinate
 * system name, then X, Y and Z composites from HN_DblExpression_Mapper. Each key is the caller's
 * key plus the mapper name plus x, y or z.
 */
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_Point3DDefinitionCarthesian_Mapper
    {
        public HN_Point3DDefinitionCarthesian_Mapper() { }
        unsafe public HMerge.Base.INode[] GetComposite(H_Point3DDefinitionCarthesian* expr,string key)
        {
            
            INode[] index = new INode[4];
            HN_DblExpression_Mapper dblMapper = new HN_DblExpression_Mapper();

            // The coordinate system name comes through StringHelper.SStringMemberToString.
            string value = StringHelper.SStringMemberToString(expr->CoordinateSystemName());
           
            index[0] = new LeafNode(key+"HN_Point3DDefinitionCarthesian_Mapper" +"coorName", "Coordinate system name", value);

            // Unlike the ball and cylinder mappers, the labels here are plain "X", "Y" and "Z",
            // without the expression text appended.
            index[1] = new CompositeNode( key+"HN_Point3DDefinitionCarthesian_Mapper" +  "x", "X" , dblMapper.GetComposite(expr->XExpression(),key+"HN_Point3DDefinitionCarthesian_Mapper" +"x"));

            index[2] = new CompositeNode( key+"HN_Point3DDefinitionCarthesian_Mapper" + "y", "Y" , dblMapper.GetComposite(expr->YExpression(),key+"HN_Point3DDefinitionCarthesian_Mapper"+"y"));

            index[3] = new CompositeNode(key+"HN_Point3DDefinitionCarthesian_Mapper" +  "z", "Z" , dblMapper.GetComposite(expr->ZExpression(),key+"HN_Point3DDefinitionCarthesian_Mapper"+"z"));
            

            return index;
            
        }
        
    }
}
