using System.Runtime.CompilerServices;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;

namespace Velranex.Tests.ParametricBlocksTests
{
    /// <summary>
    /// The block model's static constructor sets the face detection tolerance of every wireframe
    /// model in the process. Tests on block models run with it; the other tests get theirs back.
    /// </summary>
    public abstract class BlockModelTests : System.IDisposable
    {
        private static readonly double BlockEpsilon = ReadBlockEpsilon();

        private readonly double mPrevious = WireframeModel.FaceDetectionEpsilon;

        protected BlockModelTests() => WireframeModel.FaceDetectionEpsilon = BlockEpsilon;

        public void Dispose() => WireframeModel.FaceDetectionEpsilon = mPrevious;

        private static double ReadBlockEpsilon()
        {
            double previous = WireframeModel.FaceDetectionEpsilon;
            RuntimeHelpers.RunClassConstructor(typeof(BuildingBlockWireframeModel).TypeHandle);
            double block = WireframeModel.FaceDetectionEpsilon;
            WireframeModel.FaceDetectionEpsilon = previous;
            return block;
        }
    }
}
