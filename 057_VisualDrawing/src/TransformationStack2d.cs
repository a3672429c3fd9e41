using Welnevan.Math.LinearAlgebra;
using System;
using System.Collections.Generic;

namespace VisualDrawing
{
    /// <summary>
    /// Represents a 2D transformation stack that can hold and manipulate Matrix3x3 transformations.
    /// </summary>
    public class TransformationStack2d
    {
        /// <summary>
        /// Specifies the type of transformation: Render or Pick.
        /// </summary>
        public enum TransformationType
        {
            /// <summary>
            /// Transformation for rendering.
            /// </summary>
            Render,
            /// <summary>
            /// Transformation for picking (hit-testing).
            /// </summary>
            Pick,
            /// <summary>
            /// The render type under the name the elements use.
            /// </summary>
            Transformation = Render,
            Forward = Render
        }

        /// <summary>
        /// The stack always holds at least the identity matrix, so Value and Peek never throw on an
        /// empty stack.
        /// </summary>
        private Stack<Matrix3x3> mTransforms;
        private readonly TransformationType mType;
        private static TransformationStack2d mCommonRenderStack;
        private static TransformationStack2d mCommonPickStack;

        /// <summary>
        /// Gets a Common System wide render stack. This stack is created the first time it is accessed and mechanically
        /// shared between the ControlView and the Renderer. The ControlView pushes the zoom factor and the panning offset
        /// and the Renderer reads the same properties in order to perform the rendering operation.
        /// </summary>
        public static TransformationStack2d CommonRenderStack
        {
            get
            {
                // Lazy setup without locking; the control view and the renderer rely on getting
                // this same instance.
                if (mCommonRenderStack == null)
                {
                    mCommonRenderStack = new TransformationStack2d(TransformationType.Render);
                }
                return mCommonRenderStack;
            }
        }

        /// <summary>
        /// Gets a Common System wide pick stack. This stack is created the first time it is accessed and mechanically
        /// shared between the ControlView and the Picker. The ControlView pushes the zoom factor and the panning offset
        /// and the Picker reads the same properties in order to perform the pick operation.
        /// </summary>
        public static TransformationStack2d CommonPickStack
        {
            get
            {
                if (mCommonPickStack == null)
                {
                    mCommonPickStack = new TransformationStack2d(TransformationType.Pick);
                }
                return mCommonPickStack;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether zooming is processed on mouse wheel.
        /// </summary>
        public bool ControlZoomEnabled { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether panning is processed.
        /// </summary>
        public bool ControlPanEnabled { get; set; } = true;

        /// <summary>
        /// Sets up a stack where the identity transformation is pushed onto and never removed. The only exception is Clear.
        /// </summary>
        public TransformationStack2d(TransformationType pType)
        {
            // The capacity of 10 is only an initial size; the stack grows as needed.
            mTransforms = new Stack<Matrix3x3>(10);
            mTransforms.Push(Matrix3x3.Identity);
            mType = pType;
        }

        /// <summary>
        /// Gets the Value of this instance, which is the accumulated transformation on top of the stack.
        /// </summary>
        public Matrix3x3 Value { get { return mTransforms.Peek(); } }

        /// <summary>
        /// Gets the Type.
        /// </summary>
        public TransformationType Type { get { return mType; } }

        /// <summary>
        /// Gets the stack count.
        /// </summary>
        public int Count { get { return mTransforms.Count; } }

        /// <summary>
        /// Clears the stack keeping just the default identity transformation.
        /// </summary>
        public void Clear()
        {
            // The identity must be pushed again at once, or Value and Pop would fail on an empty
            // stack.
            mTransforms.Clear();
            mTransforms.Push(Matrix3x3.Identity);
        }

        /// <summary>
        /// Returns the Count and the Value as a string, deliminated by a comma.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Count = {0}, Value = {1}", Count, Value);
        }

        /// <summary>
        /// Obsolete version of the Push method. Please use the Push method with the ref parameter.
        /// </summary>
        [Obsolete("Use the one with the 'ref' keyword")]
        public void Push(Matrix3x3 pMatrix)
        {
            // This behaves the same as the ref overload; both must apply the same multiply order.
            var value = mTransforms.Peek();

            // Pre-multiplication (VisualDrawingControl) has to be used here in order to properly
            // apply the zoom to a gismo. Otherwise gismos would not grow with zoom factor,
            // thus remain same screen size
            var newValue = (mType == TransformationType.Render) ? Matrix3x3.Multiply(ref pMatrix, ref value) : Matrix3x3.Multiply(ref value, ref pMatrix);
            mTransforms.Push(newValue);
        }

        /// <summary>
        /// Preferred version of the Push method.
        /// </summary>
        /// <param name="pMatrix"></param>
        public void Push(ref Matrix3x3 pMatrix)
        {
            // Each entry holds the product of all pushes so far, so Value needs no recomputation;
            // Pop restores the previous product exactly.
            var value = mTransforms.Peek();

            // Pre-multiplication (VisualDrawingControl) has to be used here in order to properly
            // apply the zoom to a gismo. Otherwise gismos would not grow with zoom factor,
            // thus remain same screen size
            var newValue = (mType == TransformationType.Render) ? Matrix3x3.Multiply(ref pMatrix, ref value) : Matrix3x3.Multiply(ref value, ref pMatrix);

            // Render stacks pre-multiply (new × top) and pick stacks post-multiply (top × new);
            // with zoom Z then pan P, render gives P·Z and pick gives Z·P.
            mTransforms.Push(newValue);
        }

        /// <summary>
        /// Pops a transformation. Throws an exception if an attempt of removing the default identity is done.
        /// </summary>
        /// <returns></returns>
        public Matrix3x3 Pop()
        {
            // The bottom identity may never be popped; a count of 1 means only it is left.
            if (mTransforms.Count > 1)
            {
                return mTransforms.Pop();
            }
            else
            {
                // Throwing instead of returning keeps the invariant that at least one matrix is
                // present.
                throw new Exception("Pop can not be executed because TransformationStack is empty.");
            }
        }

        /// <summary>
        /// Pops count transformations from the stack.
        /// </summary>
        /// <param name="c"></param>
        public void Pop(int c)
        {
            // Throws partway through if c is larger than the number of pushed entries; entries
            // already popped stay popped.
            for (int i = 0; i < c; i++)
            {
                Pop();
            }
        }

        /// <summary>
        /// Copies the stack.
        /// </summary>
        /// <returns></returns>
        public TransformationStack2d Copy()
        {
            // The constructor's identity is thrown away by the next line; the copy takes the full
            // contents instead.
            TransformationStack2d tmp = new TransformationStack2d(mType);
            tmp.mTransforms = new Stack<Matrix3x3>(mTransforms.Count);
            // ToArray lists the top first, so pushing in reverse rebuilds the original order.
            Matrix3x3[] tmpA = mTransforms.ToArray();
            // Notice: Stack is always mirrored in an array: e.g. if you have a stack of class double
            // with values 1.0, 1.1 other 1.2; the string will be 1.2, 1.1, 1.0. Same with an
            // array, the output is same: 1.2, 1.1, 1.0. That is why we need to sort it here again.
            for (int i = tmpA.Length - 1; i >= 0; i--)
            {
                tmp.mTransforms.Push(tmpA[i]);
            }

            return tmp;
        }
    }
}
