/*
 * Two comparers order drawing elements, and hits by their top element, in ascending
 * DrawingPriority. Each is reached through a lazily created shared instance, since its constructor
 * is private.
 */
using System.Collections.Generic;

namespace VisualDrawing.Elements
{
	internal class DrawingPriorityComparer : IComparer<VisualDrawingElement>
	{
		public static DrawingPriorityComparer Comparer
		{
			get
			{
				if (mInstance == null)
					mInstance = new DrawingPriorityComparer();
				return mInstance;
			}
		}

		private DrawingPriorityComparer() { }

		#region IComparer<VisualDrawingElement> Members

		int IComparer<VisualDrawingElement>.Compare(VisualDrawingElement pX, VisualDrawingElement pY)
		{
			// Lower priority sorts first: priorities 3 and 5 give -1, and 5 and 5 give 0.
			if ( pX.DrawingPriority < pY.DrawingPriority ) return -1;
			else if ( pX.DrawingPriority == pY.DrawingPriority ) return 0;
			else return 1;
		}

		#endregion

		#region Members

		private static DrawingPriorityComparer mInstance;

		#endregion
	}

	internal class HitDrawingPriorityComparer : IComparer<Hit>
	{
		public static HitDrawingPriorityComparer Comparer
		{
			get
			{
				if (mInstance == null)
					mInstance = new HitDrawingPriorityComparer();
				return mInstance;
			}
		}

		private HitDrawingPriorityComparer() { }

		#region IComparer<Hit> Members

		int IComparer<Hit>.Compare(Hit pX, Hit pY)
		{
			// Only each hit's Top element is compared, so hits whose top elements share a priority
			// compare as equal.
			if (pX.Top.DrawingPriority < pY.Top.DrawingPriority) return -1;
			else if (pX.Top.DrawingPriority == pY.Top.DrawingPriority) return 0;
			else return 1;
		}

		#endregion

		#region Members

		private static HitDrawingPriorityComparer mInstance;

		#endregion
	}
}
