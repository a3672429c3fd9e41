/*
 * Maps drawing records from node trees and derives node IDs by SHA-1 hashing the contents of a
 * memory buffer.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    /// <summary>
    /// Hashes the first size bytes of the writer's buffer and appends each hash byte as uppercase
    /// hex without padding, so 0x0A adds "A" and 0x3F adds "3F". The string begins with one space
    /// per hash byte, which is 20 spaces for SHA-1.
    /// </summary>
    internal static unsafe string __GenerateNodeID(HN_Drawing_Mapper* @this, uint size, H_MemoryBufferWriter* buff)
    {
      byte[] rgbBuff = new byte[(int) size];
      IntPtr bufferPointer = new IntPtr((void*) __MemoryBufferWriter_Get_Buff(buff));
      Marshal.Copy(bufferPointer, rgbBuff, 0, (int) size);
      byte[] hash = new SHA1CryptoServiceProvider().ComputeHash(rgbBuff);
      string nodeId = new string(' ', hash.Length);
      int index = 0;
      if (0 < hash.Length)
      {
        do
        {
          string extendedId = nodeId + hash[index].ToString("X");
          nodeId = extendedId;
          ++index;
        }
        while (index < hash.Length);
      }
      return nodeId;
    }

    internal static unsafe void __ToObject(HN_Drawing_Mapper* @this, H_Drawing* drawing, INode node)
    {
      // The drawing is initialized before the assignment copies in the drawing whose address the
      // leaf holds; node must be a LeafNode or the cast throws.
      __Drawing_InitData(drawing);
      IntPtr drawingPointer = ((LeafNode)node).ObjectPointer;
      __Drawing_op_assign(drawing, (H_Drawing*) drawingPointer.ToPointer());
    }

    internal static unsafe void __ToObject(HN_Drawing_Mapper* @this, H_Drawing* drawing, ICompositeNode topNode)
    {
    }

    internal static unsafe void __ToObject(HN_Drawing_Mapper* @this, H_ClampingDirection* clampingDirection, INode node)
    {
    }
}
