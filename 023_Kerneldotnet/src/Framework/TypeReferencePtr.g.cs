using Welnevan.Serialization.Attributes;
using Kernel.dotnet;

namespace Kernel.dotnet.Framework
{
	public class TypeReferencePtr : ClippableNode
	{
		[Skip]
		private string name;

		[Skip]
		private string description;

		[Skip]
		private string idCode;

		[Skip]
		private int subType;

		[Skip]
		private M_Error errors;

		[Skip]
		private bool isEditable;

		public string Name => name;

		public string Description => description;

		public string IDcode => idCode;

		public int SubType => subType;

		public M_Error Errors => errors;

		public bool Editable => isEditable;

		public unsafe bool IsUsed
		{
			get
			{
				return Module1.fki(pointer);
			}
			set
			{
				Module1.fkj(pointer, value);
			}
		}
	}
}
