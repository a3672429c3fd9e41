/*
 * Round-trips object graphs through the Welnevan serialization contexts. A SerializationContext
 * walks a graph into an XML document, and Save writes that document to a stream or a file, with or
 * without a password. A DeserializationContext built from the stream, the file or the document
 * rebuilds the graph. CreateAssembly builds the shared sample graph, and ReadBack wraps a save and
 * load with no password. Between Save and the new DeserializationContext the stream must be
 * rewound to position 0, or reading starts at its end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welnevan;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Xunit;

namespace Velranex.Tests.Welnevan
{
    public class SerializationTests
    {
        public enum Kind { Plain, Special }

        /// <summary>
        /// Sample node type that covers each kind of member the serializer must handle: primitives,
        /// an enum, a vector, a matrix with a non-default initializer, an object-typed field, a
        /// child list, a [Ref] back-pointer, and two fields that must not survive the round trip.
        /// </summary>
        public class Part : SerializationCallbackAdapter
        {
            public string Name;
            public int Count;
            public double Weight;
            public Kind Kind;
            public Vect2 Position;
            /// <summary>
            /// Starts as Identity so an unplaced part still has a defined matrix. The root sets a
            /// translation, so the test can tell a restored value from this default.
            /// </summary>
            public Matrix3x3 Placement = Matrix3x3.Identity;
            /// <summary>
            /// Typed object, so the stored value must keep its runtime type: one child holds an int
            /// and the other a string, and each must come back as that type.
            /// </summary>
            public object Tag;
            public List<Part> Children = new List<Part>();
            /// <summary>
            /// Written as a reference to a part stored elsewhere in the graph, not as a nested
            /// copy. The referenced part must itself be written, or Serialize throws
            /// ReferencedObjectNotSerializedException.
            /// </summary>
            [Ref] public Part Parent;
            /// <summary>
            /// The root sets this to "x", yet it must read back null. Loaded is not read at all;
            /// the callback below sets it.
            /// </summary>
            [Skip] public string Transient;
            [NonSerialized] public bool Loaded;

            /// <summary>
            /// Loaded ends true for a root, which has no Parent. For a child it is true only if the
            /// parent's Children list holds this very instance, so both paths must resolve to the
            /// same objects.
            /// </summary>
            protected override void AfterFullDeserializationImpl(DeserializationContext ctx)
            {
                // Runs once the whole graph is read, so references are already restored.
                Loaded = Parent == null || Parent.Children.Contains(this);
            }
        }

        public class Assembly
        {
            public Part Root;
            /// <summary>
            /// Holds the right child, which also sits in Root.Children. After loading, the single
            /// entry must be the same instance as Root.Children[1], not a copy.
            /// </summary>
            [WeakCollection] public List<Part> Selection = new List<Part>();
            /// <summary>
            /// Values are typed object, so the double under "width" and the string under "name"
            /// must each come back as its own type.
            /// </summary>
            public Dictionary<string, object> Data = new Dictionary<string, object>();
            public HashSet<string> Tags = new HashSet<string>();
            public ObjectDictionary Extra = new ObjectDictionary();
        }

        /// <summary>
        /// Builds a frame with left and right children, each pointing back at the frame, so the
        /// graph has cycles the serializer must resolve. Right is also reachable through Selection,
        /// which tests identity across two paths.
        /// </summary>
        private static Assembly CreateAssembly()
        {
            var root = new Part { Name = "frame", Count = 2, Weight = 0.375, Kind = Kind.Special, Position = new Vect2(1.5, -2), Transient = "x" };
            root.Placement = Matrix3x3.CreateTranslation(3, 4);
            var left = new Part { Name = "left", Parent = root, Tag = 42 };
            var right = new Part { Name = "right", Parent = root, Tag = "text" };
            root.Children.Add(left);
            root.Children.Add(right);
            var assembly = new Assembly { Root = root };
            assembly.Selection.Add(right);
            assembly.Data["width"] = 1200.5;
            assembly.Data["name"] = "door";
            assembly.Tags.Add("outdoor");
            assembly.Extra["count"] = 3;
            return assembly;
        }

        [Theory]
        [InlineData(null)]
        [InlineData("secret")]
        public void ZippedGraphReadsBackEqual(string password)
        {
            var stream = new MemoryStream();
            var ctx = new SerializationContext();
            ctx.Serialize(CreateAssembly());
            // A null password saves an unprotected archive; the theory's second case protects it.
            // Both cases run the same save and load code.
            ctx.Save(stream, password);

            // Save leaves the position at the end of the data, so the stream is rewound before it
            // is read.
            stream.Position = 0;
            var loaded = new DeserializationContext(stream, password).Deserialize<Assembly>();

            var root = loaded.Root;
            Assert.Equal("frame", root.Name);
            Assert.Equal(2, root.Count);
            Assert.Equal(0.375, root.Weight);
            Assert.Equal(Kind.Special, root.Kind);
            Assert.Equal(new Vect2(1.5, -2), root.Position);
            Assert.Equal(Matrix3x3.CreateTranslation(3, 4), root.Placement);
            Assert.Null(root.Transient);
            // The root never had a parent, so null here shows no parent was invented on load.
            Assert.Null(root.Parent);
            Assert.Equal(new[] { "left", "right" }, root.Children.Select(c => c.Name));
            // Assert.Same proves each [Ref] back-pointer resolves to the one loaded root rather
            // than to separate copies.
            Assert.All(root.Children, c => Assert.Same(root, c.Parent));
            // True only if AfterFullDeserializationImpl ran after every child was attached to its
            // parent's list.
            Assert.All(root.Children, c => Assert.True(c.Loaded));
            Assert.Equal(42, root.Children[0].Tag);
            Assert.Equal("text", root.Children[1].Tag);
            Assert.Same(root.Children[1], Assert.Single(loaded.Selection));
            Assert.Equal(1200.5, loaded.Data["width"]);
            Assert.Equal("door", loaded.Data["name"]);
            Assert.Equal(new[] { "outdoor" }, loaded.Tags);
            Assert.Equal(3, loaded.Extra["count"]);
        }

        [Fact]
        public void PasswordProtectedArchiveNeedsThePassword()
        {
            var stream = new MemoryStream();
            var ctx = new SerializationContext();
            ctx.Serialize(CreateAssembly());
            ctx.Save(stream, "secret");

            stream.Position = 0;
            // ThrowsAny accepts any exception type, so the test requires only that a wrong
            // password fails, not how.
            Assert.ThrowsAny<Exception>(() => new DeserializationContext(stream, "wrong").Deserialize<Assembly>());
        }

        /// <summary>
        /// Pairs of fields that can hold one shared object test sharing. Fixed is a property whose
        /// reference may be unresolved.
        /// </summary>
        public class Shelf
        {
            public List<string> Labels;
            public List<string> Shown;
            public LineSegment3 Edge;
            public LineSegment3 Border;
            public Part Board;
            [Ref(IgnoreMissing = true)] public Part Fixed { get; set; }
        }

        /// <summary>
        /// Serializes the graph, saves it to memory without a password, rewinds, and reads it back
        /// as T, so each caller sees only the result of a full round trip.
        /// </summary>
        private static T ReadBack<T>(object graph)
        {
            var stream = new MemoryStream();
            var ctx = new SerializationContext();
            ctx.Serialize(graph);
            ctx.Save(stream, null);
            stream.Position = 0;
            return new DeserializationContext(stream, null).Deserialize<T>();
        }

        [Fact]
        public void AListHeldByTwoFieldsReadsBackAsOneList()
        {
            var labels = new List<string> { "left", "right" };

            var loaded = ReadBack<Shelf>(new Shelf { Labels = labels, Shown = labels });

            Assert.Equal(new[] { "left", "right" }, loaded.Labels);
            // The two fields referenced one list, so they must come back as one shared list; a
            // change made through one field is then seen through the other.
            Assert.Same(loaded.Labels, loaded.Shown);
        }

        [Fact]
        public void ASegmentHeldByTwoFieldsReadsBackAsOneSegment()
        {
            var edge = new LineSegment3(new Vect3(0, 0, 0), new Vect3(1200, 0, 0));

            var loaded = ReadBack<Shelf>(new Shelf { Edge = edge, Border = edge });

            Assert.Equal(new Vect3(1200, 0, 0), loaded.Edge.End);
            // Same identity rule for a segment object: Edge and Border must share one loaded
            // instance.
            Assert.Same(loaded.Edge, loaded.Border);
        }

        [Fact]
        public void AMissingReferenceThatAPropertyMayMissReadsAsNull()
        {
            var board = new Part { Name = "board" };
            var ctx = new SerializationContext();
            // Board is a plain field, so the part is written in full under Board. Fixed is a
            // [Ref], so it only points at that written part's id.
            ctx.Serialize(new Shelf { Board = board, Fixed = board });
            // The referenced part loses its id, as when its owner was saved without it.
            var written = (System.Xml.XmlElement)ctx.Document.DocumentElement.SelectSingleNode("RootObject/Board");
            // Removes whichever attribute SpecialNames reports as the element's id, so Fixed
            // points at an id that no element carries.
            written.Attributes.Remove(SpecialNames.GetIdAttribute(written));

            // Reads straight from ctx.Document, skipping Save and the stream, so the edited XML is
            // what gets read.
            var loaded = new DeserializationContext(ctx.Document).Deserialize<Shelf>();

            Assert.Equal("board", loaded.Board.Name);
            // IgnoreMissing = true turns the unresolved reference into null instead of an error,
            // while Board still loads its own data.
            Assert.Null(loaded.Fixed);
        }

        [Fact]
        public void AFileReadFromItsPathIsReleasedOnceRead()
        {
            // GetTempFileName creates an empty file, which Save then overwrites with the archive.
            string file = Path.GetTempFileName();
            try
            {
                var ctx = new SerializationContext();
                ctx.Serialize(CreateAssembly());
                ctx.Save(file, null);

                Assert.Equal("frame", new DeserializationContext(file, null).Deserialize<Assembly>().Root.Name);

                // Saving again over the file needs no other handle on it.
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            }
            finally
            {
                // Deletes the temp file whether or not the assertions passed.
                File.Delete(file);
            }
        }

        [Fact]
        public void ReferenceToAnObjectThatIsNotWrittenIsRefused()
        {
            var ctx = new SerializationContext();
            var orphanParent = new Part { Name = "elsewhere" };
            // orphanParent is reachable only through the [Ref] field, so it is never written.
            // Serialize refuses the graph instead of writing a reference that cannot be resolved.
            Assert.Throws<ReferencedObjectNotSerializedException>(() => ctx.Serialize(new Part { Name = "child", Parent = orphanParent }));
        }
    }
}
