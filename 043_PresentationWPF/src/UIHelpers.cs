/*
 * Static helpers walk WPF element trees. They find the nearest ancestor of a given type, get a
 * parent for both visual and content elements, and push bound values of chosen properties back to
 * their sources across a subtree. They also hit-test a point to locate an element of a given type.
 * TryFindParent and TryFindFromPoint both climb the tree through GetParentObject.
 */
using System.Windows;
using System.Windows.Media;

namespace Presentation.WPF
{
    public static class UIHelpers
    {
        /// <summary>
        /// The search starts at the parent, so the child itself is never returned; null means the
        /// root was reached without a match.
        /// </summary>
        public static T TryFindParent<T>(DependencyObject child)
             where T : DependencyObject
        {
            DependencyObject parentObject = GetParentObject(child);

            if (parentObject == null) return null;

            T parent = parentObject as T;

            if (parent != null)
            {
                return parent;
            }
            else
            {
                return TryFindParent<T>(parentObject);
            }
        }

        public static DependencyObject GetParentObject(DependencyObject child)
        {
            if (child == null) return null;

            // ContentElements are not Visuals, and VisualTreeHelper.GetParent throws for them, so
            // they take this separate path.
            ContentElement contentElement = child as ContentElement;

            if (contentElement != null)
            {
                DependencyObject parent = ContentOperations.GetParent(contentElement);
                if (parent != null) return parent;

                // Falls back to the logical parent when the content parent is null.
                FrameworkContentElement fce = contentElement as FrameworkContentElement;
                return fce != null ? fce.Parent : null;
            }

            return VisualTreeHelper.GetParent(child);
        }

        /// <summary>
        /// UpdateSource writes each bound target value back to its source; properties without a
        /// binding on an element are skipped, and every visual descendant is visited recursively.
        /// </summary>
        public static void UpdateBindingSources(DependencyObject obj, params DependencyProperty[] properties)
        {
            foreach (DependencyProperty dp in properties)
            {
                System.Windows.Data.BindingExpression be = System.Windows.Data.BindingOperations.GetBindingExpression(obj, dp);
                if (be != null)
                {
                    be.UpdateSource();
                }
            }

            int count = VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < count; i++)
            {
                DependencyObject subObj = VisualTreeHelper.GetChild(obj, i);
                UpdateBindingSources(subObj, properties);
            }
        }
        public static T TryFindFromPoint<T>(UIElement reference, Point point) where T : DependencyObject
        {
            // InputHitTest treats the point as relative to the reference element and returns the
            // topmost hit element, or null if nothing is hit.
            DependencyObject element = reference.InputHitTest(point) as DependencyObject;
            if (element == null) return null;
            // Unlike TryFindParent, the hit element itself can be returned.
            if (element is T)
            {
                return (T)element;
            }
            else
            {
                return TryFindParent<T>(element);
            }
        }
    }
}
