/*
 * Picks one resource for every vertex, edge and face of a wireframe source and hands it back to
 * that element's own collection through SetValidResource. Validate runs three passes, one per
 * element kind, in the order named by Sequence. Each pass calls a GetValid…Resource method, and
 * all three lead into one generic search. That search takes the first resource that passes a
 * compatibility check and otherwise falls back to a default-resource factory. With the base
 * members every resource passes and every factory returns null, so the first resource in each
 * collection wins; subclasses change this by overriding the order, the checks or the factories.
 */
using System;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Wireframe
{
    public class DefaultWireframeResourceValidator : IWireframeResourceValidator
    {
        #region props

        /// <summary>
        /// Each member names an order for the three passes; Validate reads it through the Sequence
        /// property.
        /// </summary>
        public enum ValidationSequence
        {
            VerticesEdgesFaces,
            VerticesFacesEdges,
            EdgesVerticesFaces,
            EdgesFacesVertices,
            FacesVerticesEdges,
            FacesEdgesVertices,
        }

        /// <summary>
        /// With alwaysDuplicate left at true, a found resource is passed on as its Clone instead of
        /// the instance already held in the collection.
        /// </summary>
        public DefaultWireframeResourceValidator(bool alwaysDuplicate = true)
        {
            AlwaysDuplicate = alwaysDuplicate;
        }

        public bool AlwaysDuplicate { get; }
        /// <summary>
        /// Override this to change the pass order; the base runs vertices, then edges, then faces.
        /// </summary>
        protected virtual ValidationSequence Sequence => ValidationSequence.VerticesEdgesFaces;

        #endregion

        #region IWireframeResourceValidator

        /// <summary>
        /// Each case runs all three passes exactly once. A Sequence value outside the six named
        /// members matches no case, so nothing is validated.
        /// </summary>
        public void Validate(IWireframeElementSource wireframeElements)
        {
            switch (Sequence)
            {
                case ValidationSequence.VerticesEdgesFaces:
                    ValidateVertices(wireframeElements);
                    ValidateEdges(wireframeElements);
                    ValidateFaces(wireframeElements);
                    break;
                case ValidationSequence.VerticesFacesEdges:
                    ValidateVertices(wireframeElements);
                    ValidateFaces(wireframeElements);
                    ValidateEdges(wireframeElements);
                    break;
                case ValidationSequence.EdgesVerticesFaces:
                    ValidateEdges(wireframeElements);
                    ValidateVertices(wireframeElements);
                    ValidateFaces(wireframeElements);
                    break;
                case ValidationSequence.EdgesFacesVertices:
                    ValidateEdges(wireframeElements);
                    ValidateFaces(wireframeElements);
                    ValidateVertices(wireframeElements);
                    break;
                case ValidationSequence.FacesVerticesEdges:
                    ValidateFaces(wireframeElements);
                    ValidateVertices(wireframeElements);
                    ValidateEdges(wireframeElements);
                    break;
                case ValidationSequence.FacesEdgesVertices:
                    ValidateFaces(wireframeElements);
                    ValidateEdges(wireframeElements);
                    ValidateVertices(wireframeElements);
                    break;
            }
        }

        #endregion

        #region ValidateElements

        /// <summary>
        /// The resource is chosen from the vertex's own collection and then handed back to that
        /// same collection; edges and faces below follow the same pattern over AllEdges and
        /// AllFaces.
        /// </summary>
        protected virtual void ValidateVertices(IWireframeElementSource wireframeElements)
        {
            foreach (var vert in wireframeElements.Verts)
            {
                var vertRsc = GetValidVertexResource(vert);
                vert.ResourceCollection.SetValidResource(vertRsc, vert);
            }
        }

        protected virtual void ValidateEdges(IWireframeElementSource wireframeElements)
        {
            foreach (var edge in wireframeElements.AllEdges)
            {
                var edgeRsc = GetValidEdgeResource(edge);
                edge.ResourceCollection.SetValidResource(edgeRsc, edge);
            }
        }

        protected virtual void ValidateFaces(IWireframeElementSource wireframeElements)
        {
            foreach (var face in wireframeElements.AllFaces)
            {
                var faceRsc = GetValidFaceResource(face);
                face.ResourceCollection.SetValidResource(faceRsc, face);
            }
        }

        #endregion

        #region CreateDefaultResource

        /// <summary>
        /// Fallback used when no resource in the element's collection passes the check. The base
        /// returns null for all three kinds, so an element with an empty collection gets null
        /// passed to SetValidResource.
        /// </summary>
        protected virtual WireframeResource CreateDefaultEdgeResource(WireframeEdge edge)
        {
            return null;
        }

        protected virtual WireframeResource CreateDefaultFaceResource(WireframeFace face)
        {
            return null;
        }

        protected virtual WireframeResource CreateDefaultVertexResource(WireframeVertex vertex)
        {
            return null;
        }

        #endregion

        #region GetValidResource

        protected virtual WireframeResource GetValidEdgeResource(WireframeEdge edge)
        {
            return GetValidResource(edge, IsEdgeCompatibleWithResource, CreateDefaultEdgeResource);
        }

        protected virtual WireframeResource GetValidFaceResource(WireframeFace face)
        {
            return GetValidResource(face, IsFaceCompatibleWithResource, CreateDefaultFaceResource);
        }

        protected virtual WireframeResource GetValidVertexResource(WireframeVertex vertex)
        {
            return GetValidResource(vertex, IsVertexCompatibleWithResource, CreateDefaultVertexResource);
        }

        /// <summary>
        /// Scans the collection in its own order and stops at the first resource the predicate
        /// accepts. Example: with the base checks and a collection [A, B], A is found, and with
        /// AlwaysDuplicate true A.Clone() is returned. With an empty collection the factory's
        /// result is returned as is, never cloned.
        /// </summary>
        private WireframeResource GetValidResource<TElement>(
            TElement element,
            Func<TElement, WireframeResource, bool> validatorFunc,
            Func<TElement, WireframeResource> createDefaultRscFunc)
            where TElement : WireframeElement
        {
            var resource = element.ResourceCollection.FirstOrDefault(rsc => validatorFunc(element, rsc));
            if (resource == null)
            {
                return createDefaultRscFunc(element);
            }

            return AlwaysDuplicate ? resource.Clone() : resource;
        }

        #endregion

        #region IsCompatibleWithResource

        /// <summary>
        /// Returning true accepts any resource, which makes the first entry of the collection win;
        /// overrides can narrow this for each element kind.
        /// </summary>
        protected virtual bool IsEdgeCompatibleWithResource(WireframeEdge edge, WireframeResource resource)
        {
            return true;
        }

        protected virtual bool IsFaceCompatibleWithResource(WireframeFace face, WireframeResource resource)
        {
            return true;
        }

        protected virtual bool IsVertexCompatibleWithResource(WireframeVertex vertex, WireframeResource resource)
        {
            return true;
        }

        #endregion
    }
}
