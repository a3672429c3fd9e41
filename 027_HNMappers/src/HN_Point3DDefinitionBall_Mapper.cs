/*
 * Builds display nodes for a point given in ball coordinates. They are the coordinate system name,
 * the vector type, and radius, phi and delta composites, each built by HN_DblExpression_Mapper.
 * This class has no GetObject, so it only reads the native record.
 */
using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_Point3DDefinitionBall_Mapper
    {
        public HN_Point3DDefinitionBall_Mapper() { }
        unsafe public HMerge.Base.INode[] GetComposite(H_Point3DDefinitionBall* expr,string key)
        {
            INode[] index = new INode[5];
            // One double mapper serves all three expressions.
            HN_DblExpression_Mapper dblMapper = new HN_DblExpression_Mapper();

            {
                string value = StringHelper.SStringMemberToString(expr->CoordinateSystemName());
                index[0] = new LeafNode(key + "HN_Point3DDefinitionBall_Mapper" + "coorName", "Coordinate system name", value);
            }
            {
                string vertorType;
                // A vector type of 0 shows as "Point", and any other value as "Direction". The
                // leaf also keeps the raw value as its object.
                if (*expr->VectorType() == 0)
                {
                    vertorType = "Point";
                }
                else
                {
                    vertorType = "Direction";
                }
                index[1] = new LeafNode(key + "HN_Point3DDefinitionBall_Mapper" + "vectorType", "Vector type", *expr->VectorType(), vertorType);
            }

            // Each label joins a fixed word with the expression's text from
            // H_String.FromExpression, with no separator. So the radius label is "Radius" followed
            // directly by that text.
            index[2] = new CompositeNode(key + "HN_Point3DDefinitionBall_Mapper" + "radius", "Radius" + new string(H_String.Buffer(H_String.FromExpression((H_ValueExpression*)expr->RadiusExpression()))), dblMapper.GetComposite(expr->RadiusExpression(), key + "HN_Point3DDefinitionBall_Mapper" + "radius"));
            index[3] = new CompositeNode(key + "HN_Point3DDefinitionBall_Mapper" + "phi", "Phi" + new string(H_String.Buffer(H_String.FromExpression((H_ValueExpression*)expr->PhiExpression()))), dblMapper.GetComposite(expr->PhiExpression(), key + "HN_Point3DDefinitionBall_Mapper" + "phi"));
            {
                string delta = "delta";
                index[4] = new CompositeNode(key + "HN_Point3DDefinitionBall_Mapper" + delta, "Delta" + new string(H_String.Buffer(H_String.FromExpression((H_ValueExpression*)expr->DeltaExpression()))), dblMapper.GetComposite(expr->DeltaExpression(),key+"HN_Point3DDefinitionBall_Mapper" +delta));
            }
            

            return index;
            
        }
        
    }
}
