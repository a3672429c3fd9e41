/*
 * Builds a tree of length-prefixed binary records and serializes it with a BinaryWriter. Each
 * chunk holds a 16-bit ID and a 32-bit length. The length covers the 6-byte header, the chunk's
 * own data and every nested chunk. Each chunk links to one child, its next sibling and its parent,
 * and several children hang off one parent as a sibling chain that starts at the child.
 * CalculateLength walks these links and adds each finished length into the parent. Write then
 * emits a chunk's header and data, its child subtree and its following siblings, depth first, so
 * the tree must be fully linked and measured before bytes are written.
 */
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.ImportExport
{
  /// <summary>
  /// Base record; with no data of its own it writes just the 6-byte header (ushort ID, uint length)
  /// followed by its child and sibling chains, and subclasses add their payload both to the length
  /// and to Write.
  /// </summary>
  class Chunk
  {
    /// <summary>
    /// Set once CalculateLength has run and cleared by AddChild, so the Length getter measures
    /// lazily on first use.
    /// </summary>
    bool mIsValidLength;
    protected ushort mID;
    /// <summary>
    /// Byte count of this chunk including header and all descendants; CalculateLength adds into it,
    /// starting from zero.
    /// </summary>
    protected uint mLength;
    protected Chunk mChild;
    protected Chunk mSibling;
    protected Chunk mParent;
    /// <summary>
    /// Reading this on an unmeasured chunk runs CalculateLength for it, its descendants and its
    /// following siblings.
    /// </summary>
    internal uint Length { get { return mIsValidLength ? mLength : CalculateLength(); } }
    internal string Name { get { return mName; } }
    internal Chunk Parent { get { return mParent; } set { mParent = value; } }

    /// <summary>
    /// Stays empty for chunks built from a raw number; only the ChunkType constructor fills it,
    /// from the enum member's name.
    /// </summary>
    private string mName = "";
    private MemoryStream pStream = new MemoryStream();

    public Chunk(ushort pId)
    {
      mID = pId;
    }

    public Chunk(Export3DS.ChunkType pID)
    {
      mID = (ushort)pID;
      mName = System.Enum.GetName(typeof(Export3DS.ChunkType), pID);
    }

    /// <summary>
    /// The cast keeps only the low 16 bits of the int, so 0x14100 becomes 0x4100.
    /// </summary>
    public Chunk(int pID)
    {
      mID = (ushort)pID;
    }

    /// <summary>
    /// Replaces any earlier child, since only one child link is kept; further children must be
    /// chained with AddSibling on this child. Clearing the flag makes the next Length read measure
    /// again.
    /// </summary>
    public void AddChild(Chunk pChunk)
    {
      mChild = pChunk;
      mChild.Parent = this;
      mIsValidLength = false;
    }

    /// <summary>
    /// Gives the new sibling this chunk's current parent, so this chunk should already be linked
    /// under its parent; otherwise the sibling's length is added to no parent.
    /// </summary>
    public void AddSibling(Chunk pChunk)
    {
      mSibling = pChunk;
      mSibling.Parent = Parent;
    }

    /// <summary>
    /// Adds the 6-byte header, measures the child subtree (whose lengths flow into this chunk
    /// through the child's parent link), adds the finished total to the parent, then moves on to
    /// the sibling. Subclasses add their data size first and then call this. Example: a chunk whose
    /// only child is a 3-byte color chunk gets 6 + (6 + 3) = 15.
    /// </summary>
    protected virtual uint CalculateLength()
    {
      mLength += 6;

      // Must run before the parent update below, so this chunk's total already includes its
      // children when it is added to the parent.
      if (mChild != null)
      {
        mChild.CalculateLength();
      }

      if (mParent != null)
      {
        mParent.mLength += mLength;
      }

      // Siblings are measured after this chunk; each adds itself to the parent they share.
      if (mSibling != null)
      {
        mSibling.CalculateLength();
      }

      mIsValidLength = true;

      return mLength;
    }

    /// <summary>
    /// Writes the header through Length, which measures the tree here if needed, then the child
    /// subtree so its bytes lie inside this chunk's span, then the siblings after it.
    /// </summary>
    public virtual void Write(BinaryWriter pWriter)
    {
      pWriter.Write(mID);
      pWriter.Write(Length);

      if (mChild != null)
      {
        mChild.Write(pWriter);
      }

      if (mSibling != null)
      {
        mSibling.Write(pWriter);
      }
    }
  }

  /// <summary>
  /// Chunk whose data is a zero-terminated UTF-8 string.
  /// </summary>
  class ChunkWithText : Chunk
  {
    string mObjectName = string.Empty;

    public ChunkWithText(Export3DS.ChunkType pId, string pObjectName)
      : base(pId)
    {
      mObjectName = pObjectName;
    }

    protected override uint CalculateLength()
    {
      // Adds the UTF-8 byte count plus the terminating zero, for example "Box" gives 4 bytes.
      // This matches the bytes that Write produces.
      mLength += (uint)(System.Text.Encoding.UTF8.GetByteCount(mObjectName) + 1);

      base.CalculateLength();

      return mLength;
    }
    
    /// <summary>
    /// Uses mLength directly rather than Length, so this chunk must already have been measured, for
    /// example through an ancestor's Length read.
    /// </summary>
    public override void Write(BinaryWriter pWriter)
    {
      pWriter.Write(mID);
      pWriter.Write(mLength);

      char[] temp = new char[mObjectName.Length + 1];

      for (int i = 0; i < mObjectName.Length; i++)
      {
        temp[i] = mObjectName[i];
      }

      temp[mObjectName.Length] = '\0';

      // These characters are encoded as UTF-8, whatever the writer's own encoding is.
      pWriter.Write(System.Text.Encoding.UTF8.GetBytes(temp));

      if (mChild != null)
      {
        mChild.Write(pWriter);
      }

      if (mSibling != null)
      {
        mSibling.Write(pWriter);
      }
    }

  }

  /// <summary>
  /// Chunk holding a vertex count and x, y, z floats for each vertex.
  /// </summary>
  class ChunkMeshVertices : Chunk
  {
    ushort mNumberOfVertices;
    private List<float> mVertices = new List<float>();

    public ChunkMeshVertices(Export3DS.ChunkType pId)
      : base(pId)
    {
    }

    /// <summary>
    /// Appends to the stored floats and recomputes the count from all of them; three floats make
    /// one vertex, a remainder is left out of the count, and the cast to ushort keeps only the low
    /// 16 bits.
    /// </summary>
    public void AddVertices(IEnumerable<float> pVertices)
    {
      mVertices.AddRange(pVertices);
      mNumberOfVertices = (ushort)(mVertices.Count / 3);
    }

    /// <summary>
    /// Two bytes for the count plus 12 per vertex; four vertices give 2 + 48 = 50, and 56 with the
    /// header.
    /// </summary>
    protected override uint CalculateLength()
    {
      mLength += 2 + (uint)(mNumberOfVertices * (3 * 4));
      base.CalculateLength();

      return mLength;
    }

    /// <summary>
    /// Like the other data chunks, writes mLength directly and needs a prior measure; the count is
    /// followed by every stored float in order.
    /// </summary>
    public override void Write(BinaryWriter pWriter)
    {
      pWriter.Write(mID);
      pWriter.Write(mLength);
      pWriter.Write(mNumberOfVertices);
      foreach (float mVertex in mVertices)
      {
        pWriter.Write(mVertex);
      }

      if (mChild != null)
      {
        mChild.Write(pWriter);
      }

      if (mSibling != null)
      {
        mSibling.Write(pWriter);
      }
    }
  }

  /// <summary>
  /// Same layout as the vertex chunk but with two floats per entry.
  /// </summary>
  class ChunkMeshTexCoords : Chunk
  {
    ushort mNumberOfVertices;
    /// <summary>
    /// Setting this changes only the written count and the computed length, not the stored floats.
    /// </summary>
    public ushort NumberOfVertices
    {
      get { return mNumberOfVertices; }
      set { mNumberOfVertices = value; }
    }
    private List<float> mVertices = new List<float>();

    public ChunkMeshTexCoords(Export3DS.ChunkType pId)
      : base(pId)
    {
    }

    public void AddVertices(IEnumerable<float> pVertices)
    {
      mVertices.AddRange(pVertices);
      mNumberOfVertices = (ushort)(mVertices.Count / 2);
    }

    protected override uint CalculateLength()
    {
      // Two bytes for the count plus 8 per entry; 10 entries give 82 bytes before the header.
      mLength += 2 + (uint)(mNumberOfVertices * (2 * 4));
      base.CalculateLength();

      return mLength;
    }

    public override void Write(BinaryWriter pWriter)
    {
      pWriter.Write(mID);
      pWriter.Write(mLength);
      pWriter.Write(mNumberOfVertices);

      foreach (float mVertex in mVertices)
      {
        pWriter.Write(mVertex);
      }

      if (mChild != null)
      {
        mChild.Write(pWriter);
      }

      if (mSibling != null)
      {
        mSibling.Write(pWriter);
      }
    }
  }

  /// <summary>
  /// Chunk carrying twelve floats of a 4x4 matrix: the first three entries of each of its four
  /// rows, row by row.
  /// </summary>
  class ChunkMeshLocal : Chunk
  {
    public Matrix4F Transformation { get; private set; }

    public ChunkMeshLocal(Export3DS.ChunkType pId, Matrix4F transformation)
      : base(pId)
    {
      this.Transformation = transformation;
    }

    protected override uint CalculateLength()
    {
      // Assigns the 48 bytes of the twelve floats, so the count starts afresh here before base
      // adds the header and children.
      mLength = 12 * 4;
      base.CalculateLength();

      return mLength;
    }

    public override void Write(BinaryWriter pWriter)
    {
      pWriter.Write(mID);
      pWriter.Write(mLength);

      pWriter.Write(Transformation.m11);
      pWriter.Write(Transformation.m12);
      pWriter.Write(Transformation.m13);
      pWriter.Write(Transformation.m21);
      pWriter.Write(Transformation.m22);
      pWriter.Write(Transformation.m23);
      pWriter.Write(Transformation.m31);
      pWriter.Write(Transformation.m32);
      pWriter.Write(Transformation.m33);
      pWriter.Write(Transformation.m41);
      pWriter.Write(Transformation.m42);
      pWriter.Write(Transformation.m43);

      if (mChild != null)
      {
        mChild.Write(pWriter);
      }

      if (mSibling != null)
      {
        mSibling.Write(pWriter);
      }
    }
  }

  /// <summary>
  /// Chunk listing triangles, each as three ushort indices and a flag.
  /// </summary>
  class ChunkMeshFaces : Chunk
  {
    internal List<Face3ds> Indices
    {
      get { return mIndices; }
      set { mIndices = value; }
    }
    private List<Face3ds> mIndices = new List<Face3ds>();

    public ChunkMeshFaces(Export3DS.ChunkType pId)
      : base(pId)
    {
    }

    /// <summary>
    /// The face count is the list count cast to ushort, keeping only its low 16 bits.
    /// </summary>
    public override void Write(BinaryWriter pWriter)
    {
      pWriter.Write(mID);
      pWriter.Write(mLength);
      pWriter.Write((ushort)mIndices.Count);

      foreach (Face3ds face in mIndices)
      {
        pWriter.Write(face.p1);
        pWriter.Write(face.p2);
        pWriter.Write(face.p3);
        pWriter.Write(face.flag);
      }

      if (mChild != null)
      {
        mChild.Write(pWriter);
      }

      if (mSibling != null)
      {
        mSibling.Write(pWriter);
      }
    }

    protected override uint CalculateLength()
    {
      // Face3ds is four ushorts, 8 bytes, so 10 faces give 2 + 80 = 82 data bytes.
      mLength += (uint)(2 + mIndices.Count * Marshal.SizeOf(typeof(Face3ds)));
      base.CalculateLength();

      return mLength;
    }
  }

  /// <summary>
  /// Chunk naming a material and listing the indices of the faces that use it.
  /// </summary>
  class ChunkFaceMaterial : Chunk
  {
    ushort mNumberofFaces;
    List<int> mFaceIndices;
    string mMaterialName = string.Empty;

    public ChunkFaceMaterial(Export3DS.ChunkType pId, string pMaterialName)
      : base(pId)
    {
      mMaterialName = pMaterialName;
    }

    /// <summary>
    /// Stores the caller's list itself and takes its count at this point; each index is later
    /// written as a ushort.
    /// </summary>
    public void AddIndices(List<int> pFaceIndices)
    {
      mFaceIndices = pFaceIndices;
      mNumberofFaces = (ushort)mFaceIndices.Count;
    }

    protected override uint CalculateLength()
    {
      // Name bytes plus terminator, a 2-byte count and 2 bytes per face; "Red" with 5 faces gives
      // 3 + 1 + 2 + 10 = 16 before the header.
      mLength += (uint)(System.Text.Encoding.UTF8.GetByteCount(mMaterialName) + 1 + 2) + mNumberofFaces * 2u;
      base.CalculateLength();

      return mLength;
    }

    public override void Write(BinaryWriter pWriter)
    {
      // Without indices only the header, child and siblings are written, through the base Write.
      if (mFaceIndices == null)
      {
        base.Write(pWriter);
      }
      else
      {

        pWriter.Write(mID);
        pWriter.Write(mLength);

        char[] temp = new char[mMaterialName.Length + 1];

        for (int i = 0; i < mMaterialName.Length; i++)
        {
          temp[i] = mMaterialName[i];
        }

        temp[mMaterialName.Length] = '\0';

        pWriter.Write(System.Text.Encoding.UTF8.GetBytes(temp));

        pWriter.Write(mNumberofFaces);

        foreach (int mFaceIndex in mFaceIndices)
        {
          // The cast keeps the low 16 bits of each index.
          ushort wordFaceIndex = (ushort)mFaceIndex;
          pWriter.Write(wordFaceIndex);
        }

        if (mChild != null)
        {
          mChild.Write(pWriter);
        }

        if (mSibling != null)
        {
          mSibling.Write(pWriter);
        }
      }
    }
  }

  /// <summary>
  /// Chunk with a color as three bytes, red, green, blue; alpha is not written.
  /// </summary>
  class ChunkColor24Bit : Chunk
  {
    public Color Color
    {
      get { return mColor; }
      set { mColor = value; }
    }
    /// <summary>
    /// Color.Empty has zero components, so an unset color writes three zero bytes.
    /// </summary>
    private Color mColor = Color.Empty;

    public ChunkColor24Bit(Export3DS.ChunkType pId)
      : base(pId)
    {
    }

    protected override uint CalculateLength()
    {
      mLength += 3;
      base.CalculateLength();

      return mLength;
    }

    public override void Write(BinaryWriter pWriter)
    {
      pWriter.Write(mID);
      pWriter.Write(mLength);

      pWriter.Write(Color.R);
      pWriter.Write(Color.G);
      pWriter.Write(Color.B);

      if (mChild != null)
      {
        mChild.Write(pWriter);
      }

      if (mSibling != null)
      {
        mSibling.Write(pWriter);
      }
    }
  }

  /// <summary>
  /// Chunk with a start and end frame as two uints, 8 bytes, set to 0 and 100 in the constructor
  /// with no member to change them.
  /// </summary>
  class ChunkStartEndFrames : Chunk
  {
    uint dwStartFrame;
    uint dwEndFrame;

    public ChunkStartEndFrames(Export3DS.ChunkType pId)
      : base(pId)
    {
      dwStartFrame = 0;
      dwEndFrame = 100;
    }

    protected override uint CalculateLength()
    {
      mLength += 4 + 4;
      base.CalculateLength();

      return mLength;
    }

    public override void Write(BinaryWriter pWriter)
    {
      pWriter.Write(mID);
      pWriter.Write(mLength);
      pWriter.Write(dwStartFrame);
      pWriter.Write(dwEndFrame);

      if (mChild != null)
      {
        mChild.Write(pWriter);
      }

      if (mSibling != null)
      {
        mSibling.Write(pWriter);
      }
    }
  }

  /// <summary>
  /// Chunk with three floats, 12 bytes; x, y and z have no setter, so they keep their default of
  /// zero.
  /// </summary>
  class ChunkAnimPivot : Chunk
  {
    float x;
    float y;
    float z;

    public ChunkAnimPivot(Export3DS.ChunkType pId)
      : base(pId)
    {
    }

    protected override uint CalculateLength()
    {
      mLength += 3 * 4;
      base.CalculateLength();

      return mLength;
    }

    public override void Write(BinaryWriter pWriter)
    {
      pWriter.Write(mID);
      pWriter.Write(mLength);
      pWriter.Write(x);
      pWriter.Write(y);
      pWriter.Write(z);

      if (mChild != null)
      {
        mChild.Write(pWriter);
      }

      if (mSibling != null)
      {
        mSibling.Write(pWriter);
      }
    }
  }

  /// <summary>
  /// Adds no data of its own, so its length is the header plus its children and it is written the
  /// same way as Chunk.
  /// </summary>
  class ChunkAnimTransformation : Chunk
  {
    public ChunkAnimTransformation(Export3DS.ChunkType pId)
      : base(pId)
    {
    }

    protected override uint CalculateLength()
    {
      base.CalculateLength();

      return mLength;
    }

    public override void Write(BinaryWriter pWriter)
    {
      base.Write(pWriter);
    }
  }

  /// <summary>
  /// Chunk with one ushort value, 2 data bytes.
  /// </summary>
  class ChunkIntPercentage : Chunk
  {
    ushort mPercentage;
    public ushort Percentage
    {
      get { return mPercentage; }
      set { mPercentage = value; }
    }

    public ChunkIntPercentage(Export3DS.ChunkType pId)
      : base(pId)
    {
    }

    protected override uint CalculateLength()
    {
      mLength += 2;
      base.CalculateLength();

      return mLength;
    }

    public override void Write(BinaryWriter pWriter)
    {
      pWriter.Write(mID);
      pWriter.Write(mLength);
      pWriter.Write(mPercentage);

      if (mChild != null)
      {
        mChild.Write(pWriter);
      }

      if (mSibling != null)
      {
        mSibling.Write(pWriter);
      }
    }
  }

  /// <summary>
  /// Chunk with one float value, 4 data bytes.
  /// </summary>
  class ChunkFloatPercentage : Chunk
  {
    float mPercentage;
    public float Percentage
    {
      get { return mPercentage; }
      set { mPercentage = value; }
    }

    public ChunkFloatPercentage(Export3DS.ChunkType pId)
      : base(pId)
    {
    }

    protected override uint CalculateLength()
    {
      mLength += 4;
      base.CalculateLength();

      return mLength;
    }

    public override void Write(BinaryWriter pWriter)
    {
      pWriter.Write(mID);
      pWriter.Write(mLength);
      pWriter.Write(mPercentage);

      if (mChild != null)
      {
        mChild.Write(pWriter);
      }

      if (mSibling != null)
      {
        mSibling.Write(pWriter);
      }
    }
  }
}
