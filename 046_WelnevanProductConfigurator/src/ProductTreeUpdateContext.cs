/*
 * Holds the state of one product tree update: the constructor turns UpdateOptions into flags and a
 * functionality mask, then pushes the context onto a thread-static stack. While the context is on
 * that stack, Current returns the innermost context on that thread, and Dispose pops it, so
 * contexts should be disposed in the reverse order of their creation. PushProduct and PopProduct
 * track nested product evaluation. Functionality update contexts are created the first time a type
 * is requested and are reused after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting;

namespace Welnevan.ProductConfigurator
{
    public class ProductTreeUpdateContext : ICreationContext, IDisposable, IHasProductTreeUpdateContext
    {
        public bool DebugMode { get; internal set; }
        public FunctionalityFlags UpdateMask { get; }
        public bool RebuildProductTree { get; }
        public bool ForceSequentialEvaluation { get; }
        public bool NonrecursiveUpdate { get; }
        public IObjectContext Provider { get; }
        public ProductLibrary Library { get; }
        public ProductInstance UpdateRoot { get; internal set; }
        public bool ForceInternalProductCaching { get; }

        /// <summary>
        /// Peek throws InvalidOperationException if no product has been pushed.
        /// </summary>
        internal ProductUpdateContext ProductContext { get { return _productStack.Peek(); } }

        private readonly List<FunctionalityUpdateContext> _funcContextList = new List<FunctionalityUpdateContext>();
        private readonly Stack<ProductUpdateContext> _productStack = new Stack<ProductUpdateContext>();

        internal ProductTreeUpdateContext(ProductLibrary library, UpdateOptions updateOptions)
        {
            Library = library;
            DebugMode = updateOptions.HasFlag(UpdateOptions.DebugMode);
            // The constructor always sets this to true.
            RebuildProductTree = true;
            ForceSequentialEvaluation = updateOptions.HasFlag(UpdateOptions.ForceSequentialEvaluation);
            NonrecursiveUpdate = updateOptions.HasFlag(UpdateOptions.Nonrecursive);
            ForceInternalProductCaching = updateOptions.HasFlag(UpdateOptions.ForceInternalProductCaching);
            // DebugMode is cleared, and the remaining option bits are cast by value to
            // FunctionalityFlags; ParameterDefinition is always part of the mask.
            updateOptions = updateOptions & ~UpdateOptions.DebugMode;
            UpdateMask = FunctionalityFlags.ParameterDefinition | (FunctionalityFlags)updateOptions;

            Provider = Library;

            ThreadStack.Push(this);
        }

        /// <summary>
        /// A ThreadStatic initializer would run on only one thread, so each thread's stack is
        /// created lazily in the getter.
        /// </summary>
        [ThreadStatic]
        static Stack<ProductTreeUpdateContext> _threadStack;
        static Stack<ProductTreeUpdateContext> ThreadStack
        {
            get
            {
                if (_threadStack == null)
                   _threadStack = new Stack<ProductTreeUpdateContext>();
                return _threadStack;
            }
        }

        public static ProductTreeUpdateContext Current
        {
            get { return ThreadStack.Count>0? ThreadStack.Peek() : null; }
        }
        public static IObjectContext CurrentObjectContext
        {
            get { return Current == null ? null : Current.Library; }
        }
        public static ScriptInterpreter CurrentScriptInterpreter
        {
            get { return Current==null?null : Current.Library.ScriptInterpreter; }
        }

        public void Dispose()
        {
            // Pop removes whichever context is on top, so the stack stays correct only if disposal
            // follows nesting order.
            ThreadStack.Pop();
        }

        internal void PushProduct(ProductInstance product)
        {
            _productStack.Push(new ProductUpdateContext(product));
        }
        internal void PopProduct()
        {
            _productStack.Pop();
        }

        public FunctionalityUpdateContext GetFunctionalityUpdateContext(FunctionalityFlags type)
        {
            // The first request for a type builds its context from the current product's
            // definition. Later requests return that stored context even if the current product
            // has changed since then.
            FunctionalityUpdateContext lastContext = _funcContextList.FirstOrDefault(fc => fc.Type == type);
            if(lastContext == null)
            {
                lastContext = ProductContext.Product.Definition.GetFunctionalityDefinition(type).CreateUpdateContext(this);
                _funcContextList.Add(lastContext);
            }
            return lastContext;
        }

        /// <summary>
        /// The context is its own tree update context.
        /// </summary>
        public ProductTreeUpdateContext TreeUpdateContext { get { return this; } }
    }
}
