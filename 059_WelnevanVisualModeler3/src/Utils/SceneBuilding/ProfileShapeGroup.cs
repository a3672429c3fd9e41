/*
 * Holds an ordered list of profile shapes, each paired with a material and visual node properties,
 * so they can be placed and evaluated together. The constructors check that the parallel sequences
 * match in length. Join concatenates groups in order. EvaluateProfiles turns each shape into a
 * ProfileShape through a library context, optionally after applying a 2D transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Utils.SceneBuilding {
    public class ProfileShapeGroup {
        /// <summary>
        /// One entry of the group; its three values are fixed at construction.
        /// </summary>
        public struct Item {
            public Item(IProfileShape shape, IVisualMaterial material, VisualNodeProperties visualNodeProperties) {
                Shape = shape;
                Material = material;
                VisualNodeProperties = visualNodeProperties;
            }

            public IProfileShape Shape { get; }
            public IVisualMaterial Material { get; }
            public VisualNodeProperties VisualNodeProperties { get; }
        }

        public Item[] Items { get; }

        /// <summary>
        /// Materializes the sequences with ToArray and defers to the array constructor. A null
        /// visualNodeProperties is passed through, so the defaults apply.
        /// </summary>
        public ProfileShapeGroup(IEnumerable<IProfileShape> shapes, IEnumerable<IVisualMaterial> materials, IEnumerable<VisualNodeProperties> visualNodeProperties = null) :
                         this(shapes.ToArray(), materials.ToArray(), visualNodeProperties == null ? null : visualNodeProperties.ToArray()) {
        }

        /// <summary>
        /// Mismatched lengths throw ArgumentException. A null visualNodeProperties array gives
        /// every item VisualNodeProperties.All, and empty arrays give an empty group.
        /// </summary>
        public ProfileShapeGroup(IProfileShape[] shapes, IVisualMaterial[] materials, VisualNodeProperties[] visualNodeProperties = null) {
            if (shapes.Length != materials.Length) {
                throw new ArgumentException("shapes.Length != materials.Length");
            }

            if (visualNodeProperties != null && shapes.Length != visualNodeProperties.Length) {
                throw new ArgumentException("shapes.Length != visualNodeProperties.Length");
            }

            Items = new Item[shapes.Length];
            for (int i = 0; i < shapes.Length; ++i) {
                VisualNodeProperties vnp = visualNodeProperties?[i] ?? VisualNodeProperties.All;
                Items[i] = new Item(shapes[i], materials[i], vnp);
            }
        }

        /// <summary>
        /// Carries every item's node properties, so the three lists stay aligned and the length
        /// checks pass. For example, groups of 2 and 3 items join into one group of 5 items in the
        /// same order.
        /// </summary>
        public static ProfileShapeGroup Join(IEnumerable<ProfileShapeGroup> groups) {
            List<IProfileShape> shapes = new List<IProfileShape>();
            List<IVisualMaterial> materials = new List<IVisualMaterial>();
            List<VisualNodeProperties> nodeProperties = new List<VisualNodeProperties>();
            foreach (ProfileShapeGroup g in groups) {
                shapes.AddRange(g.Items.Select(i => i.Shape));
                materials.AddRange(g.Items.Select(i => i.Material));
                nodeProperties.AddRange(g.Items.Select(i => i.VisualNodeProperties));
            }

            return new ProfileShapeGroup(shapes, materials, nodeProperties);
        }

        public static ProfileShapeGroup Join(params ProfileShapeGroup[] groups) {
            return Join((IEnumerable<ProfileShapeGroup>)groups);
        }

        public IEnumerable<ProfileShape> EvaluateProfiles(IObjectContext library) {
            // The Select is deferred, so the profiles are evaluated again on each enumeration.
            return Items.Select(i => i.Shape.EvaluateProfile(library));
        }

        public IEnumerable<ProfileShape> EvaluateProfiles(IObjectContext library, Transform2D transform) {
            return Items.Select(i => i.Shape.Transform(transform).EvaluateProfile(library));
        }
    }
}
