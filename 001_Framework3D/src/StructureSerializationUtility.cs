/*
 * Saves a Structure's wireframe model and building-block chains to the memory buffer writer as a
 * flat binary stream, and rebuilds them from the reader. Objects refer to each other by their
 * position in the ContextLinker's lists. The writer fills those lists first, and the reader
 * creates empty instances in the same order, so each integer in the stream maps back to the right
 * object. Both sides walk one fixed sequence: linker header, group tags, covering faces, vertices,
 * edges, faces, group bodies, then chains with their blocks and connections. Nothing is tagged or
 * measured on reading, so every Read must consume exactly what its Write produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenviRen.Structure;
using Kernel.dotnet.MemoryBuffer;
using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Wireframe;
using Welnevan.ParametricBlocks;
using Welnevan.AppFwExt.ProjectFramework;
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using Framework3D.VirtualDatabase.LockDimensionInfo;
using System.Reflection;
namespace Framework3D
{
    /// <summary>
    /// Holds only extension methods, paired as Write and Read per type. Each Read expects the
    /// buffer to stand exactly where the matching Write's output begins. Most methods return false
    /// at once if the buffer already reports an error, so one failure early in the stream turns the
    /// remaining calls into no-ops.
    /// </summary>
    public static class StructureSerializationUtility
    {
        /// <summary>
        /// Shared index table for one save or one load. On writing, each list fixes the integer
        /// that stands for an object in the stream: its list position, found with List.IndexOf,
        /// which gives -1 when the object is absent. On reading, the same lists are filled in the
        /// same order, so those integers index back to the rebuilt objects. One instance must serve
        /// a whole Structure Read or Write.
        /// </summary>
        public class ContextLinker
        {
            /// <summary>
            /// Vertices in stream order. Edges and faces store their vertices as positions in this
            /// list, so every vertex must be read before the first edge.
            /// </summary>
            public List<HydroWireframeVertex> vertexLink;
            /// <summary>
            /// Edges in stream order. End edges and faces store positions here. End edges are read
            /// with their vertex, before any edge exists, so their indexes wait in
            /// endEdgeToResolve.
            /// </summary>
            public List<HydroWireframeEdge> edgeLink;
            /// <summary>
            /// Faces in stream order. Infill groups name their ParentFace by a position here, which
            /// is why group bodies are read only after all faces.
            /// </summary>
            public List<HydroWireframeFace> faceLink;
            /// <summary>
            /// Covering faces in stream order. A face stores a position in this list, or -1 for no
            /// covering face.
            /// </summary>
            public List<HydroWireframeCoveringFace> covfaceLink;
            /// <summary>
            /// Wireframe groups, with the model's RootGroup at index 0. The root is never written
            /// as an entry, only referred to. The reader puts the existing root at index 0 and adds
            /// the read groups from index 1 on.
            /// </summary>
            public List<WireframeGroup> groupLink;
            /// <summary>
            /// Chains in stream order. On reading these are empty instances made by Read and filled
            /// later by the chain Read. BuildingBlocks then takes this very list object as its
            /// chain list.
            /// </summary>
            public List<BuildingBlockChain> buildingBlockChains;
            /// <summary>
            /// Blocks of all chains in one flat list, chain after chain, so a block index is global
            /// across chains. Connections, connection faces and dimensions all refer to blocks by
            /// this index.
            /// </summary>
            public List<BuildingBlock> buildingBlocks;
            /// <summary>
            /// Model that read groups, vertices, edges and faces are constructed against. It must
            /// be set before any wireframe Read, because every one of those creations uses it.
            /// </summary>
            public HydroWireframeModel model;
            /// <summary>
            /// Pairs of an end edge and the stream index of its edge. They are collected while
            /// vertices are read and resolved by LinkEndEdgeToEdge once edgeLink is complete.
            /// </summary>
            public List<Tuple<HydroWireframeEndEdge, int>> endEdgeToResolve;
            /// <summary>
            /// Sets each queued end edge's Edge from edgeLink. This is valid only after every edge
            /// has been read, since a stored index may point to any edge, including ones read after
            /// the vertex that owns the end edge. Only indexes above -1 were queued, so end edges
            /// saved without an edge are not touched here.
            /// </summary>
            public void LinkEndEdgeToEdge()
            {
                foreach (var tuple in endEdgeToResolve)
                {
                    tuple.Item1.Edge = edgeLink[tuple.Item2];
                }
            }
            /// <summary>
            /// Connections of all chains in one flat list, ordered like buildingBlocks. Blocks list
            /// their connections only by index here; chains write both index and body.
            /// </summary>
            public List<Connection> connections = new List<Connection>();
            /// <summary>
            /// Starts every list empty except buildingBlockChains. That list stays null until Read
            /// creates it or the Structure Write assigns it, so Write needs it assigned first.
            /// </summary>
            public ContextLinker()
            {
                vertexLink = new List<HydroWireframeVertex>();
                edgeLink = new List<HydroWireframeEdge>();
                faceLink = new List<HydroWireframeFace>();
                covfaceLink = new List<HydroWireframeCoveringFace>();
                groupLink = new List<WireframeGroup>();
                buildingBlocks = new List<BuildingBlock>();
                connections = new List<Connection>();
                endEdgeToResolve = new List<Tuple<HydroWireframeEndEdge, int>>();
            }
            /// <summary>
            /// Reads the header produced by Write and creates bare instances for every chain, block
            /// and connection, so later reads can resolve indexes into them before their contents
            /// arrive. Example: version 0, chain count 2, block count 3 with type bytes 1, 5 and
            /// 28, then connection count 2. This yields two empty chains, a Geometry.Blocks.PB001,
            /// a PB005, a PergolaMain and two new Connection objects.
            /// </summary>
            public bool Read(IHN_MemoryReader buffer)
            {
                if (buffer.error()) return false;

                byte version = buffer.readByte();

                int bbcCount = buffer.readInt32();
                buildingBlockChains = new List<BuildingBlockChain>();
                for (int i = 0; i < bbcCount; ++i)
                {
                    // The chain is built by reflection with NonPublic allowed, which reaches a
                    // non-public parameterless constructor. Its WireframeObject, blocks and
                    // connections come later from the chain Read.
                    var bbc = Activator.CreateInstance(typeof(BuildingBlockChain), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, System.Globalization.CultureInfo.InvariantCulture) as BuildingBlockChain;
                    buildingBlockChains.Add(bbc);
                }

                {
                    int blockCount = buffer.readInt32();
                    for (int i = 0; i < blockCount; ++i)
                    {
                        // Each block is created from its type byte alone. A byte CreateBlock does
                        // not map gives null, which is still added, so the positions of later
                        // blocks stay aligned with the writer's indexes.
                        BuildingBlock block = StructureSerializationUtility.CreateBlock(buffer.readByte());
                        buildingBlocks.Add(block);
                    }
                }
                int connectionCount = buffer.readInt32();
                connections = new List<Connection>();
                for (int i = 0; i < connectionCount; ++i)
                {
                    // Connections start empty. Each one gets its blocks and merge flags when the
                    // chain that lists it is read.
                    connections.Add(new Connection());
                }
                return !buffer.error();
            }
            /// <summary>
            /// Writes only the counts and each block's type ID, which is all the reader needs to
            /// pre-create the objects. Their contents go out later, with the chains. Type bytes are
            /// written in buildingBlocks order, so reader and writer positions match.
            /// </summary>
            public bool Write(IHN_MemoryWriter buffer)
            {
                if (buffer.error()) return false;
                byte version = 0;
                buffer.writeByte(version, "Version");

                // Only the chain count is written here, since every chain is created the same way
                // on reading.
                buffer.writeInt32(buildingBlockChains.Count, "buildingBlockChains");
                buffer.writeInt32(buildingBlocks.Count, "buildingBlockCount");
                foreach (var block in buildingBlocks)
                {
                    buffer.writeByte(block.GetTypeID(), "BlockType");
                }
                buffer.writeInt32(connections.Count, "connections");
                return !buffer.error();
            }
        }
        /// <summary>
        /// Type tag written before each non-root group. These byte values live in saved streams and
        /// must keep their numbers. On reading, a byte not listed here falls back to a plain
        /// WireframeGroup.
        /// </summary>
        private enum WireframeGroupType : byte
        {
            WireframeGroup = 0,
            BuildingBlockWireframeObject = 1,
            HydroWireframeInfillGroup = 2,
            HydroWireframeConstructionGroup = 3,
            HydroWireframeSash = 4
        }



        /// <summary>
        /// Entry point for loading. Reads the outer version byte, then the linker header, the
        /// wireframe and the blocks, in the order Structure.Write emitted them, sharing one
        /// ContextLinker. The header must come first because groups and chains refer to its
        /// pre-created chains and blocks. The wireframe must precede the blocks because chains look
        /// up their BuildingBlockWireframeObject in groupLink.
        /// </summary>
        public static bool Read(this Structure structure, IHN_MemoryReader buffer)
        {
            byte version = buffer.readByte();
            var linker = new ContextLinker();
            // Set before the wireframe read, since new groups, vertices, edges and faces are all
            // constructed against linker.model.
            linker.model = structure.Wireframe as HydroWireframeModel;
            linker.Read(buffer);
            structure.Wireframe.Read(buffer, linker);
            structure.Blocks.Read(buffer, linker);
            return true;
        }
        /// <summary>
        /// Entry point for saving. Fills the linker's index lists from the current model and block
        /// chains, then writes the version byte, linker header, wireframe and blocks in the order
        /// Read expects.
        /// </summary>
        public static bool Write(this Structure structure, IHN_MemoryWriter buffer)
        {
            HydroWireframeModel wm = structure.Wireframe as HydroWireframeModel;
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            var linker = new ContextLinker();
            // RootGroup is moved to index 0 wherever it sits in AllGroups, because the wireframe
            // Write skips index 0 and the reader puts the existing root there. Example: AllGroups
            // [A, root, B] becomes [root, A, B]. The stream then holds a group count of 2, and a
            // reference to B is written as 2.
            linker.groupLink = wm.AllGroups.ToList();
            linker.groupLink.Remove(structure.Wireframe.RootGroup);
            linker.groupLink.Insert(0, structure.Wireframe.RootGroup);

            linker.covfaceLink = wm.CoveringFaces.ToList();
            // These lists fix the stream order of vertices, edges and faces. Every later reference
            // to one of them is written as its position in the matching list.
            linker.vertexLink = wm.Verts.Select(x => x as HydroWireframeVertex).ToList();
            linker.edgeLink = wm.AllEdges.Select(x => x as HydroWireframeEdge).ToList();
            linker.faceLink = wm.AllFaces.Select(x => x as HydroWireframeFace).ToList();
            linker.buildingBlockChains = structure.Blocks.Chains.ToList();
            // Blocks and connections are appended chain after chain. Example: chain 0 holds b0 and
            // b1, chain 1 holds b2, giving indexes b0=0, b1=1, b2=2. An index alone therefore
            // identifies a block without naming its chain.
            foreach (var chain in structure.Blocks.Chains)
            {
                linker.buildingBlocks.AddRange(chain.Blocks.ToList());
                linker.connections.AddRange(chain.Connections.ToList());
            }

            linker.Write(buffer);
            structure.Wireframe.Write(buffer, linker);
            structure.Blocks.Write(buffer, linker);


            return !buffer.error();
        }

        /// <summary>
        /// Writes the model with two passes over the non-root groups. The first pass writes only
        /// type bytes, so the reader can create the groups empty before vertices, edges and faces
        /// refer to them. The second pass, after the faces, writes the group bodies, which
        /// themselves refer to faces, chains and other groups. Between the passes come StrapN and
        /// two flags, the covering faces, then vertices, edges and faces, each preceded by its
        /// count.
        /// </summary>
        public static bool Write(this WireframeModel wireframe, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            var hwm = wireframe as HydroWireframeModel;
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            // The root at index 0 is not counted. Example: groupLink [root, A, B] writes 2.
            buffer.writeInt32(linker.groupLink.Count() - 1, "GroupCount");
            {
                var it = linker.groupLink.GetEnumerator();
                // This first MoveNext lands on the root at index 0, so the while loop starts from
                // index 1.
                it.MoveNext();
                while (it.MoveNext())
                {
                    var group = it.Current;
                    // Infill is tested first and plain WireframeGroup is the fallback. If one of
                    // these types derives from another, the first matching test decides the tag.
                    // The body pass below uses the same order, so each tag and its body stay
                    // consistent.
                    if (group is HydroWireframeInfillGroup)
                        buffer.writeByte((byte)WireframeGroupType.HydroWireframeInfillGroup, "groupType");
                    else if (group is BuildingBlockWireframeObject)
                        buffer.writeByte((byte)WireframeGroupType.BuildingBlockWireframeObject, "groupType");
                    else if (group is HydroWireframeConstructionGroup)
                        buffer.writeByte((byte)WireframeGroupType.HydroWireframeConstructionGroup, "groupType");
                    else if (group is HydroWireframeSash)
                        buffer.writeByte((byte)WireframeGroupType.HydroWireframeSash, "groupType");
                    else
                        buffer.writeByte((byte)WireframeGroupType.WireframeGroup, "groupType");
                }
            }

            buffer.writeInt32(hwm.StrapN, "StrapN");
            buffer.writeBool(wireframe.LazyCoveringPlaneEvaluation, "LazyCoveringPlaneEvaluation");
            buffer.writeBool(wireframe.CommandExecutionInProgress, "CommandExecutionInProgress");

            // Covering faces go out before vertices so the reader holds them in covfaceLink when
            // faces are read. Their own records contain no indexes.
            buffer.writeInt32(linker.covfaceLink.Count, "CoveringFaceCount");
            foreach (var coveface in linker.covfaceLink)
            {
                coveface.Write(buffer);
            }

            // The count comes from VertCount while the loop runs over vertexLink. The reader loops
            // the count, so the two must agree.
            buffer.writeInt32(wireframe.VertCount, "VertCount");
            foreach (var vert in linker.vertexLink)
            {
                vert.Write(buffer, linker);
            }

            // The same count-then-records pattern holds for edges. Each edge record refers back to
            // vertices already written.
            buffer.writeInt32(wireframe.EdgeCount, "EdgeCount");
            foreach (var edge in linker.edgeLink)
            {
                edge.Write(buffer, linker);
            }

            // Faces come last among the elements because they refer to vertices, edges, covering
            // faces and groups.
            buffer.writeInt32(wireframe.FaceCount, "FaceCount");
            foreach (var face in linker.faceLink)
            {
                face.Write(buffer, linker);
            }

            {
                // Bodies are written in the same order as the tags, again skipping the root, so
                // the reader can pair body i with the group it created from tag i.
                var it = linker.groupLink.GetEnumerator();
                it.MoveNext();
                while (it.MoveNext())
                {
                    var group = it.Current;
                    if (group is HydroWireframeInfillGroup)
                        (group as HydroWireframeInfillGroup).Write(buffer, linker);
                    else if (group is BuildingBlockWireframeObject)
                        (group as BuildingBlockWireframeObject).Write(buffer, linker);
                    else if (group is HydroWireframeConstructionGroup)
                        (group as HydroWireframeConstructionGroup).Write(buffer, linker);
                    else if (group is HydroWireframeSash)
                        (group as HydroWireframeSash).Write(ref buffer, ref linker);
                    else group.Write(buffer, linker);
                }
            }


            return !buffer.error();
        }

        /// <summary>
        /// Mirror of the wireframe Write. Groups are first created empty from their tags, so
        /// vertices, edges and faces can be given their Group by index. End edges are linked once
        /// all edges exist. Covering faces are updated once all faces exist. Only then are group
        /// bodies read, since an infill group names a face and a building-block group names a
        /// chain.
        /// </summary>
        public static bool Read(this WireframeModel wireframe, IHN_MemoryReader buffer, ContextLinker linker)
        {
            var hwm = wireframe as HydroWireframeModel;

            if (buffer.error()) return false;

            byte version = buffer.readByte();

            int groupCount = buffer.readInt32();

            // The existing root takes index 0 so the stream's group indexes, which count the root
            // as 0, line up. Example: a count of 2 fills indexes 1 and 2.
            linker.groupLink.Add(wireframe.RootGroup);
            for (int i = 1; i < groupCount + 1; ++i)
            {
                byte type = buffer.readByte();
                if (type == (byte)WireframeGroupType.HydroWireframeInfillGroup)
                {
                    // Infill, construction and sash groups have constructors that take the model,
                    // so they are built directly. The other two kinds are built by reflection
                    // below.
                    var group = new HydroWireframeInfillGroup(linker.model, null);
                    linker.groupLink.Add(group);
                }
                else if (type == (byte)WireframeGroupType.BuildingBlockWireframeObject)
                {
                    // Built through a non-public parameterless constructor, after which the
                    // private mWireframe field is set to the model by name. Renaming that field
                    // makes GetField return null, and the load then throws.
                    var group = Activator.CreateInstance(typeof(BuildingBlockWireframeObject), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, System.Globalization.CultureInfo.InvariantCulture) as BuildingBlockWireframeObject;
                    group.GetType().GetField("mWireframe", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(group, linker.model);
                    linker.groupLink.Add(group);
                }
                else if (type == (byte)WireframeGroupType.HydroWireframeConstructionGroup)
                {
                    var group = new HydroWireframeConstructionGroup(linker.model);
                    linker.groupLink.Add(group);
                }
                else if (type == (byte)WireframeGroupType.HydroWireframeSash)
                {
                    var group = new HydroWireframeSash(linker.model);
                    linker.groupLink.Add(group);
                }
                else
                {
                    // Any tag not matched above, including 0, gives a plain WireframeGroup, built
                    // the same way as the building-block group.
                    var group = Activator.CreateInstance(typeof(WireframeGroup), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, System.Globalization.CultureInfo.InvariantCulture) as WireframeGroup;
                    group.GetType().GetField("mWireframe", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(group, linker.model);
                    linker.groupLink.Add(group);
                }
            }
            hwm.StrapN = buffer.readInt32();
            wireframe.LazyCoveringPlaneEvaluation = buffer.readBool();
            wireframe.CommandExecutionInProgress = buffer.readBool();

            int coveringFaceCount = buffer.readInt32();
            for (int i = 0; i < coveringFaceCount; ++i)
            {

                // Each covering face goes into the model's list and into covfaceLink, keeping both
                // in stream order.
                var coveringFace = new HydroWireframeCoveringFace();
                coveringFace.Read(buffer);
                hwm.CoveringFaces.Add(coveringFace);
                linker.covfaceLink.Add(coveringFace);
            }

            int vertCount = buffer.readInt32();
            for (int i = 0; i < vertCount; ++i)
            {
                // CreateReadVertex already resolves the vertex's Group from groupLink, which is
                // why groups had to exist before this loop.
                var vert = CreateReadVertex(buffer, linker);
                // AddVertex runs with the vertex's own group pushed on the model, and the group is
                // popped straight after, so the next element does not inherit it. Edges and faces
                // are added the same way.
                hwm.PushOperationGroup(vert.Group);
                hwm.AddVertex(vert);
                hwm.PopOperationGroup(false);
                linker.vertexLink.Add(vert);
            }

            int edgeCount = buffer.readInt32();
            for (int i = 0; i < edgeCount; ++i)
            {
                var edge = CreateReadEdge(buffer, linker);

                hwm.PushOperationGroup(edge.Group);
                hwm.AddEdge(edge);
                hwm.PopOperationGroup(false);

                linker.edgeLink.Add(edge);
            }
            // All edges now exist, so the end-edge indexes queued while reading vertices can be
            // resolved. Run before the edge loop, this would index an incomplete edgeLink.
            linker.LinkEndEdgeToEdge();

            int faceCount = buffer.readInt32();
            for (int i = 0; i < faceCount; ++i)
            {
                var face = CreateReadFace(buffer, linker);
                hwm.PushOperationGroup(face.Group);
                hwm.AddFace(face, false);
                hwm.PopOperationGroup(false);
                linker.faceLink.Add(face);
            }
            // update runs only once every face, with its CoveringFace link, is in the model.
            foreach (var covering in linker.covfaceLink)
            {
                covering.update();
            }

            // Bodies are read in tag order, so groupLink[i] is the group created from the i-th
            // tag. Its runtime type decides which Read consumes the next bytes.
            for (int i = 1; i < groupCount + 1; ++i)
            {
                if (linker.groupLink[i] is HydroWireframeInfillGroup)
                {
                    HydroWireframeInfillGroup infill = linker.groupLink[i] as HydroWireframeInfillGroup;
                    infill.Read(buffer, linker);
                }
                else if (linker.groupLink[i] is BuildingBlockWireframeObject)
                {
                    BuildingBlockWireframeObject block = linker.groupLink[i] as BuildingBlockWireframeObject;
                    block.Read(buffer, linker);
                    // Building-block and construction groups are added to the root after their
                    // body is read. Infill groups are not added in this method. Sashes add
                    // themselves to the parent index they read.
                    linker.model.RootGroup.AddGroup(block);
                }
                else if (linker.groupLink[i] is HydroWireframeConstructionGroup)
                {
                    HydroWireframeConstructionGroup constructionGroup = linker.groupLink[i] as HydroWireframeConstructionGroup;
                    constructionGroup.Read(buffer, linker);
                    linker.model.RootGroup.AddGroup(constructionGroup);
                }
                else if (linker.groupLink[i] is HydroWireframeSash)
                {
                    HydroWireframeSash sash = linker.groupLink[i] as HydroWireframeSash;
                    sash.Read(ref buffer, ref linker);
                }
                else
                {
                    var group = linker.groupLink[i];
                    // A plain group's body restores only its parent.
                    group.Read(buffer, linker);
                }
            }

            return !buffer.error();
        }


        /// <summary>
        /// Version 1 adds CoveringPlaneID after the two lock-dimension trees. The reader reads it
        /// only when the stored version is at least 1.
        /// </summary>
        public static bool Write(this HydroWireframeCoveringFace coveringFace, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 1;
            buffer.writeByte(version, "Version");

            buffer.writeBool(coveringFace.NeedsUpdate, "NeedsUpdate");
            coveringFace.HorizontalLockDimTree.Write(buffer);
            coveringFace.VerticalLockDimTree.Write(buffer);
            buffer.writeString(coveringFace.CoveringPlaneID, "CoveringPlaneID");
            return !buffer.error();
        }

        /// <summary>
        /// Reads in the same order: flag, horizontal tree, vertical tree, then the plane ID if
        /// present.
        /// </summary>
        public static bool Read(this HydroWireframeCoveringFace coveringFace, IHN_MemoryReader buffer)
        {

            if (buffer.error()) return false;

            byte version = buffer.readByte();

            coveringFace.NeedsUpdate = buffer.readBool();
            coveringFace.HorizontalLockDimTree.Read(buffer);
            coveringFace.VerticalLockDimTree.Read(buffer);
            // A version-0 record ends after the vertical tree, and the face keeps its current
            // CoveringPlaneID.
            if (version >= 1)
            {
                coveringFace.CoveringPlaneID = buffer.readString();
            }

            return !buffer.error();
        }


        /// <summary>
        /// Writes coordinates, node class, group position, selectability, the end edges and the
        /// valid resource, in the exact order CreateReadVertex reads them.
        /// </summary>
        public static bool Write(this HydroWireframeVertex vertex, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeVect3(vertex.HCoords, "mCoords");
            buffer.writeByte((byte)vertex.NodeClass, "mNodeClass");
            buffer.writeInt32(linker.groupLink.IndexOf(vertex.Group), "mGroup");
            buffer.writeBool(vertex.IsSelectable, "IsSelectable");

            // End edges are nested inside the vertex record. Their edges go out as edgeLink
            // indexes, which the reader can only resolve after all edges are read.
            vertex.EndEdges.Write(buffer, linker);

            (vertex.ValidResource as HydroWireframeVertexResource).Write(buffer);

            return !buffer.error();
        }

        /// <summary>
        /// Builds a new vertex from the stored coordinates against linker.model, then sets its
        /// remaining fields in Write order. Returns null if the buffer reports an error, whether at
        /// the start or after reading.
        /// </summary>
        public static HydroWireframeVertex CreateReadVertex(IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return null;

            byte version = buffer.readByte();

            HydroWireframeVertex vertex = new HydroWireframeVertex(buffer.readVect3(), linker.model, linker.model.ViewContext);
            vertex.NodeClass = (NodeClassEnum)buffer.readByte();
            vertex.Group = linker.groupLink[buffer.readInt32()];
            vertex.IsSelectable = buffer.readBool();
            // The new vertex is passed as parent for the end edges read into it. Their edge links
            // are only queued here.
            vertex.EndEdges.Read(buffer, ref vertex, linker);

            // A fresh resource is read from the stream and installed on the vertex through
            // SetValidResource.
            var resource = new HydroWireframeVertexResource(linker.model.ViewContext);
            resource.Read(buffer);
            vertex.ResourceCollection.SetValidResource(resource, null);


            return !buffer.error() ? vertex : null;
        }

        /// <summary>
        /// Start and end vertices go out as vertexLink positions and the group as a groupLink
        /// position. The edge's flags, geometry values and resource follow, in the order
        /// CreateReadEdge reads them.
        /// </summary>
        public static bool Write(this HydroWireframeEdge edge, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeInt32(linker.vertexLink.IndexOf(edge.StartVertex), "mStartVertex");
            buffer.writeInt32(linker.vertexLink.IndexOf(edge.EndVertex), "mEndVertex");
            buffer.writeByte((byte)edge.EdgeClass, "mEdgeClass");
            buffer.writeInt32(linker.groupLink.IndexOf(edge.Group), "mGroup");

            buffer.writeByte((byte)edge.ConnectionFaceEdgeType, "mConnectionFaceEdgeType");
            buffer.writeBool(edge.Reversed, "mReversed");
            buffer.writeVect3(edge.BaseX, "_baseX");
            buffer.writeDouble(edge.AngleToRight, "AngleToRight");
            buffer.writeDouble(edge.AngleToLeft, "AngleToLeft");
            buffer.writeBool(edge.FaceOnLeftSide, "FaceOnLeftSide");

            buffer.writeBool(edge.IsHidden, "mIsHidden");
            buffer.writeBool(edge.IsSelectable, "IsSelectable");

            (edge.ValidResource as HydroWireframeEdgeResource).Write(buffer);

            return !buffer.error();
        }


        /// <summary>
        /// Both vertex indexes must refer to vertices already read, which the vertices-before-edges
        /// order guarantees. The edge is constructed from them and then receives its other fields
        /// in Write order.
        /// </summary>
        public static HydroWireframeEdge CreateReadEdge(IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return null;

            byte version = buffer.readByte();

            var start = linker.vertexLink[buffer.readInt32()];
            var end = linker.vertexLink[buffer.readInt32()];

            HydroWireframeEdge edge = new HydroWireframeEdge(start, end, linker.model, linker.model.ViewContext);
            edge.EdgeClass = (EdgeClassEnum)buffer.readByte();
            edge.Group = linker.groupLink[buffer.readInt32()];
            edge.ConnectionFaceEdgeType = (ConnectionFaceEdgeType)buffer.readByte();
            edge.Reversed = buffer.readBool();
            edge.BaseX = buffer.readVect3();
            edge.AngleToRight = buffer.readDouble();
            edge.AngleToLeft = buffer.readDouble();
            edge.FaceOnLeftSide = buffer.readBool();
            // Hidden state is applied through the model's HideEdge, and only when true, so a
            // visible edge keeps its constructed state.
            bool isHidden = buffer.readBool();
            if (isHidden)
                linker.model.HideEdge(edge, isHidden);
            edge.IsSelectable = buffer.readBool();

            var resource = new HydroWireframeEdgeResource(linker.model.ViewContext);
            resource.Read(buffer);
            edge.ResourceCollection.SetValidResource(resource, null);

            return !buffer.error() ? edge : null;
        }

        /// <summary>
        /// Writes the automatic flag, the count, and each end edge in list order.
        /// </summary>
        public static bool Write(this HydroWireframeEndEdges endEdges, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeBool(endEdges.AutomaticMode, "AutomaticMode");
            buffer.writeInt32(endEdges.EndEdges.Count, "EndEdgeCount");
            foreach (var endEdge in endEdges.EndEdges)
            {
                endEdge.Write(buffer, linker);
            }

            return !buffer.error();
        }
        /// <summary>
        /// Clears the existing entries first, so the read list replaces them rather than being
        /// appended. Each new end edge gets the given vertex as parent, and its edge stays
        /// unresolved until LinkEndEdgeToEdge runs.
        /// </summary>
        public static bool Read(this HydroWireframeEndEdges endEdges, IHN_MemoryReader buffer, ref HydroWireframeVertex parent, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            endEdges.AutomaticMode = buffer.readBool();

            endEdges.EndEdges.Clear();
            int count = buffer.readInt32();
            for (int i = 0; i < count; ++i)
            {
                var endEdge = new HydroWireframeEndEdge(parent, -1);
                endEdge.Read(buffer, linker);
                endEdges.EndEdges.Add(endEdge);
            }

            return !buffer.error();
        }

        /// <summary>
        /// The edge goes out as its edgeLink position, which List.IndexOf gives as -1 when the end
        /// edge has no edge or the edge is not in the list.
        /// </summary>
        public static bool Write(this HydroWireframeEndEdge endEdge, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeInt32(linker.edgeLink.IndexOf(endEdge.Edge), "mEdge");
            buffer.writeBool(endEdge.Manual, "mManual");
            buffer.writeInt32(endEdge.Number, "mNumber");
            buffer.writeByte((byte)endEdge.EdgeCuts, "EdgeCuts");

            return !buffer.error();
        }

        /// <summary>
        /// The index is only queued, because the edge may not be read yet. The remaining fields
        /// need no lookup and are set at once.
        /// </summary>
        public static bool Read(this HydroWireframeEndEdge endEdge, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            int edgeID = buffer.readInt32();
            // A stored -1 is not queued, so that end edge gets no edge link.
            if (edgeID > -1)
                linker.endEdgeToResolve.Add(new Tuple<HydroWireframeEndEdge, int>(endEdge, edgeID));

            endEdge.Manual = buffer.readBool();
            endEdge.Number = buffer.readInt32();
            endEdge.EdgeCuts = (EdgeCutTypeEnum)buffer.readByte();

            return !buffer.error();
        }


        /// <summary>
        /// Version 1 adds ForceEqualSash at the end. Vertices and edges go out as a count plus
        /// indexes. The covering face, group and infill grid each go out as one position, -1 when
        /// not listed.
        /// </summary>
        public static bool Write(this HydroWireframeFace face, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 1;
            buffer.writeByte(version, "Version");

            buffer.writeInt32(face.VertexCount, "VertexCount");
            foreach (var vert in face.Verts)
            {
                buffer.writeInt32(linker.vertexLink.IndexOf(vert as HydroWireframeVertex), "VertexItem");
            }
            buffer.writeInt32(face.AllEdges.Count(), "EdgesCount");
            foreach (var edge in face.AllEdges)
            {
                buffer.writeInt32(linker.edgeLink.IndexOf(edge as HydroWireframeEdge), "EdgeItem");
            }


            buffer.writeByte((byte)face.InfillClass, "mInfillClass");
            buffer.writeInt32(linker.covfaceLink.IndexOf(face.CoveringFace), "mCoveringFace");
            buffer.writeInt32(linker.groupLink.IndexOf(face.Group), "mGroup");
            buffer.writeInt32(linker.groupLink.IndexOf(face.InfillGrid), "mInfillGrid");
            buffer.writeBool(face.IsHidden, "mIsHidden");
            buffer.writeBool(face.IsSelectable, "IsSelectable");

            (face.ValidResource as HydroWireframeFaceResource).Write(buffer);

            buffer.writeBool(face.ForceEqualSash, "ForceEqualSash");

            return !buffer.error();
        }


        /// <summary>
        /// Resolves the vertex and edge lists by index before constructing the face, so all
        /// vertices and edges must already be in the linker. Example: a record listing vertices 0,
        /// 1, 2 and edges 0, 1, 2 builds the face from vertexLink[0..2] and edgeLink[0..2].
        /// </summary>
        public static HydroWireframeFace CreateReadFace(IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return null;

            byte version = buffer.readByte();

            List<HydroWireframeVertex> vertices = new List<HydroWireframeVertex>();
            int count = buffer.readInt32();
            for (int i = 0; i < count; ++i)
            {
                vertices.Add(linker.vertexLink[buffer.readInt32()]);
            }
            List<HydroWireframeEdge> edges = new List<HydroWireframeEdge>();
            count = buffer.readInt32();
            for (int i = 0; i < count; ++i)
            {
                edges.Add(linker.edgeLink[buffer.readInt32()]);
            }
            HydroWireframeFace face = new HydroWireframeFace(vertices, edges, linker.model, linker.model.ViewContext);
            face.InfillClass = (InfillClassEnum)buffer.readByte();


            int coveringFaceIndex = buffer.readInt32();
            // -1 means no covering face and gives null. Any other value must be a valid
            // covfaceLink position.
            face.CoveringFace = coveringFaceIndex == -1 ? null : linker.covfaceLink[coveringFaceIndex];
            int groupRef = buffer.readInt32();
            // A negative group index leaves the face without a group.
            face.Group = groupRef >= 0 ? linker.groupLink[groupRef] : null;
            int infillGridRef = buffer.readInt32();
            // A face saved without a listed grid keeps the empty one its constructor made.
            if (infillGridRef >= 0)
                face.InfillGrid = linker.groupLink[infillGridRef] as HydroWireframeInfillGroup;
            // The stored flag goes to SetHidden whether true or false, unlike edges, where only
            // true is applied.
            face.SetHidden(buffer.readBool());

            face.IsSelectable = buffer.readBool();

            var resource = new HydroWireframeFaceResource(linker.model.ViewContext);
            resource.Read(buffer);
            face.ResourceCollection.SetValidResource(resource, null);
            // ForceEqualSash exists only from face version 1. A version-0 record ends after the
            // resource, and the face keeps its constructed value.
            if (version > 0)
                face.ForceEqualSash = buffer.readBool();
            return !buffer.error() ? face : null;
        }

        /// <summary>
        /// Writes its own version and ParentFace position, then the base group part. The
        /// WireframeGroup cast picks the base overload, since extension methods bind on the static
        /// type. Without it, this call would resolve to this same method.
        /// </summary>
        public static bool Write(this HydroWireframeInfillGroup group, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeInt32(linker.faceLink.IndexOf(group.ParentFace), "ParentFace");

            ((WireframeGroup)group).Write(buffer, linker);
            return !buffer.error();
        }
        /// <summary>
        /// ParentFace is looked up in faceLink, so this must run after all faces are read, as the
        /// wireframe Read arranges.
        /// </summary>
        public static bool Read(this HydroWireframeInfillGroup group, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            group.ParentFace = linker.faceLink[buffer.readInt32()];

            ((WireframeGroup)group).Read(buffer, linker);
            return !buffer.error();
        }

        /// <summary>
        /// Writes the horizontal and vertical roots, then the parent group's position. The parent
        /// index is written here directly rather than through the base WireframeGroup part.
        /// </summary>
        public static bool Write(this HydroWireframeSash group, ref IHN_MemoryWriter buffer, ref ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            group.HorizontalRoot.Write(buffer);
            group.VerticalRoot.Write(buffer);

            buffer.writeInt32(linker.groupLink.IndexOf(group.Parent as WireframeGroup), "mParent");

            return !buffer.error();
        }
        /// <summary>
        /// The parent is taken from groupLink and the sash is added to it with AddGroup. Any index
        /// in this load was filled during the tag pass, so the parent already exists.
        /// </summary>
        public static bool Read(this HydroWireframeSash group, ref IHN_MemoryReader buffer, ref ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            group.HorizontalRoot.Read(buffer);
            group.VerticalRoot.Read(buffer);

            linker.groupLink[buffer.readInt32()].AddGroup(group);

            return !buffer.error();
        }

        #region Geometry.Base

        /// <summary>
        /// Reads x, y and z as three doubles, the order writeVect3 uses.
        /// </summary>
        public static Vect3 readVect3(this IHN_MemoryReader buffer)
        {
            double x = buffer.readDouble();
            double y = buffer.readDouble();
            double z = buffer.readDouble();
            return new Vect3(x, y, z);
        }

        /// <summary>
        /// The three parts are tagged X, Y and Z. The method always returns true, so errors show
        /// only through buffer.error().
        /// </summary>
        public static bool writeVect3(this IHN_MemoryWriter buffer, Vect3 vector, String name)
        {
            buffer.writeDouble(vector.x, "X");
            buffer.writeDouble(vector.y, "Y");
            buffer.writeDouble(vector.z, "Z");
            return true;
        }


        /// <summary>
        /// Reads x then y, the order writeVect2 uses.
        /// </summary>
        public static Vect2 readVect2(this IHN_MemoryReader buffer)
        {
            double x = buffer.readDouble();
            double y = buffer.readDouble();
            return new Vect2(x, y);
        }

        /// <summary>
        /// Same pattern as writeVect3, with two doubles and an always-true result.
        /// </summary>
        public static bool writeVect2(this IHN_MemoryWriter buffer, Vect2 vector, String name)
        {
            buffer.writeDouble(vector.x, "X");
            buffer.writeDouble(vector.y, "Y");
            return true;
        }

        /// <summary>
        /// A plane is its normal followed by D: four doubles in all, with no version byte.
        /// </summary>
        public static bool Write(this Plane3 plane, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;
            buffer.writeVect3(plane.Normal, "Normal");
            buffer.writeDouble(plane.D, "D");
            return !buffer.error();
        }

        /// <summary>
        /// Reads the normal and D into the given plane in the same order.
        /// </summary>
        public static bool Read(this Plane3 plane, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;
            plane.Normal = buffer.readVect3();
            plane.D = buffer.readDouble();
            return true;
        }

        /// <summary>
        /// A box is Min followed by Max: six doubles, with no version byte.
        /// </summary>
        public static bool Write(this AABB3 bb, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;
            buffer.writeVect3(bb.Min, "Min");
            buffer.writeVect3(bb.Max, "Max");
            return !buffer.error();
        }

        /// <summary>
        /// Reads Min then Max into the given box.
        /// </summary>
        public static bool Read(this AABB3 bb, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;
            bb.Min = buffer.readVect3();
            bb.Max = buffer.readVect3();
            return true;
        }
        #endregion


        #region Wireframe.Base

        /// <summary>
        /// The base group part holds only its parent's groupLink position. A group whose parent is
        /// the root writes 0.
        /// </summary>
        public static bool Write(this WireframeGroup group, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeInt32(linker.groupLink.IndexOf(group.Parent as WireframeGroup), "mParent");

            return !buffer.error();
        }
        /// <summary>
        /// The private mParent field is set by name through reflection, bypassing any setter. The
        /// stored index must be a valid groupLink position.
        /// </summary>
        public static bool Read(this WireframeGroup group, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            group.GetType().GetField("mParent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(group, linker.groupLink[buffer.readInt32()]);

            return !buffer.error();
        }


        #endregion

        /// <summary>
        /// Reads its own version, then the base group part, then the chain index, in the order
        /// Write uses. The chain is one of the header's pre-created instances and is still empty at
        /// this point.
        /// </summary>
        public static bool Read(this BuildingBlockWireframeObject group, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            ((WireframeGroup)group).Read(buffer, linker);
            group.BuildingBlockChain = linker.buildingBlockChains[buffer.readInt32()];

            return !buffer.error();
        }
        /// <summary>
        /// The chain goes out as its position in buildingBlockChains, the same order as the
        /// header's chain count.
        /// </summary>
        public static bool Write(this BuildingBlockWireframeObject group, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            ((WireframeGroup)group).Write(buffer, linker);
            buffer.writeInt32(linker.buildingBlockChains.IndexOf(group.BuildingBlockChain), "BuildingBlockChain");

            return !buffer.error();
        }

        #region Framework3D.VirtualDatabase


        /// <summary>
        /// Writes the name, then EditId, which writes its own version, count and values.
        /// </summary>
        public static bool Write(this HydroWireframeVertexResource res, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeString(res.Name, "m_Name");
            res.EditId.Write(buffer);
            return !buffer.error();
        }

        /// <summary>
        /// A new ObjectId is read and assigned, rather than reading into the current EditId.
        /// </summary>
        public static bool Read(this HydroWireframeVertexResource res, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            res.Name = buffer.readString();
            ObjectId id = new ObjectId();
            id.Read(buffer);
            res.EditId = id;

            return true;
        }


        /// <summary>
        /// Field order: name, mirrored flag, the three input angles, then EditId.
        /// </summary>
        public static bool Write(this HydroWireframeEdgeResource res, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeString(res.Name, "m_Name");
            buffer.writeBool(res.Mirrored, "m_Mirrored");
            buffer.writeDouble(res.InputAngle, "m_InputAngle");
            buffer.writeDouble(res.InputAngleR, "m_InputAngleR");
            buffer.writeDouble(res.InputAngleL, "m_InputAngleL");
            res.EditId.Write(buffer);
            return !buffer.error();
        }

        /// <summary>
        /// Reads the same fields in the same order, with a new ObjectId for EditId.
        /// </summary>
        public static bool Read(this HydroWireframeEdgeResource res, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            res.Name = buffer.readString();
            res.Mirrored = buffer.readBool();

            res.InputAngle = buffer.readDouble();
            res.InputAngleR = buffer.readDouble();
            res.InputAngleL = buffer.readDouble();

            ObjectId id = new ObjectId();
            id.Read(buffer);
            res.EditId = id;
            return true;
        }


        /// <summary>
        /// The alignment enum is stored as a single byte, so only its low byte survives.
        /// </summary>
        public static bool Write(this HydroWireframeFaceResource res, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeString(res.Name, "m_Name");
            buffer.writeByte((byte)res.m_Alignement, "m_Alignement");
            res.EditId.Write(buffer);
            return !buffer.error();
        }

        /// <summary>
        /// Reads the name, casts the byte back to the alignment enum, then reads a new EditId.
        /// </summary>
        public static bool Read(this HydroWireframeFaceResource res, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            res.Name = buffer.readString();
            res.m_Alignement = (PositionEnum)buffer.readByte();
            ObjectId id = new ObjectId();
            id.Read(buffer);
            res.EditId = id;
            return true;
        }



        /// <summary>
        /// A tree record is a version byte followed by its root record.
        /// </summary>
        public static bool Write(this LockDimensionTree lockDimTree, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            lockDimTree.Root.Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// Reads into the existing Root object rather than creating one.
        /// </summary>
        public static bool Read(this LockDimensionTree lockDimTree, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            lockDimTree.Root.Read(buffer);
            return true;
        }

        /// <summary>
        /// The root adds Locked and IsGlobal, then writes the node part. The LockDimensionNode cast
        /// selects the node overload and so avoids calling this method again.
        /// </summary>
        public static bool Write(this LockDimensionRoot lockDimRoot, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeBool(lockDimRoot.Locked, "Locked");
            buffer.writeBool(lockDimRoot.IsGlobal, "IsGlobal");
            ((LockDimensionNode)lockDimRoot).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// Reads the two root flags, then the node part through the same cast.
        /// </summary>
        public static bool Read(this LockDimensionRoot lockDimRoot, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            lockDimRoot.Locked = buffer.readBool();
            lockDimRoot.IsGlobal = buffer.readBool();
            ((LockDimensionNode)lockDimRoot).Read(buffer);

            return true;
        }

        /// <summary>
        /// Orientation goes out as a signed byte, so negative enum values survive. Then come the
        /// two planes, the child count and each child, recursively and depth first. Example: a root
        /// with two leaf children writes the root flags, the root node's data with count 2, then
        /// each child's version, orientation, two planes and count 0.
        /// </summary>
        public static bool Write(this LockDimensionNode lockDimNode, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeSByte((sbyte)lockDimNode.Orientation, "Orientation");
            lockDimNode.Plane1.Write(buffer);
            lockDimNode.Plane2.Write(buffer);

            buffer.writeInt32(lockDimNode.Children.Count, "ChildrenCount");
            foreach (var child in lockDimNode.Children)
            {
                child.Write(buffer);
            }
            return !buffer.error();
        }
        /// <summary>
        /// New Plane3 objects are made before reading into them. Each child is a new
        /// LockDimensionNode, read recursively and attached with addNode, so the nesting in the
        /// stream becomes the nesting of the tree.
        /// </summary>
        public static bool Read(this LockDimensionNode lockDimNode, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            lockDimNode.Orientation = (LockOrientation)buffer.readSByte();
            lockDimNode.Plane1 = new Plane3();
            lockDimNode.Plane1.Read(buffer);
            lockDimNode.Plane2 = new Plane3();
            lockDimNode.Plane2.Read(buffer);

            int childrenCount = buffer.readInt32();
            for (int i = 0; i < childrenCount; ++i)
            {
                var child = new LockDimensionNode();
                child.Read(buffer);
                lockDimNode.addNode(child);
            }
            return true;
        }


        #endregion


        /// <summary>
        /// Fills every pre-created chain in stream order, then installs the linker's chain list as
        /// the private _chains field.
        /// </summary>
        public static bool Read(this BuildingBlocks buildingBlocks, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            foreach (var chain in linker.buildingBlockChains)
            {
                chain.Read(buffer, linker);
            }

            // This assigns the linker's own list object, not a copy, so the BuildingBlocks and the
            // linker share it from here on.
            buildingBlocks.GetType().GetField("_chains", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(buildingBlocks, linker.buildingBlockChains);

            // Chains are registered with AddChildren first, then each chain's blocks, which were
            // set into the chains by the reads above.
            buildingBlocks.AddChildren(buildingBlocks.Chains);
            foreach (var chain in buildingBlocks.Chains)
            {
                buildingBlocks.AddChildren(chain.Blocks);
            }
            return !buffer.error();
        }
        /// <summary>
        /// Writes every chain in linker order, matching the header's chain count, so the reader's
        /// i-th chain read fills the i-th pre-created chain.
        /// </summary>
        public static bool Write(this BuildingBlocks buildingBlock, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            foreach (var chain in linker.buildingBlockChains)
            {
                chain.Write(buffer, linker);
            }
            return !buffer.error();
        }

        /// <summary>
        /// Maps a stored type byte to a new block of that type, built with a null argument. It must
        /// stay the exact inverse of GetTypeID. A byte outside 1 to 30 gives null.
        /// </summary>
        public static BuildingBlock CreateBlock(byte type)
        {
            switch (type)
            {
                case 1:
                    return new Geometry.Blocks.PB001(null);

                case 2:
                    return new Geometry.Blocks.PB002(null);

                case 3:
                    return new PB003(null);

                case 4:
                    return new PB004(null);

                case 5:
                    return new PB005(null);

                case 6:
                    return new PB006(null);

                case 7:
                    return new Geometry.Blocks.PB007(null);

                case 8:
                    return new Geometry.Blocks.PB008(null);

                case 9:
                    return new Geometry.Blocks.PB009(null);

                case 10:
                    return new Geometry.Blocks.PB010(null);

                case 11:
                    return new Geometry.Blocks.PB011(null);

                case 12:
                    return new Geometry.Blocks.PB012(null);

                case 13:
                    return new PB013(null);

                case 14:
                    return new Geometry.Blocks.PB014(null);

                case 15:
                    return new Geometry.Blocks.PB015(null);

                case 16:
                    return new Geometry.Blocks.PB016(null);

                case 17:
                    return new Geometry.Blocks.PB017(null);

                case 18:
                    return new Geometry.Blocks.PB018(null);

                case 19:
                    return new PB019(null);

                case 20:
                    return new PB020(null);

                case 21:
                    return new PB021(null);

                case 22:
                    return new Geometry.Blocks.PB022(null);

                case 23:
                    return new Geometry.Blocks.PB023(null);

                case 24:
                    return new Geometry.Blocks.PB024(null);

                case 25:
                    return new PergolaLNegative(null);

                case 26:
                    return new PergolaLPositive(null);

                case 27:
                    return new PergolaLPositiveStandalone(null);

                case 28:
                    return new PergolaMain(null);

                case 29:
                    return new PergolaSimple(null);

                case 30:
                    return new PergolaSimpleStandalone(null);
            }
            return null;
        }

        /// <summary>
        /// Resolves the chain's wireframe object from groupLink, then reads each block in place:
        /// the index picks the pre-created block, its body follows immediately, and the block is
        /// bound to this chain. Connections follow the same index-then-body pattern. The resulting
        /// lists are set into the private mBlocks and mConnections fields by name.
        /// </summary>
        public static bool Read(this BuildingBlockChain chain, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            // groupLink is complete here because the wireframe was read first. Through as, a group
            // of another type gives null.
            var buildingBlockWireframeObject = (linker.groupLink[buffer.readInt32()] as BuildingBlockWireframeObject);
            chain.GetType().GetProperty("WireframeObject", BindingFlags.Instance | BindingFlags.Public).SetValue(chain, buildingBlockWireframeObject);
            int blockCount = buffer.readInt32();
            List<BuildingBlock> blocks = new List<BuildingBlock>();
            for (int i = 0; i < blockCount; ++i)
            {
                // The block's whole body is read here, nested in the chain record, so blocks are
                // read in chain order rather than header order.
                var block = linker.buildingBlocks[buffer.readInt32()];
                block.Read(buffer, linker);
                block.Chain = chain;
                blocks.Add(block);
            }
            chain.GetType().GetField("mBlocks", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(chain, blocks);
            int connectionCount = buffer.readInt32();
            List<Connection> connections = new List<Connection>();
            for (int i = 0; i < connectionCount; ++i)
            {
                var connection = linker.connections[buffer.readInt32()];
                connection.Read(buffer, linker);
                connections.Add(connection);
            }
            chain.GetType().GetField("mConnections", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(chain, connections);
            return !buffer.error();
        }

        /// <summary>
        /// Inverse of CreateBlock. Tests run top to bottom and the first match wins, so a type that
        /// derives from another listed type must be tested before its base. Any other block gives
        /// 0, a tag CreateBlock does not map.
        /// </summary>
        public static byte GetTypeID(this BuildingBlock bblock)
        {
            if (bblock is Geometry.Blocks.PB001)
                return 1;
            if (bblock is Geometry.Blocks.PB002)
                return 2;
            if (bblock is PB003)
                return 3;
            if (bblock is PB004)
                return 4;
            if (bblock is PB005)
                return 5;
            if (bblock is PB006)
                return 6;
            if (bblock is Geometry.Blocks.PB007)
                return 7;
            if (bblock is Geometry.Blocks.PB008)
                return 8;
            if (bblock is Geometry.Blocks.PB009)
                return 9;
            if (bblock is Geometry.Blocks.PB010)
                return 10;
            if (bblock is Geometry.Blocks.PB011)
                return 11;
            if (bblock is Geometry.Blocks.PB012)
                return 12;
            if (bblock is PB013)
                return 13;
            if (bblock is Geometry.Blocks.PB014)
                return 14;
            if (bblock is Geometry.Blocks.PB015)
                return 15;
            if (bblock is Geometry.Blocks.PB016)
                return 16;
            if (bblock is Geometry.Blocks.PB017)
                return 17;
            if (bblock is Geometry.Blocks.PB018)
                return 18;
            if (bblock is PB019)
                return 19;
            if (bblock is PB020)
                return 20;
            if (bblock is PB021)
                return 21;
            if (bblock is Geometry.Blocks.PB022)
                return 22;
            if (bblock is Geometry.Blocks.PB023)
                return 23;
            if (bblock is Geometry.Blocks.PB024)
                return 24;
            if (bblock is PergolaLNegative)
                return 25;
            if (bblock is PergolaLPositive)
                return 26;
            if (bblock is PergolaLPositiveStandalone)
                return 27;
            if (bblock is PergolaMain)
                return 28;
            if (bblock is PergolaSimple)
                return 29;
            if (bblock is PergolaSimpleStandalone)
                return 30;
            return 0;
        }

        /// <summary>
        /// Each block is written as its global buildingBlocks index followed at once by its full
        /// body, and each connection the same way. The block count comes from BlockCount while the
        /// loop runs over Blocks, so the two must agree for the reader.
        /// </summary>
        public static bool Write(this BuildingBlockChain chain, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            buffer.writeInt32(linker.groupLink.IndexOf(chain.WireframeObject), "WireframeObject Ref");

            buffer.writeInt32(chain.BlockCount, "BlockCount");

            foreach (var block in chain.Blocks)
            {
                buffer.writeInt32(linker.buildingBlocks.IndexOf(block), "BuildingBlock");
                block.Write(buffer, linker);
            }
            buffer.writeInt32(chain.Connections.Count(), "ConnectionCount");
            foreach (var connection in chain.Connections)
            {
                buffer.writeInt32(linker.connections.IndexOf(connection), "Connection");
                connection.Write(buffer, linker);
            }
            return !buffer.error();
        }

        /// <summary>
        /// Reads, in Write order, the block version, the ParametricObject part, heights, origin and
        /// rotation, connection indexes, connection faces, then the type-specific part chosen by
        /// GetTypeID. The block's type comes from the object already created from the header byte,
        /// so no type tag is stored here.
        /// </summary>
        public static bool Read(this BuildingBlock bblock, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            ((ParametricObject)bblock).Read(buffer, linker);

            // Origo and Rotation were already set by the ParametricObject part. The block part
            // stores them again, and these later values are the ones kept.
            bblock.EveHeight = buffer.readDouble();
            bblock.RidgeHeight = buffer.readDouble();
            bblock.TotalHeight = buffer.readDouble();
            bblock.Origo = buffer.readVect3();
            bblock.Rotation = buffer.readDouble();


            int connectionCount = buffer.readInt32();
            int id = 0;
            List<Connection> connections = new List<Connection>();
            for (int i = 0; i < connectionCount; ++i)
            {
                id = buffer.readInt32();
                // Connections here are only references into linker.connections. Their contents are
                // read with the chain.
                connections.Add(linker.connections[id]);
            }
            bblock.GetType().GetField("mConnections", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bblock, connections);

            int connectionFaceCount = buffer.readInt32();
            List<ConnectionFace> connectionFaces = new List<ConnectionFace>();
            for (int i = 0; i < connectionFaceCount; ++i)
            {
                var connectionFaceType = buffer.readByte();
                // Type 1 gives Face01 and every other byte gives Face02. Both are built through
                // non-public constructors.
                if (connectionFaceType == 1)
                {
                    var connectionFace = Activator.CreateInstance(typeof(Face01), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, System.Globalization.CultureInfo.InvariantCulture) as Face01;
                    connectionFace.Read(buffer, linker);
                    connectionFaces.Add(connectionFace);
                }
                else
                {
                    var connectionFace = Activator.CreateInstance(typeof(Face02), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, System.Globalization.CultureInfo.InvariantCulture) as Face02;
                    connectionFace.Read(buffer, linker);
                    connectionFaces.Add(connectionFace);
                }
            }
            bblock.GetType().GetField("mConnectionFaces", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bblock, connectionFaces);


            // Each type's Read overload is chosen at compile time from the static type, so the
            // block is cast to its concrete type once GetTypeID names it.
            var bblockType = bblock.GetTypeID();
            switch (bblockType)
            {
                case 1:
                    (bblock as Geometry.Blocks.PB001).Read(buffer);
                    break;

                case 2:
                    (bblock as Geometry.Blocks.PB002).Read(buffer);
                    break;

                case 3:
                    (bblock as PB003).Read(buffer);
                    break;

                case 4:
                    (bblock as PB004).Read(buffer);
                    break;

                case 5:
                    (bblock as PB005).Read(buffer);
                    break;

                case 6:
                    (bblock as PB006).Read(buffer);
                    break;

                case 7:
                    (bblock as Geometry.Blocks.PB007).Read(buffer);
                    break;

                case 8:
                    (bblock as Geometry.Blocks.PB008).Read(buffer);
                    break;

                case 9:
                    (bblock as Geometry.Blocks.PB009).Read(buffer);
                    break;

                case 10:
                    (bblock as Geometry.Blocks.PB010).Read(buffer);
                    break;

                case 11:
                    (bblock as Geometry.Blocks.PB011).Read(buffer);
                    break;

                case 12:
                    (bblock as Geometry.Blocks.PB012).Read(buffer);
                    break;

                case 13:
                    (bblock as PB013).Read(buffer);
                    break;

                case 14:
                    (bblock as Geometry.Blocks.PB014).Read(buffer);
                    break;

                case 15:
                    // The block version selects the reader. With version 0, the data is read by
                    // the PB015 overload, with no extra version byte in front. From version 1,
                    // which Write produces, the Geometry.Blocks.PB015 overload first consumes its
                    // own version byte and then the PB015 record.
                    if (version == 0)
                        (bblock as PB015).Read(buffer);
                    else
                        (bblock as Geometry.Blocks.PB015).Read(buffer);
                    break;

                case 16:
                    (bblock as Geometry.Blocks.PB016).Read(buffer);
                    break;

                case 17:
                    (bblock as Geometry.Blocks.PB017).Read(buffer);
                    break;

                case 18:
                    (bblock as Geometry.Blocks.PB018).Read(buffer);
                    break;

                case 19:
                    (bblock as PB019).Read(buffer);
                    break;

                case 20:
                    (bblock as PB020).Read(buffer);
                    break;

                case 21:
                    (bblock as PB021).Read(buffer);
                    break;

                case 22:
                    (bblock as Geometry.Blocks.PB022).Read(buffer);
                    break;

                case 23:
                    (bblock as Geometry.Blocks.PB023).Read(buffer);
                    break;

                case 24:
                    (bblock as Geometry.Blocks.PB024).Read(buffer);
                    break;

                case 25:
                    (bblock as PergolaLNegative).Read(buffer);
                    break;

                case 26:
                    (bblock as PergolaLPositive).Read(buffer);
                    break;

                case 27:
                    (bblock as PergolaLPositiveStandalone).Read(buffer);
                    break;

                case 28:
                    (bblock as PergolaMain).Read(buffer);
                    break;

                case 29:
                    (bblock as PergolaSimple).Read(buffer);
                    break;

                case 30:
                    (bblock as PergolaSimpleStandalone).Read(buffer);
                    break;

            }
            // Once all block data is in place, the private offset calculator map is emptied and
            // AfterFullDeserializationImpl is invoked by reflection with a single null argument.
            // Both member names must match exactly, or the lookup returns null and the load
            // throws.
            var calculators = bblock.GetType().GetField("mOffsetCalculators", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bblock) as Dictionary<ConnectionFace, OffsetCalculator>;
            calculators.Clear();
            MethodInfo method = bblock.GetType().GetMethod("AfterFullDeserializationImpl", BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(bblock, new object[] { null });

            return !buffer.error();
        }

        /// <summary>
        /// Writes the same sequence BuildingBlock.Read consumes. Version 1 marks that the type-15
        /// part starts with the Geometry.Blocks.PB015 version byte.
        /// </summary>
        public static bool Write(this BuildingBlock bblock, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 1;
            buffer.writeByte(version, "Version");

            ((ParametricObject)bblock).Write(buffer, linker);

            buffer.writeDouble(bblock.EveHeight, "mEveHeight");
            buffer.writeDouble(bblock.RidgeHeight, "mRidgeHeight");
            buffer.writeDouble(bblock.TotalHeight, "mTotalHeightbuffer");
            buffer.writeVect3(bblock.Origo, "mOrigo");
            buffer.writeDouble(bblock.Rotation, "mRotationAngle");


            // Connections are written as indexes only. linker.connections holds every chain's
            // connections, so any connection in the model has a position there.
            buffer.writeInt32(bblock.Connections.Count, "ConnectionsCount");
            foreach (var connection in bblock.Connections)
            {
                buffer.writeInt32(linker.connections.IndexOf(connection), "Connection Ref");
            }

            buffer.writeInt32(bblock.ConnectionFaces.Count(), "ConnectionFacesCount Ref");
            // Each face is tagged 1 for Face01 or 2 for Face02 before its body.
            foreach (var connectionFace in bblock.ConnectionFaces)
            {
                if (connectionFace is Face01)
                {
                    buffer.writeByte(1, "ConnectionFaceType");
                    (connectionFace as Face01).Write(buffer, linker);
                }
                else if (connectionFace is Face02)
                {
                    buffer.writeByte(2, "ConnectionFaceType");
                    (connectionFace as Face02).Write(buffer, linker);
                }
            }

            // Same dispatch as in Read: the type ID picks the concrete cast, so the matching Write
            // overload binds statically.
            var bblockType = bblock.GetTypeID();
            switch (bblockType)
            {
                case 1:
                    (bblock as Geometry.Blocks.PB001).Write(buffer);
                    break;

                case 2:
                    (bblock as Geometry.Blocks.PB002).Write(buffer);
                    break;

                case 3:
                    (bblock as PB003).Write(buffer);
                    break;

                case 4:
                    (bblock as PB004).Write(buffer);
                    break;

                case 5:
                    (bblock as PB005).Write(buffer);
                    break;

                case 6:
                    (bblock as PB006).Write(buffer);
                    break;

                case 7:
                    (bblock as Geometry.Blocks.PB007).Write(buffer);
                    break;

                case 8:
                    (bblock as Geometry.Blocks.PB008).Write(buffer);
                    break;

                case 9:
                    (bblock as Geometry.Blocks.PB009).Write(buffer);
                    break;

                case 10:
                    (bblock as Geometry.Blocks.PB010).Write(buffer);
                    break;

                case 11:
                    (bblock as Geometry.Blocks.PB011).Write(buffer);
                    break;

                case 12:
                    (bblock as Geometry.Blocks.PB012).Write(buffer);
                    break;

                case 13:
                    (bblock as PB013).Write(buffer);
                    break;

                case 14:
                    (bblock as Geometry.Blocks.PB014).Write(buffer);
                    break;

                case 15:
                    (bblock as Geometry.Blocks.PB015).Write(buffer);
                    break;

                case 16:
                    (bblock as Geometry.Blocks.PB016).Write(buffer);
                    break;

                case 17:
                    (bblock as Geometry.Blocks.PB017).Write(buffer);
                    break;

                case 18:
                    (bblock as Geometry.Blocks.PB018).Write(buffer);
                    break;

                case 19:
                    (bblock as PB019).Write(buffer);
                    break;

                case 20:
                    (bblock as PB020).Write(buffer);
                    break;

                case 21:
                    (bblock as PB021).Write(buffer);
                    break;

                case 22:
                    (bblock as Geometry.Blocks.PB022).Write(buffer);
                    break;

                case 23:
                    (bblock as Geometry.Blocks.PB023).Write(buffer);
                    break;

                case 24:
                    (bblock as Geometry.Blocks.PB024).Write(buffer);
                    break;

                case 25:
                    (bblock as PergolaLNegative).Write(buffer);
                    break;

                case 26:
                    (bblock as PergolaLPositive).Write(buffer);
                    break;

                case 27:
                    (bblock as PergolaLPositiveStandalone).Write(buffer);
                    break;

                case 28:
                    (bblock as PergolaMain).Write(buffer);
                    break;

                case 29:
                    (bblock as PergolaSimple).Write(buffer);
                    break;

                case 30:
                    (bblock as PergolaSimpleStandalone).Write(buffer);
                    break;

            }
            return !buffer.error();
        }

        /// <summary>
        /// Reads the version, origin, rotation and a tagged dimension list. The new list replaces
        /// the private mDimensions field.
        /// </summary>
        public static bool Read(this ParametricObject ParamObj, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            ParamObj.Origo = buffer.readVect3();
            ParamObj.Rotation = buffer.readDouble();
            int dimCount = buffer.readInt32();
            List<ParametricObjectDimension> dimList = new List<ParametricObjectDimension>();
            for (int i = 0; i < dimCount; ++i)
            {
                // Tag 2 gives an AngleDimension. Any other tag gives a base
                // ParametricObjectDimension made through a non-public constructor.
                var dimType = buffer.readByte();
                if (dimType == 2)
                {
                    var dim = new Framework3D.Geometry.Blocks.AngleDimension();
                    dim.Read(buffer, linker);
                    dimList.Add(dim);
                }
                else
                {
                    var dim = Activator.CreateInstance(typeof(ParametricObjectDimension), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, System.Globalization.CultureInfo.InvariantCulture) as ParametricObjectDimension;
                    dim.Read(buffer, linker);
                    dimList.Add(dim);
                }
            }
            ParamObj.GetType().GetField("mDimensions", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ParamObj, dimList);
            return !buffer.error();
        }

        /// <summary>
        /// Writes origin, rotation and the tagged dimensions, in the order Read expects.
        /// </summary>
        public static bool Write(this ParametricObject ParamObj, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            buffer.writeVect3(ParamObj.Origo, "mOrigo");
            buffer.writeDouble(ParamObj.Rotation, "mRotationAngle");

            buffer.writeInt32(ParamObj.Dimensions.Count(), "countItem");
            foreach (var dim in ParamObj.Dimensions)
            {
                // AngleDimension is tested first so it gets tag 2 and writes its extra angle
                // value. Every other dimension gets tag 1.
                if (dim is Framework3D.Geometry.Blocks.AngleDimension)
                {
                    buffer.writeByte(2, "Type");
                    (dim as Framework3D.Geometry.Blocks.AngleDimension).Write(buffer, linker);
                }
                else
                {
                    buffer.writeByte(1, "Type");
                    dim.Write(buffer, linker);
                }
            }

            return !buffer.error();
        }

        /// <summary>
        /// BlockA and BlockB are set into private fields from global block indexes. Those blocks
        /// exist from the header even if their contents are not read yet. The three merge flags
        /// follow.
        /// </summary>
        public static bool Read(this Connection connect, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            connect.GetType().GetField("mBlockA", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connect, linker.buildingBlocks[buffer.readInt32()]);
            connect.GetType().GetField("mBlockB", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connect, linker.buildingBlocks[buffer.readInt32()]);
            connect.MergeBack = buffer.readBool();
            connect.MergeRoof = buffer.readBool();
            connect.MergeWall = buffer.readBool();

            return !buffer.error();
        }
        /// <summary>
        /// Both blocks go out as buildingBlocks positions, followed by the merge flags in the order
        /// Read expects.
        /// </summary>
        public static bool Write(this Connection connect, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeInt32(linker.buildingBlocks.IndexOf(connect.BlockA), "BlockA Ref");
            buffer.writeInt32(linker.buildingBlocks.IndexOf(connect.BlockB), "BlockB Ref");
            buffer.writeBool(connect.MergeBack, "MergeBack");
            buffer.writeBool(connect.MergeRoof, "MergeRoof");
            buffer.writeBool(connect.MergeWall, "MergeWall");

            return !buffer.error();
        }


        #region Blocks

        /// <summary>
        /// PB001 record: version byte, Depth, Width.
        /// </summary>
        public static bool Read(this PB001 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();
            return !buffer.error();
        }

        /// <summary>
        /// Writes the PB001 fields in the order Read expects.
        /// </summary>
        public static bool Write(this PB001 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");

            return !buffer.error();
        }


        /// <summary>
        /// Wrapper record: its own version byte, then the PB001 record through the cast, which
        /// picks the PB001 overload instead of this one. Example: Depth 2.5 and Width 4 are stored
        /// as 0, 0, 2.5, 4.0, with the two version bytes first.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB001 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB001)block).Read(buffer);

            return !buffer.error();
        }

        /// <summary>
        /// Mirror of the wrapper Read: two version bytes, then the PB001 fields.
        /// </summary>
        public static bool Write(this Geometry.Blocks.PB001 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB001)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB002 record: version byte, Depth as a double, NoOfSegments as an Int32.
        /// </summary>
        public static bool Read(this PB002 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.NoOfSegments = buffer.readInt32();

            return !buffer.error();
        }

        public static bool Write(this PB002 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeInt32(block.NoOfSegments, "NoOfSegments");

            return !buffer.error();
        }


        /// <summary>
        /// Same wrapper layout as for PB001: own version byte, then the PB002 record through the
        /// cast.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB002 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB002)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB002 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB002)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB003 has the same layout as PB002 but no wrapper type, so CreateBlock and the type
        /// switch use it directly.
        /// </summary>
        public static bool Read(this PB003 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.NoOfSegments = buffer.readInt32();

            return !buffer.error();
        }

        public static bool Write(this PB003 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeInt32(block.NoOfSegments, "NoOfSegments");

            return !buffer.error();
        }

        /// <summary>
        /// PB004 record: CutDepth, CutPositon, Depth, Width, all doubles, in this order on both
        /// sides.
        /// </summary>
        public static bool Read(this PB004 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.CutDepth = buffer.readDouble();
            block.CutPositon = buffer.readDouble();
            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB004 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.CutDepth, "CutDepth");
            buffer.writeDouble(block.CutPositon, "CutPositon");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");

            return !buffer.error();
        }

        /// <summary>
        /// PB005 record: six doubles, CutDepth1, CutDepth2, CutPositon, CutWidth, Depth, Width.
        /// </summary>
        public static bool Read(this PB005 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.CutDepth1 = buffer.readDouble();
            block.CutDepth2 = buffer.readDouble();
            block.CutPositon = buffer.readDouble();
            block.CutWidth = buffer.readDouble();
            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB005 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.CutDepth1, "CutDepth1");
            buffer.writeDouble(block.CutDepth2, "CutDepth2");
            buffer.writeDouble(block.CutPositon, "CutPositon");
            buffer.writeDouble(block.CutWidth, "CutWidth");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");


            return !buffer.error();
        }

        /// <summary>
        /// PB006 record: DeltaLeft, DeltaRight, Depth, Width.
        /// </summary>
        public static bool Read(this PB006 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.DeltaLeft = buffer.readDouble();
            block.DeltaRight = buffer.readDouble();
            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB006 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.DeltaLeft, "DeltaLeft");
            buffer.writeDouble(block.DeltaRight, "DeltaRight");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");

            return !buffer.error();
        }
        /// <summary>
        /// PB007 record: Alpha, LeftWidth, RightWidth, Depth, Width.
        /// </summary>
        public static bool Read(this PB007 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Alpha = buffer.readDouble();
            block.LeftWidth = buffer.readDouble();
            block.RightWidth = buffer.readDouble();
            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB007 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Alpha, "Alpha");
            buffer.writeDouble(block.LeftWidth, "LeftWidth");
            buffer.writeDouble(block.RightWidth, "RightWidth");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");

            return !buffer.error();
        }

        /// <summary>
        /// Wrapper around the PB007 record with its own leading version byte.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB007 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB007)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB007 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB007)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB008 uses the same fields as PB007 but a different order, Alpha, Depth, LeftWidth,
        /// RightWidth, Width, so the two layouts can't be shared.
        /// </summary>
        public static bool Read(this PB008 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Alpha = buffer.readDouble();
            block.Depth = buffer.readDouble();
            block.LeftWidth = buffer.readDouble();
            block.RightWidth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB008 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Alpha, "Alpha");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.LeftWidth, "LeftWidth");
            buffer.writeDouble(block.RightWidth, "RightWidth");
            buffer.writeDouble(block.Width, "Width");

            return !buffer.error();
        }

        /// <summary>
        /// Wrapper around the PB008 record with its own leading version byte.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB008 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB008)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB008 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB008)block).Write(buffer);

            return !buffer.error();
        }


        /// <summary>
        /// PB009 record: Depth, TDepth, TPosition, TWidth, Width.
        /// </summary>
        public static bool Read(this PB009 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.TDepth = buffer.readDouble();
            block.TPosition = buffer.readDouble();
            block.TWidth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB009 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.TDepth, "TDepth");
            buffer.writeDouble(block.TPosition, "TPosition");
            buffer.writeDouble(block.TWidth, "TWidth");
            buffer.writeDouble(block.Width, "Width");


            return !buffer.error();
        }


        /// <summary>
        /// Wrapper around the PB009 record with its own leading version byte.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB009 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB009)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB009 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB009)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB010 record puts NoOfSegments before Width, the reverse of the PB002 order.
        /// </summary>
        public static bool Read(this PB010 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.NoOfSegments = buffer.readInt32();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB010 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeInt32(block.NoOfSegments, "NoOfSegments");
            buffer.writeDouble(block.Width, "Width");

            return !buffer.error();
        }


        /// <summary>
        /// Wrapper around the PB010 record with its own leading version byte.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB010 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB010)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB010 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB010)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB011 record: Depth then Width.
        /// </summary>
        public static bool Read(this PB011 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB011 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");


            return !buffer.error();
        }


        /// <summary>
        /// Wrapper around the PB011 record with its own leading version byte.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB011 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB011)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB011 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB011)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB012 record: Depth then Width.
        /// </summary>
        public static bool Read(this PB012 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB012 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");


            return !buffer.error();
        }


        /// <summary>
        /// Wrapper around the PB012 record with its own leading version byte.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB012 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB012)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB012 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB012)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB013 record: Depth then Width. Like PB003, it has no wrapper type.
        /// </summary>
        public static bool Read(this PB013 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB013 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");


            return !buffer.error();
        }

        /// <summary>
        /// PB014 record: Depth then Width.
        /// </summary>
        public static bool Read(this PB014 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB014 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");


            return !buffer.error();
        }


        /// <summary>
        /// Wrapper around the PB014 record with its own leading version byte.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB014 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB014)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB014 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB014)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB015 record: Depth, TDepth, TWidth, Width. BuildingBlock.Read calls this directly for
        /// block version 0.
        /// </summary>
        public static bool Read(this PB015 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.TDepth = buffer.readDouble();
            block.TWidth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB015 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.TDepth, "TDepth");
            buffer.writeDouble(block.TWidth, "TWidth");
            buffer.writeDouble(block.Width, "Width");


            return !buffer.error();
        }


        /// <summary>
        /// Wrapper around the PB015 record. Its extra version byte is what the block version 1
        /// layout expects.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB015 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB015)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB015 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB015)block).Write(buffer);

            return !buffer.error();
        }

        /// <summary>
        /// PB016 record: Depth, TDepth, TWidth, Width, the same order as PB015.
        /// </summary>
        public static bool Read(this PB016 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.TDepth = buffer.readDouble();
            block.TWidth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB016 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.TDepth, "TDepth");
            buffer.writeDouble(block.TWidth, "TWidth");
            buffer.writeDouble(block.Width, "Width");


            return !buffer.error();
        }


        /// <summary>
        /// Wrapper around the PB016 record with its own leading version byte.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB016 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB016)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB016 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB016)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB017 holds no fields of its own, only a version byte.
        /// </summary>
        public static bool Read(this PB017 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();



            return !buffer.error();
        }

        public static bool Write(this PB017 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");



            return !buffer.error();
        }


        /// <summary>
        /// The Geometry.Blocks.PB017 record stores Width between its version byte and the PB017
        /// record. Read and Write must keep that order.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB017 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            block.Width = buffer.readDouble();
            if (block != null)
                ((PB017)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB017 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Width, "Width");
            if (block != null)
                ((PB017)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB018 holds no fields of its own, only a version byte.
        /// </summary>
        public static bool Read(this PB018 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();



            return !buffer.error();
        }

        public static bool Write(this PB018 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");



            return !buffer.error();
        }


        /// <summary>
        /// The Geometry.Blocks.PB018 record stores Depth and Width between its version byte and the
        /// PB018 record.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB018 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();
            if (block != null)
                ((PB018)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB018 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");
            if (block != null)
                ((PB018)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB019 holds only a version byte and has no wrapper type.
        /// </summary>
        public static bool Read(this PB019 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();



            return !buffer.error();
        }

        public static bool Write(this PB019 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");



            return !buffer.error();
        }


        /// <summary>
        /// PB020 record: Depth as a double, then NoOfSegments as an Int32.
        /// </summary>
        public static bool Read(this PB020 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.NoOfSegments = buffer.readInt32();


            return !buffer.error();
        }

        public static bool Write(this PB020 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeInt32(block.NoOfSegments, "NoOfSegments");



            return !buffer.error();
        }


        /// <summary>
        /// PB021 record: same layout as PB020.
        /// </summary>
        public static bool Read(this PB021 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.NoOfSegments = buffer.readInt32();


            return !buffer.error();
        }

        public static bool Write(this PB021 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeInt32(block.NoOfSegments, "NoOfSegments");



            return !buffer.error();
        }

        /// <summary>
        /// PB022 record: Depth, EveHeightLeft, EveHeightRight, Width, WidthRight.
        /// </summary>
        public static bool Read(this PB022 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.EveHeightLeft = buffer.readDouble();
            block.EveHeightRight = buffer.readDouble();
            block.Width = buffer.readDouble();
            block.WidthRight = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB022 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.EveHeightLeft, "EveHeightLeft");
            buffer.writeDouble(block.EveHeightRight, "EveHeightRight");
            buffer.writeDouble(block.Width, "Width");
            buffer.writeDouble(block.WidthRight, "WidthRight");


            return !buffer.error();
        }


        /// <summary>
        /// Wrapper around the PB022 record with its own leading version byte.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB022 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB022)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB022 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB022)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB023 record: four doubles in the order Alpha, D1, Depth, Width.
        /// </summary>
        public static bool Read(this PB023 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Alpha = buffer.readDouble();
            block.D1 = buffer.readDouble();
            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB023 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Alpha, "Alpha");
            buffer.writeDouble(block.D1, "D1");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");


            return !buffer.error();
        }


        /// <summary>
        /// Wrapper around the PB023 record with its own leading version byte.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB023 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB023)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB023 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB023)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PB024 record: same layout as PB023.
        /// </summary>
        public static bool Read(this PB024 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Alpha = buffer.readDouble();
            block.D1 = buffer.readDouble();
            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PB024 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Alpha, "Alpha");
            buffer.writeDouble(block.D1, "D1");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");


            return !buffer.error();
        }


        /// <summary>
        /// Wrapper around the PB024 record with its own leading version byte.
        /// </summary>
        public static bool Read(this Geometry.Blocks.PB024 block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            if (block != null)
                ((PB024)block).Read(buffer);

            return !buffer.error();
        }

        public static bool Write(this Geometry.Blocks.PB024 block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            if (block != null)
                ((PB024)block).Write(buffer);

            return !buffer.error();
        }
        /// <summary>
        /// PergolaBlock record: version byte, Depth, Width. Each pergola type below wraps it with
        /// its own version byte, written through a PergolaBlock cast so the base overload binds.
        /// </summary>
        public static bool Read(this PergolaBlock block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            block.Depth = buffer.readDouble();
            block.Width = buffer.readDouble();

            return !buffer.error();
        }

        public static bool Write(this PergolaBlock block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeDouble(block.Depth, "Depth");
            buffer.writeDouble(block.Width, "Width");


            return !buffer.error();
        }
        /// <summary>
        /// All six pergola types share this layout: own version byte, then the PergolaBlock record.
        /// Example: Depth 3 and Width 5 are stored as 0, 0, 3.0, 5.0.
        /// </summary>
        public static bool Read(this PergolaLPositive block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            ((PergolaBlock)block).Read(buffer);


            return !buffer.error();
        }

        public static bool Write(this PergolaLPositive block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            ((PergolaBlock)block).Write(buffer);



            return !buffer.error();
        }
        public static bool Read(this PergolaLNegative block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            ((PergolaBlock)block).Read(buffer);


            return !buffer.error();
        }

        public static bool Write(this PergolaLNegative block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            ((PergolaBlock)block).Write(buffer);



            return !buffer.error();
        }
        public static bool Read(this PergolaLPositiveStandalone block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            ((PergolaBlock)block).Read(buffer);


            return !buffer.error();
        }

        public static bool Write(this PergolaLPositiveStandalone block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            ((PergolaBlock)block).Write(buffer);



            return !buffer.error();
        }
        public static bool Read(this PergolaMain block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            ((PergolaBlock)block).Read(buffer);


            return !buffer.error();
        }

        public static bool Write(this PergolaMain block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            ((PergolaBlock)block).Write(buffer);



            return !buffer.error();
        }
        public static bool Read(this PergolaSimple block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            ((PergolaBlock)block).Read(buffer);


            return !buffer.error();
        }

        public static bool Write(this PergolaSimple block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            ((PergolaBlock)block).Write(buffer);



            return !buffer.error();
        }
        public static bool Read(this PergolaSimpleStandalone block, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            ((PergolaBlock)block).Read(buffer);


            return !buffer.error();
        }

        public static bool Write(this PergolaSimpleStandalone block, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            ((PergolaBlock)block).Write(buffer);



            return !buffer.error();
        }


        #endregion
        #region Welnevan.ParametricBlocks.ConnectionFace

        /// <summary>
        /// Owner and connected blocks are global block indexes, with a negative value meaning none,
        /// set into private fields. Then come the normal as a Vect2, the side as a byte, and
        /// NumericId.
        /// </summary>
        public static bool Read(this ConnectionFace cFace, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            int refBlock = buffer.readInt32();
            cFace.GetType().GetField("mOwnerBuildingBlock", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cFace, refBlock >= 0 ? linker.buildingBlocks[refBlock] : null);
            refBlock = buffer.readInt32();
            cFace.GetType().GetField("mConnectedBuildingBlock", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cFace, refBlock >= 0 ? linker.buildingBlocks[refBlock] : null);
            cFace.Normal = buffer.readVect2();
            cFace.ConnectionSide = (ConnectionSide)buffer.readByte();
            cFace.NumericId = buffer.readInt32();
            return !buffer.error();
        }

        /// <summary>
        /// IndexOf gives -1 for a block not in buildingBlocks, a null one included, and the reader
        /// turns that back into null.
        /// </summary>
        public static bool Write(this ConnectionFace cFace, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeInt32(linker.buildingBlocks.IndexOf(cFace.OwnerBuildingBlock), "OwnerBuildingBlock");

            buffer.writeInt32(linker.buildingBlocks.IndexOf(cFace.ConnectedBuildingBlock), "ConnectedBuildingBlock");

            buffer.writeVect2(cFace.Normal, "Normal");
            buffer.writeByte((byte)cFace.ConnectionSide, "ConnectionSide");
            buffer.writeInt32(cFace.NumericId, "NumericId");


            return !buffer.error();
        }

        #endregion
        #region Welnevan.ParametricBlocks.Face01

        /// <summary>
        /// Face01 record: version, the ConnectionFace part through the cast, then EveHeight,
        /// RidgeHeight and Width.
        /// </summary>
        public static bool Read(this Face01 cFace, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            ((ConnectionFace)cFace).Read(buffer, linker);

            cFace.EveHeight = buffer.readDouble();
            cFace.RidgeHeight = buffer.readDouble();
            cFace.Width = buffer.readDouble();



            return !buffer.error();
        }

        public static bool Write(this Face01 cFace, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            ((ConnectionFace)cFace).Write(buffer, linker);

            buffer.writeDouble(cFace.EveHeight, "EveHeight");
            buffer.writeDouble(cFace.RidgeHeight, "RidgeHeight");
            buffer.writeDouble(cFace.Width, "Width");



            return !buffer.error();
        }

        #endregion
        #region Welnevan.ParametricBlocks.Face02

        /// <summary>
        /// Face02 has the same layout as Face01; only the tag written by the block tells them
        /// apart.
        /// </summary>
        public static bool Read(this Face02 cFace, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            ((ConnectionFace)cFace).Read(buffer, linker);

            cFace.EveHeight = buffer.readDouble();
            cFace.RidgeHeight = buffer.readDouble();
            cFace.Width = buffer.readDouble();



            return !buffer.error();
        }

        public static bool Write(this Face02 cFace, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            ((ConnectionFace)cFace).Write(buffer, linker);

            buffer.writeDouble(cFace.EveHeight, "EveHeight");
            buffer.writeDouble(cFace.RidgeHeight, "RidgeHeight");
            buffer.writeDouble(cFace.Width, "Width");



            return !buffer.error();
        }

        #endregion
        #region Block.ParametricObject.ParametricObjectDimension

        /// <summary>
        /// Object and IsLockable are set by reflection through their public property names. Stored
        /// order: object index, End, EndRef, IsLockable, IsLocked, Start, StartRef.
        /// </summary>
        public static bool Read(this ParametricObjectDimension paramObjDim, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            int blockRef = buffer.readInt32();
            paramObjDim.GetType().GetProperty("Object", BindingFlags.Instance | BindingFlags.Public).SetValue(paramObjDim, linker.buildingBlocks[blockRef]);
            paramObjDim.End = buffer.readVect3();
            paramObjDim.EndRef = buffer.readVect3();
            paramObjDim.GetType().GetProperty("IsLockable", BindingFlags.Instance | BindingFlags.Public).SetValue(paramObjDim, buffer.readBool());
            paramObjDim.IsLocked = buffer.readBool();
            paramObjDim.Start = buffer.readVect3();
            paramObjDim.StartRef = buffer.readVect3();


            return !buffer.error();
        }

        /// <summary>
        /// The owning object goes out as its buildingBlocks position, then the fields in the order
        /// Read expects.
        /// </summary>
        public static bool Write(this ParametricObjectDimension paramObjDim, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");
            buffer.writeInt32(linker.buildingBlocks.IndexOf(paramObjDim.Object as BuildingBlock), "Object Ref");
            buffer.writeVect3(paramObjDim.End, "End");
            buffer.writeVect3(paramObjDim.EndRef, "EndRef");
            buffer.writeBool(paramObjDim.IsLockable, "IsLockable");
            buffer.writeBool(paramObjDim.IsLocked, "IsLocked");
            buffer.writeVect3(paramObjDim.Start, "Start");
            buffer.writeVect3(paramObjDim.StartRef, "StartRef");


            return !buffer.error();
        }

        /// <summary>
        /// Reads its version and the base dimension part, then puts the angle into the private
        /// _angleValue field.
        /// </summary>
        public static bool Read(this Geometry.Blocks.AngleDimension paramObjDim, IHN_MemoryReader buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();

            ((ParametricObjectDimension)paramObjDim).Read(buffer, linker);
            paramObjDim.GetType().GetField("_angleValue", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(paramObjDim, buffer.readDouble());



            return !buffer.error();
        }

        /// <summary>
        /// The angle comes from Value and is written after the base dimension part, where Read
        /// expects it.
        /// </summary>
        public static bool Write(this Geometry.Blocks.AngleDimension paramObjDim, IHN_MemoryWriter buffer, ContextLinker linker)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "Version");

            ((ParametricObjectDimension)paramObjDim).Write(buffer, linker);
            buffer.writeDouble(paramObjDim.Value, "AngleValue");



            return !buffer.error();
        }

        #endregion
        #region Kernel.dotnet.ObjectId


        /// <summary>
        /// A new array of the stored size replaces Id, so a size of 0 gives an empty array.
        /// </summary>
        public static bool Read(this ObjectId objectId, IHN_MemoryReader buffer)
        {
            if (buffer.error()) return false;

            byte version = buffer.readByte();
            int size = buffer.readInt32();
            objectId.Id = new int[size];
            for (int i = 0; i < size; ++i)
            {
                objectId.Id[i] = buffer.readInt32();
            }
            return !buffer.error();
        }

        /// <summary>
        /// Size goes out as the count, followed by each element of Id. The reader uses that count
        /// as the array length.
        /// </summary>
        public static bool Write(this ObjectId objectId, IHN_MemoryWriter buffer)
        {
            if (buffer.error()) return false;

            byte version = 0;
            buffer.writeByte(version, "version");
            buffer.writeInt32(objectId.Size, "size");
            foreach (int id in objectId.Id)
            {
                int i = id;
                buffer.writeInt32(i, "id");
            }
            return !buffer.error();
        }

        #endregion
    }
}
