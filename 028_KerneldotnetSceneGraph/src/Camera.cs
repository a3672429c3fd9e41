/*
 * Wraps a native camera object: each member passes the inherited pointer, plus any arguments, to a
 * matching Module1 function and returns its result directly. The View setter maps each DefaultView
 * value to its own native call, and Dispose releases the native object through Release.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Kernel.dotnet.SceneGraph
{
	public partial class Camera : NativeObject, IDisposable
	{
		private unsafe global::SceneGraph.Camera* pCamera
		{
			get
			{
				return (global::SceneGraph.Camera*)pointer;
			}
		}

		public unsafe void UpdateProjection(int width, int height)
		{
			Module1.his((void*)pointer, width, height);
		}

		public unsafe void Zoom(float distance)
		{
			Module1.hir((void*)pointer, distance);
		}

		public unsafe DefaultView View
		{
			set
			{
				global::SceneGraph.Camera* ptr = (global::SceneGraph.Camera*)pointer;
				// Only this setter checks for a null pointer; the other members pass the pointer
				// on unchecked.
				if (ptr == null)
				{
					return;
				}
				switch (value)
				{
				case DefaultView.Perspective:
					Module1.hig((void*)ptr);
					return;
				case DefaultView.PerspectiveInversed:
					// Unlike the other cases, this one breaks out of the switch to reach the call
					// after it; values not listed fall to default and do nothing.
					break;
				case DefaultView.Front:
					Module1.hil((void*)ptr);
					return;
				case DefaultView.Back:
					Module1.him((void*)ptr);
					return;
				case DefaultView.Left:
					Module1.hik((void*)ptr);
					return;
				case DefaultView.Right:
					Module1.hij((void*)ptr);
					return;
				case DefaultView.Top:
					Module1.hii((void*)ptr);
					return;
				case DefaultView.Bottom:
					Module1.hih((void*)ptr);
					return;
				default:
					return;
				}
				// Reached only from the PerspectiveInversed case.
				Module1.hif((void*)ptr);
			}
		}

		public unsafe bool Perspective
		{
			get
			{
				return Module1.Camera_GetPerspective((void*)pointer);
			}
			// The bool is marshalled as a single byte.
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.hhz((void*)pointer, value);
			}
		}

		public unsafe float AngleX
		{
			get
			{
				return Module1.hib((void*)pointer);
			}
		}

		public unsafe float AngleZ
		{
			get
			{
				return Module1.hia((void*)pointer);
			}
		}

		public unsafe void Focus(Scene scene, GraphElement element)
		{
			Module1.hhy((void*)pointer, scene.ToPointer(), element.ToPointer());
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches call Release, so disposing and non-disposing paths act the same.
			if (disposing)
			{
				Release();
			}
			else
			{
				Release();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Prevents finalization from running the release a second time after explicit
			// disposal.
			GC.SuppressFinalize(this);
		}
	}
}
