/*
 * Keeps a set of variable expressions for a pending copy or cut, with one mode for the whole set.
 * copy and cut each set the mode and add the object only if it is not already held, so the list
 * stays free of duplicates. detach removes a held object, isEmpty reports whether anything is
 * held, and Dispose clears the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using HNC;

namespace HNC
{
    public class VariableExpressionClipBoard : IDisposable
    {
        protected readonly ArrayList m_clipBoard = new System.Collections.ArrayList();
        protected HN_CP_MODE m_mode = HN_CP_MODE.COPY;
        #region Constructor
        public VariableExpressionClipBoard()
        {
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Returns the live list, not a copy, so entries added here skip the duplicate check.
        /// </summary>
        public ArrayList ClipBoard
        {
            get { return m_clipBoard; }
        }

        public HN_CP_MODE Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }
        #endregion
        #region Private Methods
        private void ClearClipBoard()
        {
            m_clipBoard.Clear();
        }
        #endregion

        private void ReleaseResources()
        { }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool b)
        {
			if ( b )
			{ m_clipBoard.Clear(); }
        }
		
        public void Dispose ( )
        {
            Dispose ( true);
            GC.SuppressFinalize ( this );
        }
        #region Public Methods

        public bool detach(HN_VariableExpression @object)
        {
            // IndexOf matches through Equals; an absent object leaves the list unchanged and
            // returns false.
            if (m_clipBoard.IndexOf(@object) >= 0)
            {
                m_clipBoard.Remove(@object);
                return true;
            }
            return false;
        }

        public void copy(HN_VariableExpression @object)
        {
            m_mode = HN_CP_MODE.COPY;
            // The mode covers every held entry: copy(A) then cut(B) leaves A and B both held under
            // CUT.
            if (m_clipBoard.IndexOf(@object) < 0)
            {
                m_clipBoard.Add(@object);
            }
        }

        public void cut(HN_VariableExpression @object)
        {
            m_mode = HN_CP_MODE.CUT;
            if (m_clipBoard.IndexOf(@object) < 0)
            {
                m_clipBoard.Add(@object);
            }
        }

        public bool isEmpty()
        {
            // With Count 3, result is 0 and the method returns false; with Count 0 it returns
            // true.
            int result = (m_clipBoard.Count > 0 ? 0 : 1);
            return (result == 0 ? false : true);
        }
        #endregion
    }
}
