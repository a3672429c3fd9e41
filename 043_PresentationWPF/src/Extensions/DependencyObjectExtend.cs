/*
 * Walks up the WPF visual tree one parent at a time and returns the nearest ancestor of the
 * requested type, or null once the root is passed without a match.
 */
using System.Windows;
using System.Windows.Media;


namespace Presentation.WPF.Extensions
{
    public static class DependencyObjectExtend
    {
        public static P FindVisualParent<P>(this DependencyObject obj) where P : DependencyObject
        {
            DependencyObject parentObject = VisualTreeHelper.GetParent(obj);
            if (parentObject == null)
            {
                return null;
            }
            P parent = parentObject as P;
            if (parent != null)
            {
                return parent;
            }
            // use recursion to proceed with next level
            return FindVisualParent<P>(parentObject);
        }
    }
}
