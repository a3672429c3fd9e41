/*
 * An exception that carries, besides the message, the mesh being processed and any extra object;
 * TrianglePermutation passes the offending triangle or array as Info.
 */
using System;

namespace Welnevan.VisualModeler3.GeometryModeling.ReconstructorImplementation
{
	public class ReconstructionException : Exception
	{
        public Mesh OriginalMesh { get; private set; }
	    public object Info { get; private set; }
		public ReconstructionException(string message, Mesh originalMesh = null, object info = null, Exception innerException = null)
			: base(message, innerException) 
		{
		    Info = info;
		    OriginalMesh = originalMesh;
		}
	}
}
