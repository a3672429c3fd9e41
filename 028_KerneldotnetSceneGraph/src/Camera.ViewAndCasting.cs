using System.Collections.Generic;
using System.Drawing;
using GlmSharp;
using Kernel.dotnet.SceneGraph.Picking;

namespace Kernel.dotnet.SceneGraph
{
    public partial class Camera
    {
        /// <summary>
        /// A camera for a view of the given size, looking at the vision center from the distance,
        /// turned by the two angles (radians).
        /// </summary>
        public unsafe Camera(float width, float height, vec3 visionCenter, float distFromVisionCenter, float angleX, float angleZ)
            : base((HP_Blob*)Module1.Camera_New(width, height, visionCenter, distFromVisionCenter, angleX, angleZ))
        {
        }

        public unsafe vec3 VisionCenter
        {
            get { return Module1.Camera_GetVisionCenter(pCamera); }
            set { Module1.Camera_SetVisionCenter(pCamera, value); }
        }

        public unsafe float DistFromVisionCenter
        {
            get { return Module1.Camera_GetDistFromVisionCenter(pCamera); }
            set { Module1.Camera_SetDistFromVisionCenter(pCamera, value); }
        }

        public unsafe vec3 LookDirection
        {
            get { return Module1.Camera_GetLookDirection(pCamera); }
            set { Module1.Camera_SetLookDirection(pCamera, value); }
        }

        public unsafe vec3 Position
        {
            get { return Module1.Camera_Position(pCamera); }
        }

        /// <summary>
        /// Whether the view slides over the grid instead of turning.
        /// </summary>
        public unsafe bool GridSlide
        {
            get { return Module1.Camera_GetGridSlide(pCamera); }
            set { Module1.Camera_SetGridSlide(pCamera, value); }
        }

        public unsafe mat4 ViewMatrix
        {
            get { return Module1.Camera_ViewMatrix(pCamera); }
        }

        public unsafe mat4 ProjectionMatrix
        {
            get { return Module1.Camera_ProjectionMatrix(pCamera); }
        }

        public unsafe void Pan(vec2 from, vec2 to)
        {
            Module1.Camera_Pan(pCamera, from, to);
        }

        public unsafe void Rotate(vec2 from, vec2 to)
        {
            Module1.Camera_Rotate(pCamera, from, to);
        }

        /// <summary>
        /// The point of the view where the scene point is seen.
        /// </summary>
        public unsafe vec2 ProjectToViewport(vec3 point)
        {
            return Module1.Camera_ProjectToViewport(pCamera, point);
        }

        /// <summary>
        /// The ray from the camera through the point of the view.
        /// </summary>
        public unsafe Ray Cast(Point point)
        {
            return new Ray(Module1.Camera_CastOrigin(pCamera, point.X, point.Y), Module1.Camera_CastDirection(pCamera, point.X, point.Y));
        }

        /// <summary>
        /// The pick volume from the camera through the rectangle between the points of the view.
        /// </summary>
        public unsafe Pyramid Cast(Point start, Point end)
        {
            return new Pyramid(Module1.Camera_CastPyramid(pCamera, start.X, start.Y, end.X, end.Y));
        }

        /// <summary>
        /// The section in the scene between the points of the view, on the vision plane.
        /// </summary>
        public Section CastSection(Point start, Point end)
        {
            Ray first = Cast(start);
            Ray second = Cast(end);
            return new Section(first.Origin + first.Direction, second.Origin + second.Direction);
        }

        /// <summary>
        /// The plane through the section between the points of the view and the view direction.
        /// </summary>
        public Plane3D CastPlane3D(Point start, Point end)
        {
            Section section = CastSection(start, end);
            vec3 normal = vec3.Cross(section.End - section.Start, Cast(start).Direction);
            return new Plane3D(section.Start, normal);
        }

        /// <summary>
        /// Frames the elements in the view.
        /// </summary>
        public unsafe void Focus(Scene scene, List<GraphElement> elements)
        {
            void*[] natives = new void*[elements.Count];
            for (int i = 0; i < natives.Length; i++)
            {
                natives[i] = elements[i].ToPointer();
            }
            fixed (void** list = natives)
            {
                Module1.Camera_FocusElements(pCamera, scene.ToPointer(), list, natives.Length);
            }
        }
    }
}
