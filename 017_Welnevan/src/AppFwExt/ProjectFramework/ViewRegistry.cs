using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Welnevan.AppFwExt.ProjectFramework
{
    /// <summary>
    /// The view registry holds the mapping between a type derived from ProjectElement and instances of ProjectElementView.
    /// A project element type can be mapped to multiple views. Alle ways to register views are ultimately converted to
    /// IViewFactory instances and stored in an internal hash set.
    /// 
    /// Every type can only be mapped once to a specifc view. E.g. A type can not be mapped to a tree node and a list box
    /// item, but to both.
    /// 
    /// Once EndViewRegistration() has been called, no further views can be registered.
    /// </summary>
    public class ViewRegistry : MarshalByRefObject
    {
        private readonly Dictionary<Type, HashSet<IViewFactory>> _viewFactories =
            new Dictionary<Type, HashSet<IViewFactory>>();

        private bool _finished;

        /// <summary>
        /// Shared empty array, so callers can receive an empty result without a new allocation.
        /// </summary>
        private static readonly ProjectElementView[] EmptyViewArray = new ProjectElementView[0];

        /// <summary>
        /// Per project element type, the OR of TypeUL bits of every view ever created for that
        /// type.
        /// </summary>
        private readonly Dictionary<Type, ulong> _usedViewTypes = new Dictionary<Type, ulong>();

        /// <summary>
        /// Registers view classes that will be instanciated for a project element type.
        /// The view class must provide a default constructor in order to create instances of it.
        /// See also DefaultViewFactory in IViewFactory.cs.
        /// </summary>
        /// <param name="projectElementType"></param>
        /// <param name="viewClasses"></param>
        public void Register(Type projectElementType, params Type[] viewClasses)
        {
            var vHelper = projectElementType;
            // Each view class is wrapped in a DefaultViewFactory, so two registrations of the same
            // class collapse into one entry.
            var viewFactories = (from vc in viewClasses select new DefaultViewFactory(vc)).ToArray();
            Register(vHelper, viewFactories);
        }

        /// <summary>
        /// Registers view classes that will be instanciated for a project element type.
        /// The view class must provide a default constructor in order to create instances of it.
        /// </summary>
        /// <typeparam name="TProjectElement"></typeparam>
        /// <typeparam name="TView"></typeparam>
        public void Register<TProjectElement, TView>()
            where TProjectElement : ProjectElement
            where TView : ProjectElementView
        {
            Register(typeof (TProjectElement), new[] {typeof (TView)});
        }

        /// <summary>
        /// Registers an IViewFactory implementation for a project element type.
        /// </summary>
        /// <typeparam name="TProjectElement"></typeparam>
        /// <param name="factoriesForViews"></param>
        public void Register<TProjectElement>(params IViewFactory[] factoriesForViews)
            where TProjectElement : ProjectElement
        {
            Register(typeof (TProjectElement), factoriesForViews);
        }

        /// <summary>
        /// Registers one or multiple functions that return a ProjectElementView instance for a project element.
        /// </summary>
        /// <typeparam name="TProjectElement"></typeparam>
        /// <param name="viewFactoryFunctions"></param>
        public void Register<TProjectElement>(params Func<TProjectElement, ProjectElementView>[] viewFactoryFunctions)
            where TProjectElement : ProjectElement
        {
            Register<TProjectElement>((IEnumerable<Func<TProjectElement, ProjectElementView>>) viewFactoryFunctions);
        }

        /// <summary>
        /// Registers one or multiple functions that return a ProjectElementView instance for a project element.
        /// </summary>
        /// <typeparam name="TProjectElement"></typeparam>
        /// <param name="viewFactoryFunctions"></param>
        public void Register<TProjectElement>(IEnumerable<Func<TProjectElement, ProjectElementView>> viewFactoryFunctions)
            where TProjectElement : ProjectElement
        {
            var func = (from f in viewFactoryFunctions
                        select new Func<ProjectElement, ProjectElementView>((p) => f((TProjectElement)p))).ToArray();
            Register(typeof (TProjectElement), func);
        }

        public void Register(Type projectElementType, IEnumerable<Func<ProjectElement, ProjectElementView>> viewFactoryFunctions)
        {
            var factories = (from f in viewFactoryFunctions select new LambdaViewFactory(f)).Cast<IViewFactory>().ToArray();
            Register(projectElementType, factories);
        }

        /// <summary>
        /// Registers a IViewFactory implementation for a project element type.
        /// </summary>
        /// <param name="projectElementType"></param>
        /// <param name="factoriesForViews"></param>
        /// <exception cref="InvalidOperationException">is thrown when EndViewRegistration() has ben called</exception>
        /// <exception cref="ArgumentException">is thrown if pProjectElementType type is no subclass of ProjectElement</exception>
        public void Register(Type projectElementType, params IViewFactory[] factoriesForViews)
        {
            // Registration is rejected once sealed, because EndViewRegistration has already merged
            // base-class factories and a late entry would not be inherited.
            if (_finished)
            {
                throw new InvalidOperationException(
                    "EndViewRegistration() has been called, can not register more view factories!");
            }

            // IsSubclassOf is false for ProjectElement itself, so the base type cannot hold
            // registrations; this keeps the walk in RegisterViewTypes, which stops at
            // ProjectElement, from ever needing an entry for it.
            if (projectElementType.IsSubclassOf(typeof (ProjectElement)) == false)
            {
                throw new ArgumentException("pProjectElementType must be a subtype of ProjectElement!",
                                            "projectElementType");
            }

            HashSet<IViewFactory> viewfactories;
            if (!_viewFactories.TryGetValue(projectElementType, out viewfactories))
            {
                viewfactories = new HashSet<IViewFactory>(ViewFactoryComparer.Instance);
                _viewFactories[projectElementType] = viewfactories;
            }

            // Duplicates are decided by ViewFactoryComparer, so a second DefaultViewFactory for
            // the same view class, or a second non-default factory of the same class, is dropped
            // and the one already in the set is kept.
            viewfactories.UnionWith(factoriesForViews);
        }

        /// <summary>
        /// Compares view factories: DefaultViewFactory instances by their view class, LambdaViewFactory instances
        /// by instance, all others by their type.
        /// </summary>
        private class ViewFactoryComparer : IEqualityComparer<IViewFactory>
        {
            /// <summary>
            /// Stateless, so a single shared instance serves every set.
            /// </summary>
            public readonly static ViewFactoryComparer Instance = new ViewFactoryComparer();

            public bool Equals(IViewFactory f1, IViewFactory f2)
            {
                var df1 = f1 as DefaultViewFactory;
                var df2 = f2 as DefaultViewFactory;
                if (df1 != null && df2 != null)
                {
                    return df1.ViewClass == df2.ViewClass;
                }

                // A default factory never equals a non-default one, even if both would build the
                // same view class.
                if ((df1 != null && df2 == null) ||
                    (df1 == null && df2 != null))
                {
                    return false;
                }

                if (f1 is LambdaViewFactory)
                {
                    return ReferenceEquals(f1, f2);
                }

                return f1.GetType() == f2.GetType();
            }

            public int GetHashCode(IViewFactory obj)
            {
                var df = obj as DefaultViewFactory;
                if (df != null)
                {
                    // Hashing must match Equals: default factories by view class, all others by
                    // their runtime type.
                    return df.ViewClass.GetHashCode();
                }

                return obj.GetType().GetHashCode();
            }
        }

        /// <summary>
        /// Finishes view registration. From now on, no more project element to view mappings can be added.
        /// </summary>
        public void EndViewRegistration()
        {
            // Merge all view factories of a base class into the view type
            foreach (Type vType in _viewFactories.Keys)
            {
                var factories = _viewFactories[vType];
                for (Type vBaseTypeInsp = vType.BaseType; vBaseTypeInsp != null; vBaseTypeInsp = vBaseTypeInsp.BaseType)
                {
                    HashSet<IViewFactory> vBaseFactories;
                    if (_viewFactories.TryGetValue(vBaseTypeInsp, out vBaseFactories))
                    {
                        factories.UnionWith(vBaseFactories);
                    }
                }
            }

            // Set only after merging, so views are never generated from sets that still lack their
            // inherited factories.
            _finished = true;
        }

        /// <summary>
        /// Creates the views for a project element.
        /// </summary>
        /// <param name="projectElement">project element that views should be created for</param>
        /// <returns>the created views</returns>
        internal IEnumerable<ProjectElementView> GenerateViewsForProjectElement(ProjectElement projectElement)
        {
            if (!_finished)
            {
                throw new Exception("Can not retrieve views from ViewRegistry. Call EndViewRegistration() first!");
            }

            // Null when neither the element's type nor any base type was registered.
            var viewFactories = GetViewFactorySet(projectElement);
            if (viewFactories == null)
                return Enumerable.Empty<ProjectElementView>();

            // The query is deferred; each enumeration of views calls CreateView again.
            var views = from vf in viewFactories select vf.CreateView(projectElement);
            // Records view kinds before filtering, so the used types include views the element has
            // disabled.
            RegisterViewTypes(projectElement.GetType(), views);

            // A view is kept only if every bit of its TypeUL is enabled on the element, e.g.
            // EnabledViewTypes 0x6 keeps TypeUL 0x4 but drops 0xC. A view with TypeUL 0 always
            // passes.
            return views.Where(view =>
                                                {
                                                    var viewTypeUL = view.TypeUL;
                                                return (projectElement.EnabledViewTypes & viewTypeUL) == viewTypeUL;
                                                });
        }

        private void RegisterViewTypes(Type projectElementType, IEnumerable<ProjectElementView> views)
        {
            // With no views there is nothing to record, and types never seen stay absent so
            // GetUsedViewTypes reports 0 for them.
            if (!views.Any())
            {
                return;
            }

            // Starts from the bits already recorded for this type, so repeated calls only add bits
            // and never clear them.
            ulong curTypes = 0;
            _usedViewTypes.TryGetValue(projectElementType, out curTypes);
            curTypes |= views.Aggregate(0UL, (val, view) => val | view.TypeUL);

            // Requires projectElementType to derive from ProjectElement; the walk writes the same
            // combined bits into the type and each base type below ProjectElement, keeping their own bits.
            while (projectElementType != typeof(ProjectElement))
            {

                _usedViewTypes[projectElementType] = curTypes | GetUsedViewTypes(projectElementType);
                projectElementType = projectElementType.BaseType;
            }

        }

        public ulong GetUsedViewTypes(Type projectElementType)
        {
            ulong res = 0UL;
            // An unknown type yields 0, because TryGetValue leaves res at default.
            _usedViewTypes.TryGetValue(projectElementType, out res);
            return res;
        }

        public Enum GetUsedViewTypes(Type projectElementType, Type enumType)
        {
            // enumType must be an enum type; the stored bits are converted to it without checking
            // that they are defined values.
            return (Enum)Enum.ToObject(enumType, GetUsedViewTypes(projectElementType));
        }


        /// <summary>
        /// Returns the set of the most derived registered type. After EndViewRegistration that set
        /// already contains all factories inherited from registered base types, so no further
        /// merging is needed here.
        /// </summary>
        private HashSet<IViewFactory> GetViewFactorySet(ProjectElement pProjectElement)
        {
            HashSet<IViewFactory> viewFactories = null;
            for (Type vTypeInsp = pProjectElement.GetType();
                 vTypeInsp != null && !_viewFactories.TryGetValue(vTypeInsp, out viewFactories);
                 vTypeInsp = vTypeInsp.BaseType)
            {
            }

            return viewFactories;
        }
    }
}
