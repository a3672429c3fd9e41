/*
 * Turns a wireframe group into an object with a work plane and an explode flag. It can build
 * itself from another group's elements and copy its edges into a new sibling object. It can also
 * hand its contents to another group by executing an explode command on the model.
 */
using Welnevan.ProductModeling;
using Welnevan.Math;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe.Queries;

namespace Welnevan.Wireframe {
	public class WireframeObject : WireframeGroup {
		protected WorkPlane mWorkPlane;
		protected bool _isExplodable = true;

		public WorkPlane WorkPlane {
			get { return mWorkPlane; }
			set { mWorkPlane = value;	}
		}

		public bool IsExplodable {
			get { return _isExplodable; }
			set { _isExplodable = value; }
		}

		protected internal WireframeObject() { }

		protected internal WireframeObject(WorkPlane pWorkPlane) : this() {
			mWorkPlane = pWorkPlane;
		}

		protected internal WireframeObject(WireframeGroup pGroup, WorkPlane pWorkPlane)
			: this(pWorkPlane) {

			// AddElement sets each element's Group to this object, moving the elements out of
			// pGroup.
			foreach (WireframeElement element in pGroup.Elements) {
				AddElement(element);
			}
		}

		protected override void DeepCopyFrom(WireframeComponent other, DuplicationContext context) {
			base.DeepCopyFrom(other, context);
			var otherWrfObj = (WireframeObject)other;
			mWorkPlane = context.Duplicate(otherWrfObj.mWorkPlane);
			_isExplodable = otherWrfObj._isExplodable;
		}

        /// <summary>
        /// Adds an empty object beside this one under ParentGroup, then re-adds each local edge's
        /// segment, hidden ones included, within an operation on the duplicate. The work plane and
        /// explode flag are not carried over.
        /// </summary>
        public virtual WireframeObject CreateCopy() {
			var duplicate = new WireframeObject();
            ParentGroup.AddGroup(duplicate);
            mWireframe.BeginOperation(duplicate);
            foreach (WireframeEdge e in AllLocalEdges) mWireframe.AddEdge(e.Segment);
            mWireframe.EndOperation();
			return duplicate;
        }

		public void Explode() {
			// Uses the model's current operation group while it is receiving operations, otherwise
			// its default operation group.
			var newGroup = mWireframe.OperationState == WireframeModel.OperationStates.ReceivingOperations ? mWireframe.OperationGroup : mWireframe.DefaultOperationGroup;
			Explode(newGroup);
		}

        public void Explode(WireframeGroup pNewGroup) {
            mWireframe.Execute(new ExplodeWireframeObjectCommand(this, pNewGroup));
        }
    }
}
