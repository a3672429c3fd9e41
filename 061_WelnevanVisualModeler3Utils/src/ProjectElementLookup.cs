/*
 * Presents a read-only dictionary view that maps scene nodes to project elements of type T. It
 * stores nothing and asks the ViewManager on every lookup. Only the indexer getter, TryGetValue
 * and IsReadOnly return results; every other member throws. The mutating members point callers to
 * the ViewManager's AddView and RemoveView methods.
 */
using System;
using System.Collections.Generic;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.VisualModeler3.Utils
{
   public class ProjectElementLookup<T> : IDictionary<VisualNode, T> where T : ProjectElement
   {
      /// <summary>
      /// The given manager is kept and queried on each lookup, so results always reflect its
      /// current state.
      /// </summary>
      public ProjectElementLookup(ViewManager viewManager)
      {
         _viewManager = viewManager;
      }

      #region IDictionary<VisualNode,T> Members

      public void Add(VisualNode key, T value)
      {
         throw new InvalidOperationException("Use ViewManager.AddView()!");
      }

      public bool ContainsKey(VisualNode key)
      {
         throw new NotImplementedException();
      }

      public ICollection<VisualNode> Keys
      {
         get { throw new NotImplementedException(); }
      }

      public bool Remove(VisualNode key)
      {
         throw new InvalidOperationException("Use ViewManager.RemoveView()!");
      }

      /// <summary>
      /// A null from the ViewManager counts as absent: TryGetValue then returns false and leaves
      /// value null.
      /// </summary>
      public bool TryGetValue(VisualNode key, out T value)
      {
         value = _viewManager.GetProjectElement<T>(key);
         return value != null;
      }

      public ICollection<T> Values
      {
         get { throw new NotImplementedException(); }
      }

      /// <summary>
      /// The getter passes the ViewManager's result straight through, so a node without a matching
      /// element yields that result rather than a KeyNotFoundException.
      /// </summary>
      public T this[VisualNode key]
      {
         get { return _viewManager.GetProjectElement<T>(key); }
         set { throw new InvalidOperationException("Use ViewManager.AddView()!"); }
      }

      #endregion

      #region ICollection<KeyValuePair<VisualNode,T>> Members

      public void Add(KeyValuePair<VisualNode, T> item)
      {
         throw new InvalidOperationException("Use ViewManager.AddView()!");
      }

      public void Clear()
      {
         throw new InvalidOperationException();
      }

      public bool Contains(KeyValuePair<VisualNode, T> item)
      {
         throw new InvalidOperationException();
      }

      public void CopyTo(KeyValuePair<VisualNode, T>[] array, int arrayIndex)
      {
         throw new InvalidOperationException();
      }

      public int Count
      {
         get { throw new NotImplementedException(); }
      }

      /// <summary>
      /// Reports true, in line with every mutating member throwing.
      /// </summary>
      public bool IsReadOnly
      {
         get { return true; }
      }

      public bool Remove(KeyValuePair<VisualNode, T> item)
      {
         throw new InvalidOperationException();
      }

      #endregion

      #region IEnumerable<KeyValuePair<VisualNode,T>> Members

      public IEnumerator<KeyValuePair<VisualNode, T>> GetEnumerator()
      {
         throw new NotImplementedException();
      }

      #endregion

      #region IEnumerable Members

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         throw new NotImplementedException();
      }

      #endregion

      private ViewManager _viewManager;
   }
}
