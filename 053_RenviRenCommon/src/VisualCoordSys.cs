/*
 * Builds a coordinate-axes marker as a single VisualObject made of three square bars, each 300
 * long. The bars are coloured red, green and blue for the x, y and z axes. The constructor sets up
 * the materials first because CreateObject reads them, then excludes the object from edge
 * detection.
 */
using System;
using System.Collections.Generic;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;

namespace RenviRen.Common
{
    public class VisualCoordSys
    {
        readonly VisualMaterial _xAxisMaterial;
        readonly VisualMaterial _yAxisMaterial;
        readonly VisualMaterial _zAxisMaterial;

        public VisualObject Object { get; private set; }
        public VisualCoordSys()
        {
            // Red diffuse colour with opaque alpha; specular is 100/255 ≈ 0.39 per channel, with
            // power 2.
            _xAxisMaterial = new VisualMaterial
            {
                Alpha = 1.0f,
                DiffuseColor = new Vect3F(1, 0, 0),
                EmissiveColor = new Vect3F(0, 0, 0),
                SpecularColor = new Vect3F(100 / 255f, 100 / 255f, 100 / 255f),
                SpecularPower = 2.0f
            };

            // Starts from Clone of the x material, so alpha and specular settings match, and
            // overrides only the diffuse colour; the z material is made the same way.
            _yAxisMaterial = _xAxisMaterial.Clone();
            _yAxisMaterial.DiffuseColor = new Vect3F(0.0f, 1.0f, 0.0f);

            _zAxisMaterial = _xAxisMaterial.Clone();
            _zAxisMaterial.DiffuseColor = new Vect3F(0.0f, 0.0f, 1.0f);

            Object = CreateObject();
            Object.ParticipatesInEdgeDetection = false;
        }
        private VisualObject CreateObject()
        {
            VisualObject obj = new VisualObject();

            // A 40 by 40 square centred on the origin, with an empty hole list.
            ProfileShape profile = new ProfileShape(
                new Loop(
                new List<Vect2> { 
                    new Vect2(-20, -20), 
                    new Vect2( 20, -20), 
                    new Vect2(20, 20),
                    new Vect2(-20, 20) }),
                new Loop[0]);

            // The z bar stays unrotated, while the y and x bars are turned a quarter turn (π/2)
            // about X and Y respectively.
            Prism prism1 = new Prism(profile, 300, new IVisualMaterial[] { _zAxisMaterial });
            Prism prism2 = new Prism(profile, 300, new IVisualMaterial[] { _yAxisMaterial });
            prism2.Transform.RotationAxis = Vect3.UnitX;
            prism2.Transform.RotationAngle = Math.PI / 2;
            Prism prism3 = new Prism(profile, 300, new IVisualMaterial[] { _xAxisMaterial });
            prism3.Transform.RotationAxis = Vect3.UnitY;
            prism3.Transform.RotationAngle = Math.PI / 2;

            obj.Add(prism3);
            obj.Add(prism2);
            obj.Add(prism1);

            return obj;
        }
    }
}
