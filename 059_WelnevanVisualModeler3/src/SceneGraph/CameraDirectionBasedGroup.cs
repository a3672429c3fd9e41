using System.Collections.Generic;
using System.Linq;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.SceneGraph
{
	/// <summary>
	/// Holds one VisualGroup per reference direction; ChooseBestFacing picks the group whose
	/// direction best opposes the view.
	/// </summary>
	public sealed class CameraDirectionBasedGroup : VisualNode
	{
		private bool _hasBoundingBox;

		public override bool HasBoundingBox
		{
			get
			{
				return _hasBoundingBox;
			}
		}
		
		public Dictionary<Vect3F, VisualGroup> Items { get; private set; }

		public override IEnumerable<VisualNode> Children
		{
			// Flattens the per-direction groups, so it lists the children of every group rather
			// than the groups themselves.
			get { return Items.Values.SelectMany(g => g.Children); }
		}

		public override int ChildCount
		{
			get { return Items.Values.Sum(h => h.ChildCount); }
		}

		public CameraDirectionBasedGroup()
			: this(ref ApproximateComparerF.LargeTolerance) { }

		public CameraDirectionBasedGroup(ref ApproximateComparerF apx)
		{
			// Keys match by approximate equality, so two nearly equal directions share one group.
			Items = new Dictionary<Vect3F, VisualGroup>(new DirectionComparer(ref apx));
		}

		protected override VisualNode CreateClone()
		{ return new CameraDirectionBasedGroup(); }

		protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
		{
			base.CopyDataIntoClone(context, clone);
			var instance = (CameraDirectionBasedGroup) clone;
			instance._hasBoundingBox = _hasBoundingBox;

			// The depth is raised around duplicating the groups and lowered again afterwards, so
			// the nested copies count as one level deeper.
			context.GetSceneDuplicationSettings().CurrentDepth++;
			instance.Items = context.Duplicate(Items);
			context.GetSceneDuplicationSettings().CurrentDepth--;
		}

		public override void Accept(SceneVisitor visitor)
		{ visitor.VisitCDBGroup(this); }

		protected internal override bool SetHasBoundingBox(bool value)
		{
			_hasBoundingBox = value;
			return true;
		}

		public bool AddDirection(Vect3F referenceDir)
		{
			// Keys are always stored normalised, so a caller may pass a direction of any length.
			referenceDir.Normalize();
			if (Items.ContainsKey(referenceDir))
				return false;
			var grp = new VisualGroup();
			Items.Add(referenceDir, grp);
			NotifyChildAdded(grp);
			return true;
		}

		/// <summary>
		/// Creates the group for this direction on first use, so the direction does not have to be
		/// added first.
		/// </summary>
		public void AssignToDirection(VisualNode child, Vect3F referenceDir)
		{
			referenceDir.Normalize();
			VisualGroup grp;
			// no group for appropriate direction available
			if (!Items.TryGetValue(referenceDir, out grp))
			{
				grp = new VisualGroup();
				Items.Add(referenceDir, grp);
				NotifyChildAdded(grp);
			}
			//add the child to the appropriate group
			grp.Add(child);
		}

		public bool Unassign(VisualNode node, Vect3F referenceDir)
		{
			referenceDir.Normalize();
			VisualGroup grp;
			if (!Items.TryGetValue(referenceDir, out grp))
				return false;
			return grp.Remove(node);
		}

		public void ForgetAboutDirection(Vect3F referenceDir)
		{
			referenceDir.Normalize();
			VisualGroup grp;
			if (!Items.TryGetValue(referenceDir, out grp))
				return;
			// Removes the entry by the normalised key, the same form it was stored under.
			Items.Remove(referenceDir.Normalized);
			NotifyChildDeleted(grp);
		}

		internal override void FinishRemovingChildren()
		{
			foreach (var item in Items.Values)
				item.FinishRemovingChildren();

			base.FinishRemovingChildren();
		}

		public void Clear()
		{
			// Empties each group but keeps the directions and their groups in place.
			foreach (var item in Items.Values)
				item.Clear();
		}

		internal VisualGroup ChooseBestFacing(ref Vect3F lookDirection)
		{
            return ChooseBestFacing(Items, lookDirection);
		}

        /// <summary>
        /// No boundschecks, assumes that at least one element exists in the dictionary, should it be necessary to react on an empty dictionary,
        /// think about a real solution, because if no element exists, this will return default(T), most likely the null-reference, which is unlikely to
        /// be intended... or not
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="chooseFrom"></param>
        /// <param name="viewDirection"></param>
        /// <returns></returns>
        public static T ChooseBestFacing<T>(Dictionary<Vect3F, T> chooseFrom, Vect3F viewDirection)
        {
            // On an empty dictionary this returns default(T). For reference types that is null.
            T candidate = default(T);
            var minSim = float.MaxValue;
            //the view direction should match best with the reverse direction of the child group to be chosen
            foreach (var entry in chooseFrom)
            {
                // The dot product is lowest for the key that points most against the view
                // direction; for unit vectors, opposite ones give -1.
                var sim = viewDirection * entry.Key;
                if (sim < minSim)
                {
                    candidate = entry.Value;
                    minSim = sim;
                }
            }
            return candidate;
        }

        public override string ToString()
        {
            return base.ToString() + string.Format("[{0}]", Items.Count);
        }

        public class DirectionComparer : IEqualityComparer<Vect3F>
		{
			private readonly ApproximateComparerF _apx;

			public DirectionComparer(ref ApproximateComparerF apx)
			{
				this._apx = apx;
			}

			public bool Equals(Vect3F x, Vect3F y)
			{
				return _apx.Equals(x, y);
			}

			/// <summary>
			/// A constant hash code is required because approximately equal vectors can't be hashed
			/// consistently. Every lookup then scans all keys linearly.
			/// </summary>
			public int GetHashCode(Vect3F obj)
			{ return 0; }
		}
	}
}
