using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using Kernel.dotnet;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.Framework
{
	public partial class EdgeTypeReferencePtr : TypeReferencePtr
	{
		private EdgeAngleTypeEnum mEdgeAngleType;

		private double mEdgeDefaultAngle;

		[Skip]
		private PositionEnum alignementEdgeR;

		[Skip]
		private PositionEnum alignementEdgeL;

		[Skip]
		private double minOffsetInsertLineL;

		[Skip]
		private double minOffsetInsertLineR;

		[Skip]
		private PositionEnum alignementInfillR;

		[Skip]
		private PositionEnum alignementInfillL;

		[Skip]
		private bool isModelObjectValid;

		public unsafe EdgeTypeReferencePtr(H_FrameworkTypeReference* ptr)
			: base(ptr)
		{
			isModelObjectValid = false;
			mEdgeAngleType = EdgeAngleTypeEnum.Undefined;
			UpdateData();
		}

		public void InvalidateModelObject()
		{
			isModelObjectValid = false;
		}

		public bool IsModelObjectValid => isModelObjectValid;

		public unsafe bool UpdateModelObject(FrameworkPtr framework, H_ErrorPtr error)
		{
			bool result = true;
			if (!isModelObjectValid)
			{
				result = (Module1.gkb(pointer, (H_GenFramework*)framework.ToPointer(), error.ToPointer()) == 1);
				UpdateData();
				isModelObjectValid = result;
			}
			return result;
		}

		public EdgeAngleTypeEnum EdgeAngleType
		{
			get
			{
				return mEdgeAngleType;
			}
			set
			{
				mEdgeAngleType = value;
			}
		}

		public double EdgeDefaultAngle
		{
			get
			{
				return mEdgeDefaultAngle;
			}
			set
			{
				mEdgeDefaultAngle = value;
			}
		}

		public PositionEnum AlignementEdgeR
		{
			get
			{
				return alignementEdgeR;
			}
			set
			{
				alignementEdgeR = value;
			}
		}

		public PositionEnum AlignementEdgeL
		{
			get
			{
				return alignementEdgeL;
			}
			set
			{
				alignementEdgeL = value;
			}
		}

		public double MinOffsetInsertLineR
		{
			get
			{
				return minOffsetInsertLineR;
			}
			set
			{
				minOffsetInsertLineR = value;
			}
		}

		public double MinOffsetInsertLineL
		{
			get
			{
				return minOffsetInsertLineL;
			}
			set
			{
				minOffsetInsertLineL = value;
			}
		}

		public PositionEnum AlignementInfillR
		{
			get
			{
				return alignementInfillR;
			}
			set
			{
				alignementInfillR = value;
			}
		}

		public PositionEnum AlignementInfillL
		{
			get
			{
				return alignementInfillL;
			}
			set
			{
				alignementInfillL = value;
			}
		}

		public EndEdgeType EndType { get; set; }

		/// <summary>
		/// The model object the kernel builds from this type for one element; null when it builds
		/// none.
		/// </summary>
		public unsafe EndEdgeType GenerateModelObject(FrameworkPtr framework, EndEdgeTypeModelParameter parameters, ObjectId editId, H_ErrorPtr error)
		{
			var modelObject = (HM_EndEdgeType*)Module1.TypeReference_GenerateModelObject(pointer, (H_GenFramework*)framework.ToPointer(), error.ToPointer());
			return modelObject == null ? null : new EndEdgeType(modelObject);
		}

		public void findDeltaRadius(ref DoubleVect2 a)
		{
			DoubleVect2 doubleVect = new DoubleVect2();
			doubleVect.radius = 0.0;
			Vect2 vect = new Vect2(0.0, 0.0);
			doubleVect.delta = vect;
			a = new DoubleVect2(doubleVect);
		}

		public override string GetTypeName()
		{
			return "EdgeTypeReferencePtr";
		}
	}
}
