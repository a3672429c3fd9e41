using Welnevan.Serialization.Attributes;
using Kernel.dotnet;
using System.Collections.Generic;

namespace Kernel.dotnet.Framework
{
	public partial class InfillTypeReferencePtr : TypeReferencePtr
	{
		[Skip]
		private double mOffset;

		[Skip]
		private SideTypeEnum mSide;

		[Skip]
		private int mIndexPicto;

		[Skip]
		private BladeOrientationEnum mBladeOrientation;

		[Skip]
		private double mBladeStep;

		[Skip]
		private double mBladeRest;

		[Skip]
		private NodeTypeReferenceList nodeTypeReferenceList;

		[Skip]
		private EdgeTypeReferenceList edgeTypeReferenceList;

		[Skip]
		private InfillTypeReferenceList infillTypeReferenceList;

		[Skip]
		private CompositionTypeReferenceList compositionTypeReferenceList;

		[Skip]
		private bool isModelObjectValid;

		[Skip]
		private List<InfillSashOffset> m_SashOffsetList;

		[Skip]
		private bool mFrameLocked;

		public unsafe InfillTypeReferencePtr(H_FrameworkTypeReference* ptr)
			: base(ptr)
		{
			nodeTypeReferenceList = null;
			edgeTypeReferenceList = null;
			infillTypeReferenceList = null;
			mFrameLocked = false;
			isModelObjectValid = false;
			UpdateData();
		}

		public override void Release()
		{
			base.Release();
		}

		public void InvalidateModelObject()
		{
			isModelObjectValid = false;
		}

		public bool IsModelObjectValid => isModelObjectValid;

		public unsafe bool UpdateModelObject(FrameworkPtr framework, H_ErrorPtr error)
		{
			if (!isModelObjectValid)
			{
				bool isValid = Module1.gkb(pointer, (H_GenFramework*)framework.ToPointer(), error.ToPointer()) == 1;
				UpdateData();
				isModelObjectValid = isValid;
				if (!isValid)
				{
					return false;
				}
			}
			return UpdateModelObjectChildren(framework, error);
		}

		public double Offset
		{
			get
			{
				return mOffset;
			}
			set
			{
				mOffset = value;
			}
		}

		public SideTypeEnum Side
		{
			get
			{
				return mSide;
			}
			set
			{
				mSide = value;
			}
		}

		public int IndexPicto
		{
			get
			{
				return mIndexPicto;
			}
			set
			{
				mIndexPicto = value;
			}
		}

		public BladeOrientationEnum BladeOrientation
		{
			get
			{
				return mBladeOrientation;
			}
			set
			{
				mBladeOrientation = value;
			}
		}

		public double BladeStep
		{
			get
			{
				return mBladeStep;
			}
			set
			{
				mBladeStep = value;
			}
		}

		public double BladeRest
		{
			get
			{
				return mBladeRest;
			}
			set
			{
				mBladeRest = value;
			}
		}

		public EndInfillType EndType { get; set; }

		/// <summary>
		/// The model object the kernel builds from this type for one element; null when it builds
		/// none.
		/// </summary>
		public unsafe EndInfillType GenerateModelObject(FrameworkPtr framework, EndInfillTypeModelParameter parameters, ObjectId editId, H_ErrorPtr error)
		{
			var modelObject = (HM_EndInfillType*)Module1.TypeReference_GenerateModelObject(pointer, (H_GenFramework*)framework.ToPointer(), error.ToPointer());
			return modelObject == null ? null : new EndInfillType(modelObject);
		}

		public NodeTypeReferenceList NodeTypes => nodeTypeReferenceList;

		public EdgeTypeReferenceList EdgeTypes => edgeTypeReferenceList;

		public InfillTypeReferenceList InfillTypes => infillTypeReferenceList;

		public CompositionTypeReferenceList CompositionTypes => compositionTypeReferenceList;

		public List<InfillSashOffset> SashOffset => m_SashOffsetList;

		public bool FrameLocked
		{
			get
			{
				return mFrameLocked;
			}
			set
			{
				mFrameLocked = value;
			}
		}

		public override string GetTypeName()
		{
			return "InfillTypeReferencePtr";
		}
	}
}
