// GlmSharp replacement (stubs/GlmSharp): 4-component float vector (points, planes, colours), only the members the callers use.
using System;

namespace GlmSharp
{
    [Serializable]
    public struct vec4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public vec4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public vec4(float v) : this(v, v, v, v) { }
        public vec4(vec3 xyz, float w) : this(xyz.x, xyz.y, xyz.z, w) { }

        public vec3 xyz => new vec3(x, y, z);
    }
}
