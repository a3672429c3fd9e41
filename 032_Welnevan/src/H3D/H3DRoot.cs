/*
 * Top-level object the formatter writes after the header: the proxy graph plus its attachments.
 */
using System;

namespace Welnevan.H3D
{
    [Serializable]
    internal class H3DRoot
    {
        public IH3DProxy Data;
        public AttachmentCollection Attachments;
    }
}
