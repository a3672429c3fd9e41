/*
 * Abstract base for dimensions that keeps their gap target and reports XDimensions as entity type.
 * Subclasses supply both ways of applying a changed length: a direct modification command and a
 * bay thickness command proxy.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Commands;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.ProductModeling;

namespace Welnevan.GridManager.CalculatedObjects.Dimensions {
	public abstract class XDimension : GridObject {
		public XDimensionTargets Targets{ get; private set;}
		
		protected XDimension(){}
		
		
		protected XDimension(GridPolygonGroup ownerGroup, XDimensionTargets targets):base(ownerGroup){
			this.Targets = targets;
		}
		
		public override GMEntities EntityType {
			get { return GMEntities.XDimensions; }
		}
		
		/// <summary>
		/// should be provided by the final implementation to ensure derived classes' features are considered
		/// </summary>
		public abstract Command CreateModificationCommand(BayExtensionMode extensionMode, double movementDistance);
		
		public abstract GChangeBayThicknessCommand.Proxy CreateChangeCommandProxy(BayExtensionMode extensionMode, double changedDimensionLenth, ChainingMode chainingMode, IRootTemplateProxy rootTemplateProxy = null);

		/// <summary>
		/// Subclasses call this first and then copy their own fields, as NCBoundXDimension does.
		/// </summary>
		public override void CopyTo (ProjectElement other, DuplicationContext ctx) {
			base.CopyTo (other, ctx);
			var other_ = (XDimension)other;
			other_.Targets = this.Targets;
		}
	}
}
