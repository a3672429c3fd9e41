/*
 * Builds display nodes for a point given in cylinder coordinates. They are the coordinate system
 * name, the vector type, and radius, phi and height composites, each from HN_DblExpression_Mapper.
 * This class has no GetObject, so it only reads the native record.
 */
using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_Point3DDefinitionCylinder_Mapper
    {
        public HN_Point3DDefinitionCylinder_Mapper() { }
        unsafe public HMerge.Base.INode[] GetComposite(H_Point3DDefinitionCylinder* expr,string key)
        {
            INode[] index = new INode[5];
            HN_DblExpression_Mapper dblMapper = new HN_DblExpression_Mapper();
          
                {
                    string value = StringHelper.SStringMemberToString(expr->CoordinateSystemName());
                    index[0] = new LeafNode(key + "HN_Point3DDefinitionCylinder_Mapper" + "coorName", "Coordinate system name", value);
                }
                {
                    string vertorType;
                    // A vector type of 0 shows as "Point", and any other value as "Direction". The
                    // leaf keeps the raw value as its object.
                    if (*expr->VectorType() == 0)
                    {
                        vertorType = "Point";
                    }
                    else
                    {
                        vertorType = "Direction";
                    }
                    index[1] = new LeafNode(key + "HN_Point3DDefinitionCylinder_Mapper" + "vectorType", "Vector type", *expr->VectorType(), vertorType);
                }
                // The label is "Radius" followed directly by the expression's text from
                // H_String.FromExpression.
                index[2] = new CompositeNode(key + "HN_Point3DDefinitionCylinder_Mapper" + "radius", "Radius" + new string(H_String.Buffer(H_String.FromExpression((H_ValueExpression*)expr->RadiusExpression()))), dblMapper.GetComposite(expr->RadiusExpression(), key + "HN_Point3DDefinitionCylinder_Mapper" + "radius"));
                index[3] = new CompositeNode(key + "HN_Point3DDefinitionCylinder_Mapper" + "phi", "Phi" + new string(H_String.Buffer(H_String.FromExpression((H_ValueExpression*)expr->PhiExpression()))), dblMapper.GetComposite(expr->PhiExpression(), key + "HN_Point3DDefinitionCylinder_Mapper" + "phi"));
                {
                    string height = "height";
                    // The height expression is keyed by "height". Unlike radius and phi, its label
                    // carries no expression text.
                    index[4] = new CompositeNode(key + "HN_Point3DDefinitionCylinder_Mapper" + height, "Delta", dblMapper.GetComposite(expr->HeightExpression(), key + "HN_Point3DDefinitionCylinder_Mapper" + "height"));
                }
                

            return index;
            
        }
        
    }
}
