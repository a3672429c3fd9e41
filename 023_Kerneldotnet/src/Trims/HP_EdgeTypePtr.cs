using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GlmSharp;
using Kernel.dotnet.color;
using System.Windows;
namespace Kernel.dotnet.Trims
{
	public class HP_EdgeTypePtr : EdgeTypeHandle , System.IDisposable
	{
		public unsafe HP_EdgeTypePtr(HP_EdgeType* t) : base(t)
		{
		}

		/// <summary>
		/// The edge type of the permanent data with the given code, or null when there is none;
		/// the caller releases it.
		/// </summary>
		public static unsafe HP_EdgeTypePtr OpenHP(string code)
		{
			fixed (char* text = code)
			{
				HP_EdgeType* edgeType = Module1.EdgeType_Open(text);
				return edgeType == null ? null : new HP_EdgeTypePtr(edgeType);
			}
		}

		public unsafe void Release()
		{
			Module1.EdgeType_Release(pointer);
		}

		~HP_EdgeTypePtr()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Dispose() runs only DisposeManaged; ReleaseUnmanaged runs on the finalizer path.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.DisposeManaged();
				return;
			}
			this.ReleaseUnmanaged();
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		private void DisposeManaged()
		{
		}
		private void ReleaseUnmanaged()
		{
		}

		/// <summary>
		/// Fills the five lists with the trims the kernel offers for this edge type.
		/// </summary>
		public unsafe void GetTrimsLists(List<HN_ContentItem> covers, List<HN_ContentItem> windowCills, List<HN_ContentItem> flashings, List<HN_ContentItem> middleTrims, List<HN_ContentItem> walls)
		{
			addTrims(covers, eTrimsType._COVER);
			addTrims(windowCills, eTrimsType._WINDOW_CILL);
			addTrims(flashings, eTrimsType._FLASHING);
			addTrims(middleTrims, eTrimsType._MIDDLE_TRIMS);
			addTrims(walls, eTrimsType._WALL);
		}

		private unsafe void addTrims(List<HN_ContentItem> list, eTrimsType type)
		{
			int count = Module1.EdgeType_TrimsCount(pointer, type);
			for (int i = 0; i < count; i++)
			{
				string id = new string(Module1.EdgeType_TrimsId(pointer, type, i));
				string description = new string(Module1.EdgeType_TrimsDescription(pointer, type, i));
				list.Add(new HN_ContentItem(id, description));
			}
		}
	}
}
