/*
 * Exercises the exchange model: projects and profiles are written to XML files and read back
 * through WcfSerializationHelpers, a polyline is split into boundary and holes, and a project is
 * walked with DRAVATROStructureTraverser. ProjectWithPlacedProfile builds the shared fixture for
 * the file and traversal tests: a placed construction with one clipped profile on edge E0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RennoTix;
using Xunit;

namespace Velranex.Tests.Exchange
{
    public class ExchangeModelTests
    {
        /// <summary>
        /// A GUID in "N" form gives each call its own folder; nothing is deleted afterwards.
        /// </summary>
        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rennotix" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static DRAVATROProject ProjectWithPlacedProfile()
        {
            DRAVATROProject project = TestEnvironment.CreateRectangleBoundaryConstructionProject();
            DRAVATROConstruction construction = project.GetConstructionAt(0);
            // The read-back asserts that XAxis equals the Y axis and ZAxis the X axis, so the
            // second vector argument is the X axis and the last one the Z axis.
            construction.Placement = new Placement3d(new Point3d(100, 200, 300), Vector3d.YAxis(), Vector3d.ZAxis(), Vector3d.XAxis());
            DRAVATROProfileInstanceWithClippings extrusion = new DRAVATROProfileInstanceWithClippings("P-77");
            extrusion.StartPoint = new Point3d(0, 0, 0);
            extrusion.EndPoint = new Point3d(5000, 0, 0);
            Plane cut = new Plane();
            cut.Origin = new Point3d(5000, 0, 0);
            // The plane sits at the extrusion's end point, with a normal halfway between X and Z,
            // so it cuts the end at 45°.
            cut.Normal = new Vector3d(1, 0, 1);
            extrusion.AddClippingPlane(cut);
            construction.GetEdgeAt("E0").AddExtrusion(extrusion);
            return project;
        }

        [Fact]
        public void ProjectWrittenToFileReadsBackWithPlacementNodesAndClippingPlanes()
        {
            string path = Path.Combine(TempDir(), "project.xml");
            Assert.True(WcfSerializationHelpers.WriteProjectToFile(ProjectWithPlacedProfile(), path));
            // A file in a folder that does not exist returns false instead of throwing.
            Assert.False(WcfSerializationHelpers.WriteProjectToFile(ProjectWithPlacedProfile(), Path.Combine(path + "missing", "p.xml")));

            DRAVATROProject read = WcfSerializationHelpers.ReadProjectFromFile(path);
            DRAVATROConstruction construction = read.GetConstructionAt("C1");
            Assert.Equal("Test Projekt", read.Name);
            Assert.True(construction.Placement.Origin.IsEqual(new Point3d(100, 200, 300)));
            Assert.True(construction.Placement.XAxis.IsEqual(Vector3d.YAxis()));
            Assert.True(construction.Placement.ZAxis.IsEqual(Vector3d.XAxis()));
            DRAVATROEdge edge = construction.GetEdgeAt("E0");
            Assert.True(edge.GetEndNode().Position.IsEqual(new Point3d(5000, 0, 0)));
            // The global id joins the construction id and the edge id with a colon.
            Assert.Equal("C1:E0", edge.GlobalId());
            Plane cut = edge.GetExtrusionsAt(0).GetClippingPlaneAt(0);
            Assert.True(cut.Normal.IsEqual(new Vector3d(1, 0, 1)));
            Assert.True(cut.Origin.IsEqual(new Point3d(5000, 0, 0)));
            // A file that does not exist reads as null.
            Assert.Null(WcfSerializationHelpers.ReadProjectFromFile(path + ".none"));
        }

        [Fact]
        public void ProfileFileIsKeptUnlessOverwriteIsAsked()
        {
            string dir = TempDir();
            string path = WcfSerializationHelpers.ProfileFileName(dir, "A1");
            Assert.Equal(Path.Combine(dir, "DRAVATRO_PROFIL_A1.xml"), path);
            Assert.True(WcfSerializationHelpers.WriteProfileToFile(new DRAVATROProfileType("A1", true), path, false));
            // Without overwrite an existing file is left as it is, yet the call still returns
            // true; only the read shows that A1 was kept.
            Assert.True(WcfSerializationHelpers.WriteProfileToFile(new DRAVATROProfileType("B2", false), path, false));
            Assert.Equal("A1", WcfSerializationHelpers.ReadProfileFromFile(path).ItemNumber);
            Assert.True(WcfSerializationHelpers.WriteProfileToFile(new DRAVATROProfileType("B2", false), path, true));
            Assert.Equal("B2", WcfSerializationHelpers.ReadProfileFromFile(path).ItemNumber);
        }

        /// <summary>
        /// Overwrite is true, so the rule that keeps existing files cannot decide the result; the
        /// failure must come from the write itself.
        /// </summary>
        [Fact]
        public void ProfileThatCannotBeWrittenIsReportedAsNotSaved()
        {
            // The path names an existing folder, so the file cannot be written.
            Assert.False(WcfSerializationHelpers.WriteProfileToFile(new DRAVATROProfileType("A1", true), TempDir(), true));
        }

        /// <summary>
        /// Numbers are taken as x, y pairs at z = 0, one segment per pair, so the count must be
        /// even.
        /// </summary>
        private static Polyline3d Outline(params double[] xy)
        {
            Polyline3d pline = new Polyline3d();
            for (int i = 0; i < xy.Length; i += 2)
            {
                pline.AddSegment(new Segment3d(new Point3d(xy[i], xy[i + 1], 0), 0.0));
            }
            return pline;
        }

        [Fact]
        public void OutlineThatRunsIntoAHoleAndBackSplitsIntoBoundaryAndHole()
        {
            // The outer square runs back to (0, 0), then into the inner square from 3 to 7 and
            // closes at (3, 3): ten points split into a four-point boundary and a four-point hole.
            Polyline3d keyhole = Outline(0, 0, 10, 0, 10, 10, 0, 10, 0, 0, 3, 3, 3, 7, 7, 7, 7, 3, 3, 3);
            List<Polyline3d> parts = keyhole.GetBoundaryAndHoles();

            Assert.Equal(2, parts.Count);
            Assert.Equal(4, parts[0].Count());
            Assert.True(parts[0].GetSegmentAt(2).Point.IsEqual(new Point3d(10, 10, 0)));
            Assert.Equal(4, parts[1].Count());
            Assert.True(parts[1].GetSegmentAt(0).Point.IsEqual(new Point3d(3, 3, 0)));
            Assert.True(parts[1].GetSegmentAt(2).Point.IsEqual(new Point3d(7, 7, 0)));

            Polyline3d square = Outline(0, 0, 10, 0, 10, 10, 10, 10, 0, 10, 0, 0);
            // The duplicate (10, 10) and the closing (0, 0) are dropped, which leaves four points;
            // a single loop comes back as the same instance.
            square.NormalizeLoop();
            Assert.Equal(4, square.Count());
            Assert.Same(square, square.GetBoundaryAndHoles()[0]);
        }

        [Fact]
        public void OutlineThatRunsOutAndBackAlongItselfSplitsWithoutHanging()
        {
            // The outline runs along X from 0 to 20 and back to 10; the 5 second wait turns an
            // endless split into a failure instead of a hung run.
            Polyline3d slit = Outline(0, 0, 10, 0, 20, 0, 10, 0);
            Task<List<Polyline3d>> split = Task.Run(() => slit.GetBoundaryAndHoles());
            Assert.True(split.Wait(5000));
            Assert.Equal(2, split.Result.Count);
        }

        /// <summary>
        /// Records each visit; constructions get their nesting level as a prefix, and WorkNode
        /// returns false at StopAt to end the walk.
        /// </summary>
        private class Recorder : DRAVATROStructureWorker
        {
            public readonly List<string> Seen = new List<string>();
            public string StopAt;
            public override bool WorkConstruction(DRAVATROConstruction c) { Seen.Add(level() + c.LocalId); return true; }
            public override bool WorkNode(DRAVATRONode n) { Seen.Add(n.LocalId); return n.LocalId != StopAt; }
            public override bool WorkEdge(DRAVATROEdge e) { Seen.Add(e.LocalId); return true; }
            public override bool WorkExtrusion(DRAVATROProfileInstanceWithClippings x) { Seen.Add(x.ProfileItemNumber); return true; }
        }

        [Fact]
        public void TraverserVisitsNodesThenEdgesWithTheirExtrusionsAndStopsOnFalse()
        {
            DRAVATROProject project = ProjectWithPlacedProfile();
            DRAVATROConstruction inner = new DRAVATROConstruction();
            inner.LocalId = "C2";
            project.GetConstructionAt(0).AddFillerConstruction(inner);

            Recorder all = new Recorder();
            Assert.True(new DRAVATROStructureTraverser(all).Traverse(project));
            // C1's nodes come first, then each edge followed by its extrusions, and the filler
            // construction C2 only after all of C1's edges, at level 2.
            Assert.Equal(new[] { "1C1", "N0", "N1", "N2", "N3", "E0", "P-77", "E1", "E2", "E3", "2C2" }, all.Seen);

            Recorder stopping = new Recorder { StopAt = "N1" };
            // The walk stops right after N1: no further nodes, no edges and no filler are visited,
            // and Traverse reports false.
            Assert.False(new DRAVATROStructureTraverser(stopping).Traverse(project));
            Assert.Equal(new[] { "1C1", "N0", "N1" }, stopping.Seen);
        }
    }
}
