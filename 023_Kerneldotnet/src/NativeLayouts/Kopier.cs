/*
 * Declares fixed-size value types that stand for native C++ objects. Each one exposes static
 * SpecialName helpers that copy one instance into another, and some also have a helper that
 * destroys an instance. Every helper takes raw pointers and forwards them unchanged to a Module1
 * function. The StructLayout Size sets how many bytes each value occupies, independent of the
 * declared fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

/// <summary>
/// Size pads the struct to 48 bytes although only one 8-byte field is declared, so arrays and
/// pointer arithmetic step by 48.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
[UnsafeValueType]
public struct H_String
{
  /// <summary>
  /// The only declared field; it covers the first 8 bytes and is not read or written anywhere in
  /// this struct's code.
  /// </summary>
  private long nativeData;

  /// <summary>
  /// Copying goes through Module1.fld rather than a plain struct copy, which would duplicate only
  /// the raw bytes.
  /// </summary>
  [SpecialName]
  unsafe public static void AssignFrom(H_String* self, H_String* other) => Module1.fld(self, other);

  /// <summary>
  /// Release goes through Module1.flg; only H_String, ObjectId, H_DblExpression and H_File define
  /// this helper here.
  /// </summary>
  [SpecialName]
  unsafe public static void DestroyNative(H_String* self) => Module1.flg(self);
}
namespace NativeLayouts
{
  [NativeCppClass]
  internal struct NativeValueHolder
  {
    [SpecialName]
    unsafe public static void AssignFrom(NativeValueHolder* self, NativeValueHolder* other)
    {
    }
  }
}
namespace kernel
{
  /// <summary>
  /// CLSCompliant(false) marks the type as exposing pointer parameters, which CLS-compliant
  /// languages cannot consume.
  /// </summary>
  [CLSCompliant(false)]
  [StructLayout(LayoutKind.Sequential, Size = 24)]
  [NativeCppClass]
  public struct ObjectId
  {
    private long nativeData;

    [SpecialName]
    unsafe public static void AssignFrom(ObjectId* self, ObjectId* other) => Module1.fwp(self, other);

    [SpecialName]
    unsafe public static void DestroyNative(ObjectId* self) => Module1.ftn(self);
  }
}
/// <summary>
/// H_Point2D, H_Point3F and H_Point3D differ only in Size and in which Module1 function copies
/// them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct H_Point2D
{
  private long nativeData;

  [SpecialName]
  unsafe public static void AssignFrom(H_Point2D* self, H_Point2D* other) => Module1.flf(self, other);
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct H_Point3F
{
  private long nativeData;

  [SpecialName]
  unsafe public static void AssignFrom(H_Point3F* self, H_Point3F* other) => Module1.hao(self, other);
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct H_Point3D
{
  private long nativeData;

  [SpecialName]
  unsafe public static void AssignFrom(H_Point3D* self, H_Point3D* other) => Module1.fle(self, other);
}
[CLSCompliant(false)]
[StructLayout(LayoutKind.Sequential, Size = 112)]
[NativeCppClass]
public struct H_CsysOn3D
{
  private long nativeData;

  [SpecialName]
  unsafe public static void AssignFrom(H_CsysOn3D* self, H_CsysOn3D* other) => Module1.hat(self, other);
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct H_Bool
{
  private long nativeData;

  [SpecialName]
  unsafe public static void AssignFrom(H_Bool* self, H_Bool* other) => Module1.frv(self, other);
}
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
public struct H_ArticleId
{
  private long nativeData;

  [SpecialName]
  unsafe public static void AssignFrom(H_ArticleId* self, H_ArticleId* other) => Module1.ggk(self, other);
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct H_VelranexCompareOperator
{
  private long nativeData;

  [SpecialName]
  unsafe public static void AssignFrom(H_VelranexCompareOperator* self, H_VelranexCompareOperator* other) => Module1.gax(self, other);
}
[UnsafeValueType]
[CLSCompliant(false)]
[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
public partial struct H_DbId
{
  private long nativeData;

  [SpecialName]
  unsafe public static void AssignFrom(H_DbId* self, H_DbId* other) => Module1.flc(self, other);
}
/// <summary>
/// Size 29 with no declared fields: the struct still occupies 29 bytes, none of them reachable by
/// name from managed code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 29)]
[NativeCppClass]
internal struct H_EdgeId
{
  [SpecialName]
  unsafe public static void AssignFrom(H_EdgeId* self, H_EdgeId* other) => Module1.fwu(self, other);
}
[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct H_InfillId
{
  [SpecialName]
  unsafe public static void AssignFrom(H_InfillId* self, H_InfillId* other) => Module1.fws(self, other);
}
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 160)]
[NativeCppClass]
internal struct H_DblExpression
{
  private long nativeData;

  [SpecialName]
  unsafe public static void AssignFrom(H_DblExpression* self, H_DblExpression* other) => Module1.fwq(self, other);

  [SpecialName]
  unsafe public static void DestroyNative(H_DblExpression* self) => Module1.fwx(self);
}
/// <summary>
/// Like H_EdgeId, this is a struct without fields whose 9 bytes are reserved only by the Size
/// value.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 9)]
[NativeCppClass]
internal struct H_NodeEdgeCode
{
  [SpecialName]
  unsafe public static void AssignFrom(H_NodeEdgeCode* self, H_NodeEdgeCode* other) => Module1.fkh(self, other);
}
/// <summary>
/// A 20-byte layout with no fields; only AssignFrom is provided, so there is no managed release
/// helper.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct H_NodeId
{
  [SpecialName]
  unsafe public static void AssignFrom(H_NodeId* self, H_NodeId* other) => Module1.fwt(self, other);
}
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 120)]
[NativeCppClass]
internal struct H_File
{
  private long nativeData;

  [SpecialName]
  unsafe public static void AssignFrom(H_File* self, H_File* other) => Module1.hfc(self, other);

  [SpecialName]
  unsafe public static void DestroyNative(H_File* self) => Module1.hfb(self);
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct H_InsideOutside
{
  private long nativeData;

  [SpecialName]
  unsafe public static void AssignFrom(H_InsideOutside* self, H_InsideOutside* other) => Module1.fug(self, other);
}
