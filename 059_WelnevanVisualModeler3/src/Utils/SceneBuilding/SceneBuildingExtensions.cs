/*
 * Adds fluent helpers that return new ProfileShapeGroup instances with every shape moved by a 2D
 * transform, plus a Join shortcut over a sequence of groups.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Utils.SceneBuilding {
    public static class SceneBuildingExtensions {
        public static ProfileShapeGroup Transform(this ProfileShapeGroup group, Transform2D transform) {
            // Only shapes and materials are passed on, so each item of the result gets
            // VisualNodeProperties.All.
            return new ProfileShapeGroup(group.Items.Select(i => i.Shape.Transform(transform)),
                                         group.Items.Select(i => i.Material));
        }

        /// <summary>
        /// The angle is in radians and goes into a Rotation2D that is applied through Transform.
        /// </summary>
        public static ProfileShapeGroup Rotate(this ProfileShapeGroup group, double angleRad) {
            return group.Transform(new Rotation2D { Angle = angleRad });
        }

        public static ProfileShapeGroup Translate(this ProfileShapeGroup group, Vect2 translation) {
            return group.Transform(new Translation2D { Translation = translation });
        }

        /// <summary>
        /// Wraps dx and dy in a Vect2. For example, (1, 2) shifts every shape one unit along x and
        /// two along y.
        /// </summary>
        public static ProfileShapeGroup Translate(this ProfileShapeGroup group, double dx, double dy) {
            return group.Translate(new Vect2(dx, dy));
        }

        public static ProfileShapeGroup Join(this IEnumerable<ProfileShapeGroup> groups) {
            return ProfileShapeGroup.Join(groups);
        }
    }
}
