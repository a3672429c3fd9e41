/*
 * Keeps a cutting plane at one end of a wireframe edge as a 4x4 frame matrix whose third row is
 * the plane normal and whose fourth row is its origin. ResetBeginCutPlane or ResetEndCutPlane
 * places the frame at the edge's start or end vertex with its z axis pointing out of the edge.
 * Offsets, rotations and translations are then multiplied onto the right of the current matrix, so
 * they compose in call order.
 */
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System;
using Welnevan.Wireframe;

namespace Framework3D.Geometry
{
	public class EdgeCutPlane
	{
		private Matrix4x4 transformationMatrix;
		private HydroWireframeEdge ParentEdge;

		internal EdgeCutPlane(HydroWireframeEdge edge)
		{
			ParentEdge = edge;
		}

		public Matrix4x4 Transformation
		{
			get { return transformationMatrix; }
			set { transformationMatrix = value; }
		}

		public Plane3 CuttingPlane
		{
			get
			{
				Vect3 origin = new Vect3(transformationMatrix.m41, transformationMatrix.m42, transformationMatrix.m43);
				Vect3 normal = new Vect3(transformationMatrix.m31, transformationMatrix.m32, transformationMatrix.m33);
				return new Plane3(origin, normal);
			}
		}

		public Vect3 Origin { get { return new Vect3(transformationMatrix.m41, transformationMatrix.m42, transformationMatrix.m43); } }
		public Vect3 Normal { get { return new Vect3(transformationMatrix.m31, transformationMatrix.m32, transformationMatrix.m33); } }

		internal void ResetBeginCutPlane()
		{
			Vect3 p = ParentEdge.OrientedStartVertex.HCoords;
			// At the start vertex the normal is reversed, so both end planes face outward, away
			// from the edge.
			Reset(p, -ParentEdge.OrientedDirection);
		}

		internal void ResetEndCutPlane()
		{
			Vect3 p = ParentEdge.OrientedEndVertex.HCoords;
			Reset(p, ParentEdge.OrientedDirection);
		}

		private void Reset(Vect3 p, Vect3 d)
		{
			Vect3 vx, vy;
			Vect3 vz = d;
			vz.Normalize();
			Vect3 helpvector;
			// When the direction is nearly parallel to world Z, world X serves as the helper so
			// the cross product cannot degenerate; for example, vz = (0,0,1) gives vx = (0,-1,0)
			// and vy = (1,0,0), a right-handed orthonormal frame.
			if (Vect3.Cross(vz, Vect3.UnitZ).Length < 0.00001)
			{
				helpvector = new Vect3(1.0, 0.0, 0.0);
			}
			else
			{
				helpvector = new Vect3(0.0, 0.0, 1.0);
			}
			vx = Vect3.Cross(helpvector, vz);
			vx.Normalize();
			vy = Vect3.Cross(vz, vx);
			vy.Normalize();
			transformationMatrix = Matrix4x4.CreateTransform(vx, vy, vz, p);
		}

		internal void AddOffset(double calculatedOffset, Vect3 vecDir)
		{
			Matrix4x4 m;
			Vect3 vecTr = GetZVector(transformationMatrix);
			// The offset moves along the plane's own normal, against vecDir when the normal agrees
			// with it and along vecDir otherwise.
			if (Vect3.Dot(vecTr, vecDir) > 0)
			{
				m = Matrix4x4.CreateTranslation(-calculatedOffset * vecTr);
			}
			else
			{
				m = Matrix4x4.CreateTranslation(+calculatedOffset * vecTr);
			}
			transformationMatrix = transformationMatrix * m;
		}

		internal void AddRotation(Matrix4x4 RotationMatrix)
		{
			transformationMatrix = transformationMatrix * RotationMatrix;
		}

		internal void AddTranslation(Vect3 translation)
		{
			Matrix4x4 m = Matrix4x4.CreateTranslation(translation);
			transformationMatrix = transformationMatrix * m;
		}

		public static Vect3 GetZVector(Matrix4x4 tr)
		{
			Vect3 v;
			v.x = tr.m31;
			v.y = tr.m32;
			v.z = tr.m33;
			return v;
		}
	}
}
