using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A dimension line between two points of the scene, with the dimensioning data it stands for.
    /// </summary>
    public class Dimension : GraphElement
    {
        public unsafe Dimension(vec3 start, vec3 end)
            : this(null, start, end, new vec3(0f), 0f)
        {
        }

        /// <summary>
        /// A dimension of the data between start and end, drawn at the offset along the direction.
        /// </summary>
        public unsafe Dimension(object data, vec3 start, vec3 end, vec3 direction, float offset)
            : base(Module1.Dimension_New(start, end, direction, offset))
        {
            this.data = data;
            Start = start;
            End = end;
        }

        public object data;

        /// <summary>
        /// The lock symbol shown on the dimension, if any.
        /// </summary>
        public DimensionLock TargetDimensionLock { get; set; }

        public vec3 Start { get; }

        public vec3 End { get; }

        /// <summary>
        /// The framework face the dimension belongs to.
        /// </summary>
        public object Face { get; set; }

        public bool IsItem { get; set; }

        public bool IsGlobal { get; set; }

        public bool IsVertical { get; set; }

        public bool IsFictive { get; set; }

        public bool IsLocked { get; set; }

        public int SashIndex { get; set; }

        public vec3 OverlapStart { get; set; }

        public vec3 OverlapEnd { get; set; }

        /// <summary>
        /// The largest size of the dimension's text.
        /// </summary>
        public unsafe float MaxSize
        {
            set { Module1.Dimension_SetMaxSize((global::SceneGraph.GraphElement*)ToPointer(), value); }
        }
    }
}
