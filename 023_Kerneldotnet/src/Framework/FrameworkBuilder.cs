/*
 * Holds the active 3D framework for dimension generation and publishes the most recently
 * initialized builder through a static field. Init records this instance as the shared builder and
 * stores the framework. Release asks that framework to free its wireframe model objects and then
 * clears it. GenerateDimensions asks a framework for its dimension data and feeds that single
 * result first to drawing dimensions and then to dimension variables.
 */
using Kernel.dotnet;
using Kernel.dotnet.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace Kernel.dotnet.Framework
{
	public partial class FrameworkBuilder : IDisposable
	{
		public FrameworkBuilder()
		{
			this.Counter = 0;
		}

		public unsafe void Init(IFramework framework, H_CsysOn3D* aC)
		{
			// The Builder property reads and writes this same static field, so every instance sees
			// whichever builder last called Init.
			FrameworkBuilder.builder = this;
			current3DFramework = framework;
		}

		public void Release()
		{
			IFramework framework = this.current3DFramework;
			if (framework != null)
			{
				framework.FreeWireframeModelObjects();
			}
			// Clearing the reference after freeing means a second Release finds null and calls
			// nothing.
			this.current3DFramework = null;
		}

		public IFramework Current3DFramework
		{
			get
			{
				return this.current3DFramework;
			}
			set
			{
				this.current3DFramework = value;
			}
		}

		public FrameworkBuilder Builder
		{
			get
			{
				return FrameworkBuilder.builder;
			}
			set
			{
				FrameworkBuilder.builder = value;
			}
		}

		public unsafe void GenerateDimensions(H_Construction* aPos, IFramework framework)
		{
			DimensionInfo dimensionInfo = framework.GenerateDimensions();
			this.GenerateDrawingDimensions(aPos, dimensionInfo);
			this.GenerateDimensionVariables(framework, dimensionInfo);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public static FrameworkBuilder builder = null;

		public int Counter;

		private IFramework current3DFramework = null;
	}
}
