/*
 * Tracks nesting during serialization and deserialization. Push and Pop keep an optional trace of
 * names and, for serialization only, a depth counter. The counter throws MaxDepthOverflowException
 * once it passes MaxDepth (100 by default), which catches cycles in the graph. Every Push must be
 * matched by a Pop.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Welnevan.Serialization
{
    public class MaxDepthOverflowException : Exception
    {
        public MaxDepthOverflowException()
            : base("ActualDepth has run over MaxDepth: possibly Circles in object graph!")
        { }
    }

    public class SerializationDebugger
    {
        private bool mTracingEnabled;
        private int mActualDepth = 0;
        private int mMaxDepth = 100;

        private Stack<string> mObjectTrace = new Stack<string>();

        private bool mDeserialization;

        public SerializationDebugger(bool pDeserialization)
        {
            mDeserialization = pDeserialization;
        }

        public bool TracingEnabled
        {
            get { return mTracingEnabled; }
            set { mTracingEnabled = value; }
        }

        public void Push(string pObjectName, string pObjectTypeName)
        {
            if (mTracingEnabled)
            {
                if (pObjectTypeName != null)
                    mObjectTrace.Push("[" + pObjectName + " (" + pObjectTypeName + ")]");
                else
                    mObjectTrace.Push("[" + pObjectName + "]");
            }

            // A debugger built for deserialization never counts depth.
            if (!mDeserialization)
            {
                mActualDepth++;
                // The counter grows before the check, so with MaxDepth 100 the 101st nested Push
                // throws.
                if (mActualDepth > MaxDepth) throw new MaxDepthOverflowException();
            }
        }

        public void Pop()
        {
            // Tracing must keep the same setting between a Push and its Pop, or the trace stack
            // and the nesting drift apart.
            if (mTracingEnabled)
                mObjectTrace.Pop();

            if (!mDeserialization)
                mActualDepth--;
        }

        public string ObjectTrace
        {
            get
            {
                if (!mTracingEnabled)
                    return "Debugger is disabled!";
                StringBuilder sb = new StringBuilder();
                // A Stack enumerates from the top, so the innermost object is listed first.
                foreach (string pItem in mObjectTrace)
                {
                    sb.Append("-> ");
                    sb.Append(pItem);
                    sb.Append(' ');
                }
                return sb.ToString();
            }
        }

        public int MaxDepth
        {
            get { return mMaxDepth; }
            set { mMaxDepth = value; }
        }

        public int ActualDepth
        {
            get { return mActualDepth; }
        }

    }
}
