using System;
using System.Collections.Generic;
using Framework3D.Geometry;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Framework3D.VirtualDatabase.LockDimensionInfo
{
    /// <summary>
    /// A tree of locked dimensions along one axis. The root spans the full size and the children
    /// are locked sub-spans nested inside it.
    /// </summary>
    [Serializable]
    public class LockDimensionTree : LockTree
    {
        public LockDimensionRoot Root { get; set; }
        private LockDimensionTree() { }
        public LockDimensionTree(LockOrientation orientation)
        {
            this.Root = new LockDimensionRoot(orientation);
        }
        public LockDimensionTree(LockDimensionTree tree)
        {
            this.Root = new LockDimensionRoot(tree.Root);
        }

        public LockDimensionTree(LockDimensionRoot root)
        {
            this.Root = new LockDimensionRoot(root);
        }

        /// Retourne la direction de l'arbre (arbre Z, Y ou X)
        public override Vect3 Direction()
        {
            return Root.Direction();
        }

        ///Ajoute les enfants contenus dans un arbre, à l'arbre courant
        public void addContainedTree(LockDimensionTree tree)
        {
            // A locked root from the other tree is added as a node, or locks this root when its
            // planes are the same.
            if (tree.Root.Locked)
            {
                LockDimensionNode containedRootChild = new LockDimensionNode(tree.Root.Plane1, tree.Root.Plane2, tree.Root.Orientation);

                ///Si les plans sont identiques, on verouille la racine du noeud courant
                if (this.Root.EqualsPlanes(containedRootChild))
                {
                    this.Root.Locked = true;
                }
                else
                {
                    this.Root.addNode(containedRootChild);
                }
            }
            foreach (LockDimensionNode containedChild in tree.Root.Children)
            {
                ///Si les plans sont identiques, on verouille la racine du noeud courant
                if (this.Root.EqualsPlanes(containedChild))
                {
                    this.Root.Locked = true;
                }
                else
                {
                    this.Root.addNode(containedChild);
                }
            }
        }

        /// Récupère le noeud d'arbre du même côté que le noeud d'arbre passé en paramètre
        public override LockDimensionNode getEqualNode(LockDimensionNode node)
        {
            return Root.getEqualNode(node);
        }

        ///Verrouille une dimension passée en paramètre 
        public void LockDimension(LockDimensionNode node)
        {
            Root.LockDimension(node);
        }

        ///Verrouille ou deverouille une dimension en fonction du paramètre
        public override void LockDimension(LockDimensionNode node, bool isLocked)
        {
            ///Si la dimension entrée est dans la même direction que l'arbre, on fait l'opération désirée, sinon, on ne fait rien
            if (Direction().IsParallelTo(node.Direction()))
            {
                if (isLocked)
                {
                    if (Root.EqualsPlanes(node))
                        Root.Locked = isLocked;
                    else
                        Root.addNode(node);
                }
                else
                {
                    Root.removeNode(node);
                }
            }
        }

        ///Met à jour tous les positions de noeuds des vertices déplacés en mettant à jour le dernier plan de chaque noeud 
        public void updateNodes(List<HydroWireframeVertex> pVertices, List<Vect3> offset, HydroWireframeCoveringFace coveringFace)
        {
            Root.updateNodes(pVertices, offset);
        }

        ///Renvoie si un noeud est verrouillé par la taille d'au moins un de ses enfants
        private bool IsLockedByChildren(LockDimensionNode node)
        {
            bool isEqualNodeContained = getEqualNode(node) != null;
            LockDimension(node);
            bool response = node.IsLockedByChildren();
            if (!isEqualNodeContained)
            {
                Root.removeNode(node);
            }

            return response;
        }

        ///Renvoie si un noeud peut etre étirer en fonction des dimensions verrouillées de l'arbre
        public bool IsResizable(LockDimensionNode node)
        {
            // The root can be resized only when its children do not cover it.
            if (node.EqualsPlanes(Root))
                return !Root.IsLockedByChildren();

            bool response = true;
            bool isEqualNodeContained = getEqualNode(node) != null;
            // Adds the node for the test, if needed, and takes it out again before returning so
            // the tree is unchanged.
            if (!isEqualNodeContained)
            {
                LockDimension(node);
            }

            // A node whose size is fixed by its locked children cannot be resized. Otherwise it
            // must fit against every locked node at the top level.
            if (node.IsLockedByChildren())
            {
                response = false;
            }
            else if (Root.Locked)
            {
                response = response && Root.IsResizable(node);
            }
            else
            {
                foreach (LockDimensionNode containedNode in Root.Children)
                {
                    response = response && containedNode.IsResizable(node);
                    if (!response)
                    {
                        break;
                    }
                }
            }

            if (!isEqualNodeContained)
            {
                Root.removeNode(node);
            }
            return response;
        }

        public bool removeNode(LockDimensionNode node)
        {
            return Root.removeNode(node);
        }

        public List<LockDimensionNode> getLockedDimensionContainedInto(LockDimensionNode node)
        {
            List<LockDimensionNode> containedNodes = new List<LockDimensionNode>();
            bool isEqualNodeContained = getEqualNode(node) != null;
            if (!isEqualNodeContained)
            {
                Root.addNode(node);
            }

            if (!node.EqualsPlanes(Root))
            {
                // The list returned is the node's own child list, taken while the temporary node
                // is in the tree. It is not copied.
                containedNodes = node.Children;
            }
            else
            {
                containedNodes = Root.Children;
            }

            if (!isEqualNodeContained)
            {
                Root.removeNode(node);
            }
            return containedNodes;
        }


        ///Retourne si un noeud est verrouillé dans une direction
        public bool IsLockedDirection(LockDimensionNode node, Vect3 direction)
        {
            // Takes an existing equal node out for the test so it does not count as a lock on
            // itself. Every return path puts it back.
            bool isEqualNodeContained = getEqualNode(node) != null;
            if (isEqualNodeContained)
            {
                Root.removeNode(node);
            }
            ///On regarde si un noeud est verrouillé dans les deux dimensions perpendiculaire à la direction
            if (IsLockedByChildren(node))
            {
                if (isEqualNodeContained)
                    this.LockDimension(node);
                return true;
            }

            Plane3 planeDirection = node.getPlaneDirection(direction);
            bool res = false;
            if (Root.Locked)
            {
                res = Root.IsLockedDirection(planeDirection, node, direction);
                if (res)
                {
                    if (isEqualNodeContained)
                        this.LockDimension(node);
                    return res;
                }
            }

            foreach (LockDimensionNode containedNode in Root.Children)
            {
                if (containedNode.IsLockedDirection(planeDirection, node, direction))
                {
                    res = true;
                    break;
                }
            }
            if (isEqualNodeContained)
                this.LockDimension(node);
            return res;

        }

        ///Transforme les plans de l'arbre
        public override void HomogenTransform(Matrix4x4 matSource)
        {
            Root.HomogenTransform(matSource);
        }

        /// <summary>
        /// Spreads the offset in proportion to each node's Distance. For example, with distances 2
        /// and 6 and offset 4, the shares are 1 and 3. If the distances total zero, the shares are
        /// not finite.
        /// </summary>
        private List<LockDimensionNode> ComputeAssociatedOffset(double offset, List<LockDimensionNode> listNodesToResize, out List<double> listAssociatedOffsets)
        {
            listAssociatedOffsets = new List<double>();
            List<LockDimensionNode> listTempNodesToResize = new List<LockDimensionNode>();

            double totalResizableSize = 0;
            listNodesToResize.ForEach(delegate (LockDimensionNode node) { totalResizableSize += node.Distance; });
            foreach (LockDimensionNode node in listNodesToResize)
            {
                double associatedOffset = node.Distance / totalResizableSize * offset;
                listTempNodesToResize.Add(node);
                listAssociatedOffsets.Add(associatedOffset);
            }
            return listTempNodesToResize;
        }

        ///Calcule l'ensemble des dimensions pouvant être étirer en fonction du noeud à étirer, dans le cas où un offset est spécifié
        private void ComputeResizableDimensions(double offset, LockDimensionNode edgeNodeToResize, out List<LockDimensionNode> listNodesToResize, out List<double> listAssociatedOffsets, HashSet<HydroWireframeEdge> edges)
        {
            //Récupère la liste des noeuds pouvant être dimensionné pour l'offset donné
            Root.ComputeListNodesToResize(edgeNodeToResize, out listNodesToResize, edges);
            /// Calcule la valeur associé à l'offset sur le noeud à stretcher, sur les noeuds du dessous pour appliquer,
            /// l'offset de manière proportionnelle sur chaque noeud du dessous
            List<LockDimensionNode> listTempNodes =
                ComputeAssociatedOffset(offset, listNodesToResize, out listAssociatedOffsets);
            listNodesToResize = listTempNodes;
            //Vu qu'il faut qu'on applique l'offset sur au moins un noeud
            if (listNodesToResize.Count == 0)
            {
                // When no node can take the change, the whole offset goes to the node being
                // resized.
                listNodesToResize.Add(edgeNodeToResize);
                listAssociatedOffsets.Add(offset);
            }
        }

        ///Pour un noeud ainsi qu'un offset passé en paramètre donne la liste des noeuds à dimensionner
        public void GetListNodesToResize(LockDimensionNode edgeNodeToResize, double offset, Vect3 direction, out List<LockDimensionNode> listNodeToResize, out List<double> listAssociatedOffsets, HashSet<HydroWireframeEdge> edges)
        {
            ComputeResizableDimensions(offset, edgeNodeToResize, out listNodeToResize, out listAssociatedOffsets, edges);

            bool isEqualNodeContained = this.getEqualNode(edgeNodeToResize) != null;
            ///On ajoute temporairement le noeud à l'arbre
            if (!isEqualNodeContained)
            {
                LockDimension(edgeNodeToResize);
            }

            LockDimensionNode parentNode = Root.getParentNode(edgeNodeToResize);
            //Si le noeud à dimensionner a un parent
            if (parentNode != null)
            {
                List<LockDimensionNode> listParentNodesToResize;
                List<double> listParentAssociatedOffset;
                //Récupère la liste des noeuds pouvant être dimnesionné pour l'offset donné dans la dimension opposé
                ComputeResizableDimensions(-offset, parentNode, out listParentNodesToResize, out listParentAssociatedOffset, edges);
                //Parcourt chaque noeud du dessus de la dimension pouvant être dimensionnés
                for (int i = listParentNodesToResize.Count - 1; i >= 0; i--)
                {
                    LockDimensionNode n = listParentNodesToResize[i];
                    bool hasDirection = n.IsLocatedInTheDirectionOf(direction, edgeNodeToResize);
                    //Si le noeud du dessus n'a pas la même direction que le noeud à étirer, alors on enlève contribution dans le calcul de l'offset
                    if (!hasDirection)
                    {
                        // A dropped node's share is given to the rest in proportion to their
                        // distances, so the parent's total stays -offset.
                        listParentNodesToResize.RemoveAt(i);
                        double totalDistance = 0;
                        listParentNodesToResize.ForEach(delegate (LockDimensionNode val) { totalDistance += val.Distance; });
                        double parentOffset = listParentAssociatedOffset[i];
                        listParentAssociatedOffset.RemoveAt(i);
                        for (int j = 0; j < listParentNodesToResize.Count; j++)
                            listParentAssociatedOffset[j] += parentOffset * (listParentNodesToResize[j].Distance / totalDistance);
                    }
                }
                listNodeToResize.AddRange(listParentNodesToResize);
                listAssociatedOffsets.AddRange(listParentAssociatedOffset);
            }

            //Si le noeud à étirer n'était pas dans l'arbre à la base, alors on retire le noeud de la liste chaînée de l'arbre
            if (!isEqualNodeContained)
            {
                // Takes out only a node this method added, so an existing lock stays in the tree.
                removeNode(edgeNodeToResize);
            }
        }
    }
}
