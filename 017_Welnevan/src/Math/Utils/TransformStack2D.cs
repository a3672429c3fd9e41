using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Utils
{
    /// <summary>
    /// Simple stack of Matrix3x3 transforms.
    /// </summary>
    public sealed class TransformStack2D : TransformStackBase<Matrix3x3>
    {
        /// <summary>
        /// Creates a new transform stack by initializing with an identity matrix.
        /// </summary>
        public TransformStack2D() : base()
        {
            _currentProduct = Matrix3x3.Identity;
            _currentLocal = Matrix3x3.Identity;
        }

        /// <summary>
        /// Pushes a new local tranformation onto the stack, which will be right-multiplied with the current product.
        /// </summary>
        /// <param name="transformation">Local transformation</param>
        public void Push(Matrix3x3 transformation)
        {
            _localStack.Push(_currentLocal);
            _currentLocal = transformation;
            _productStack.Push(_currentProduct);
            // The new local transform goes on the left, so products accumulate as local * parent.
            // The joints in Skeleton.cs multiply in the same order, RelativeToParent *
            // parentTransform.
            _currentProduct = Matrix3x3.Multiply(ref transformation, ref _currentProduct);
        }

        /// <summary>
        /// Same as Push(Matrix3x3), except the argument is passed by reference without copying the
        /// matrix.
        /// </summary>
        public void Push(ref Matrix3x3 transformation)
        {
            _localStack.Push(_currentLocal);
            _currentLocal = transformation;
            _productStack.Push(_currentProduct);
            _currentProduct = Matrix3x3.Multiply(ref transformation, ref _currentProduct);
        }

        public void Clear()
        {
            ClearStacks();
            _currentProduct = Matrix3x3.Identity;
            _currentLocal = Matrix3x3.Identity;
        }
    }

    /// <summary>
    /// Multiplies in the opposite order, current * transformation, and keeps no local stack, so
    /// CurrentLocal keeps its default value.
    /// </summary>
    public sealed class ReverseTransformStack2D : TransformStackBase<Matrix3x3>
    {
        /// <summary>
        /// Creates a new transform stack by initializing with an identity matrix.
        /// </summary>
        public ReverseTransformStack2D() : base()
        {
            _currentProduct = Matrix3x3.Identity;
        }

        /// <summary>
        /// Pushes a new local tranformation onto the stack, which will be right-multiplied with the current product.
        /// </summary>
        /// <param name="transformation">Local transformation</param>
        public void Push(Matrix3x3 transformation)
        {
            _productStack.Push(_currentProduct);
            // The new transform is applied on the right of the accumulated product.
            _currentProduct = Matrix3x3.Multiply(ref _currentProduct, ref transformation);
        }

        public void Push(ref Matrix3x3 transformation)
        {
            _productStack.Push(_currentProduct);
            _currentProduct = Matrix3x3.Multiply(ref _currentProduct, ref transformation);
        }

        public void Clear()
        {
            _productStack.Clear();
            _currentProduct = Matrix3x3.Identity;
        }
    }

    /// <summary>
    /// Simple stack of Matrix4x4 transforms.
    /// </summary>
    public sealed class TransformStack3D : TransformStackBase<Matrix4x4>
    {
        /// <summary>
        /// Creates a new transform stack by initializing with an identity matrix.
        /// </summary>
        public TransformStack3D() : base()
        {
            _currentProduct = Matrix4x4.Identity;
            _currentLocal = Matrix4x4.Identity;
        }

        /// <summary>
        /// Pushes a new local tranformation onto the stack, which will be right-multiplied with the current product.
        /// </summary>
        /// <param name="transformation">Local transformation</param>
        public void Push(Matrix4x4 transformation)
        {
            _localStack.Push(_currentLocal);
            _currentLocal = transformation;
            _productStack.Push(_currentProduct);
            // Same left-multiplication order as TransformStack2D.
            _currentProduct = Matrix4x4.Multiply(ref transformation, ref _currentProduct);
        }

        public void Push(ref Matrix4x4 transformation)
        {
            _localStack.Push(_currentLocal);
            _currentLocal = transformation;
            _productStack.Push(_currentProduct);
            _currentProduct = Matrix4x4.Multiply(ref transformation, ref _currentProduct);
        }

        public void Clear()
        {
            ClearStacks();
            _currentProduct = Matrix4x4.Identity;
            _currentLocal = Matrix4x4.Identity;
        }
    }

    /// <summary>
    /// 3D counterpart of ReverseTransformStack2D: right-multiplies and does not track local
    /// transforms.
    /// </summary>
    public sealed class ReverseTransformStack3D : TransformStackBase<Matrix4x4>
    {
        /// <summary>
        /// Creates a new transform stack by initializing with an identity matrix.
        /// </summary>
        public ReverseTransformStack3D() : base()
        {
            _currentProduct = Matrix4x4.Identity;
        }

        /// <summary>
        /// Pushes a new local tranformation onto the stack, which will be right-multiplied with the current product.
        /// </summary>
        /// <param name="transformation">Local transformation</param>
        public void Push(Matrix4x4 transformation)
        {
            _productStack.Push(_currentProduct);
            _currentProduct = Matrix4x4.Multiply(ref _currentProduct, ref transformation);
        }

        public void Push(ref Matrix4x4 transformation)
        {
            _productStack.Push(_currentProduct);
            _currentProduct = Matrix4x4.Multiply(ref _currentProduct, ref transformation);
        }

        public void Clear()
        {
            _productStack.Clear();
            _currentProduct = Matrix4x4.Identity;
        }
    }

    /// <summary>
    /// Invariant: _productStack holds the product from before each push, so a pop restores the
    /// previous product exactly without computing an inverse.
    /// </summary>
    public abstract class TransformStackBase<T> where T : struct
    {
        protected readonly Stack<T> _productStack = new Stack<T>();
        protected readonly Stack<T> _localStack = new Stack<T>();
        protected T _currentProduct;
        protected T _currentLocal;

        protected TransformStackBase()
        {
        }

        /// <summary>
        /// Returns the size of the stack.
        /// </summary>
        public int Count { get { return _productStack.Count; } }

        /// <summary>
        /// Gets the value of the latest pushed transform, i.e. the product of all.
        /// </summary>
        public T CurrentProduct { get { return _currentProduct; } }

        /// <summary>
        /// Gets the latest pushed local transform.
        /// </summary>
        public T CurrentLocal { get { return _currentLocal; } }

        /// <summary>
        /// Removes the latest pushed transform from the stack and returns the old value.
        /// If the stack is currently empty, the latest pushed transform is returned, which is still initial.
        /// </summary>
        /// <returns>Old value of <see cref="CurrentProduct"/></returns>
        public T Pop()
        {
            if (_productStack.Count < 1)
                return _currentProduct;

            var result = _currentProduct;
            _currentProduct = _productStack.Pop();
            // The reverse stacks never fill _localStack, so this guard lets the shared pop code
            // work for them too.
            if (_localStack.Count > 0)
                _currentLocal = _localStack.Pop();
            return result;
        }

        /// <summary>
        /// Even when the stack is empty, result is set to the unchanged current product; the return
        /// value says whether anything was popped.
        /// </summary>
        public bool Pop(out T result)
        {
            result = _currentProduct;
            if (_productStack.Count < 1)
                return false;

            _currentProduct = _productStack.Pop();
            if (_localStack.Count > 0)
                _currentLocal = _localStack.Pop();
            return true;
        }

        /// <summary>
        /// Returns the product saved by the last push (the value the next pop will restore), not
        /// CurrentProduct.
        /// </summary>
        public bool PeekProductStack(out T result)
        {
            result = default(T);
            if (_productStack.Count < 1)
                return false;

            result = _productStack.Peek();
            return true;
        }

        public void PopSilent()
        {
            if (_productStack.Count < 1)
                return;

            _currentProduct = _productStack.Pop();
            if (_localStack.Count > 0)
                _currentLocal = _localStack.Pop();
        }

        protected void ClearStacks()
        {
            _productStack.Clear();
            _localStack.Clear();
        }

        public override string ToString()
        {
            return string.Format("Count = {0}, Value = {1}", Count, CurrentProduct);
        }
    }
}
