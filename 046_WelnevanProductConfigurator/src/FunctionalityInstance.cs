using System;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator
{
    /// <summary>
    /// Base for one functionality of a product; most hooks do nothing unless a subclass overrides
    /// them.
    /// </summary>
    public abstract class FunctionalityInstance : IDuplicatable
    {
        public FunctionalityDefinition Definition { get; private set; }

        public FunctionalityGroupInstance Group { get; internal set; }

        public virtual string DisplayName
        {
            get { return string.Empty; }
        }

        public FunctionalityInstance(FunctionalityDefinition definition, FunctionalityGroupInstance group)
        {
            Definition = definition;
            Group = group;
        }

        public ProductLibrary Library
        {
            get { return Definition.Library; }
        }

        public FunctionalityFlags Type
        {
            get { return Definition.Type; }
        }

        /// <summary>
        /// Goes through Group, so it throws while Group is null.
        /// </summary>
        public ProductInstance Product
        {
            get { return Group.Product; }
        }

        #region IDuplicatable Members

        object IDuplicatable.Duplicate(DuplicationContext context)
        {
            return Duplicate(context);
        }

        #endregion

        /// <summary>
        /// Destroys this functionality instance because it will be overriden
        /// by some new instance.
        /// </summary>
        /// <param name="context">Update context.</param>
        protected internal virtual void Destroy(FunctionalityUpdateContext context)
        {
        }

        /// <summary>
        /// Duplicates this functionality instance, i.e. creates an exact
        /// copy but uses the given update context to find cloned references.
        /// </summary>
        /// <param name="updateCtx">Update context.</param>
        /// <returns>A clone of this FunctionalityInstance.</returns>
        protected internal virtual FunctionalityInstance Duplicate(DuplicationContext updateCtx)
        {
            // A subclass must override this before its instances can be cloned; otherwise group
            // duplication fails here.
            throw new InvalidOperationException("Can't duplicate this functionality!");
        }
        
        protected internal virtual void OnAddingChildProduct(string instanceName)
        {

        }

        protected internal virtual void OnCompleted(FunctionalityUpdateContext updateContext)
        {
        }

        /// <summary>
        /// Called after this instance has replaced oldFunctionality, which has already been
        /// destroyed and removed from the group.
        /// </summary>
        protected internal virtual void MergeWithOld(FunctionalityUpdateContext updateContext, FunctionalityInstance oldFunctionality)
        {   
        }

        protected internal virtual void PrintDebugInformation()
        {
        }

        protected internal virtual void PreBuild()
        {

        }

        protected internal virtual void PostBuild()
        {
            
        }
    }

}
