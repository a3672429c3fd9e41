/*
 * Checks the product-modeling layer: a file-backed entity repository, a small product component
 * family, and entity id helpers. The widget family is declared as generated code would be: each
 * definition, product and class meta comes as a set, and registering the meta is what makes a
 * definition type known. Every library registers its built-in types and metas, then calls
 * CloseRegistrations before the definition factory or class lookups are used. Products are then
 * made from definitions at a chosen creation level, and the class hierarchy Widget → Door →
 * GlassDoor is used to find a common base.
 */
using System;
using System.IO;
using Welnevan.DebugUtils;
using Welnevan.ModelMapping.Data;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Xunit;

namespace Velranex.Tests.Welnevan
{
    public class ProductModelingTests
    {
        // An entity stored as one text file per id.
        public class Note : ICanBeEntity
        {
            public global::Welnevan.ProductModeling.Data.EntityId Id { get; set; }

            public string Text;
        }

        public class NoteRepository : FileCollectionRepositoryBase<Note>
        {
            /// <summary>
            /// The repository is read-only and works with its own new Library.
            /// </summary>
            public NoteRepository() : base(new Library(), new FileStreamResolver(), new DebugWriter())
            {
                IsReadonly = true;
            }

            /// <summary>
            /// Only .txt files are read as notes.
            /// </summary>
            public override string[] SupportedFileExtensions => new[] { ".txt" };

            /// <summary>
            /// The whole file is read as the note's text. pathFYI is not used, and the Id is left
            /// unset.
            /// </summary>
            protected override Note TryReadEntity(Stream stream, string pathFYI) => new Note { Text = new StreamReader(stream).ReadToEnd() };

            /// <summary>
            /// Flush is needed because StreamWriter buffers its output. The writer is not disposed,
            /// since disposing it would also close the caller's stream.
            /// </summary>
            protected override void WriteEntity(Note entity, Stream stream)
            {
                var writer = new StreamWriter(stream);
                writer.Write(entity.Text);
                writer.Flush();
            }
        }

        [Fact]
        public void FileRepositoryReadsAnEntityWhoseFileCameAfterAFailedRead()
        {
            var root = Path.Combine(Path.GetTempPath(), "notes-" + Guid.NewGuid().ToString("N"));
            var repository = new NoteRepository();
            // preloadAllContent is false, so files are read on request. The later WriteAllText
            // relies on Init having created root.
            repository.Init(root, preloadAllContent: false);
            try
            {
                Assert.Null(repository.TryGetSingle("door.txt"));
                File.WriteAllText(Path.Combine(root, "door.txt"), "open");
                // The earlier miss is not remembered: the file written afterwards is found and
                // read.
                Assert.Equal("open", repository.TryGetSingle("door.txt").Text);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        // A product component as the generated code declares one: definition, product proxy,
        // parameters, a property meta and the class meta that ties them together.
        public class WidgetDefinition : ProductComponentDefinition
        {
        }

        public class Widget : IProductComponentProxy
        {
            public Widget(ComponentHandle handle)
            {
                Handle = handle;
            }

            public ComponentHandle Handle { get; }

            public string Label { get; set; }

            public int Constructed { get; set; }

            /// <summary>
            /// Copies the handle and the label; Constructed starts again at 0 in the copy.
            /// </summary>
            public object Duplicate(DuplicationContext ctx) => new Widget(Handle) { Label = Label };
        }

        public class WidgetParameters
        {
        }

        public class LabelMeta : PropertyMeta<string, Widget>
        {
            /// <summary>
            /// The property name "Label" is the key the tests and WidgetMeta pass to
            /// GetPropertyDefinition.
            /// </summary>
            public LabelMeta() : base("Label") { }

            public override object GetValueInProduct(Widget ownerProduct) => ownerProduct.Label;

            public override void SetValueInProduct(Widget product, string value) => product.Label = value;
        }

        public class WidgetMeta : ProductComponentClassMeta<WidgetDefinition, Widget, WidgetParameters>
        {
            private readonly LabelMeta _label;

            public WidgetMeta() : base(ClassTraits.ComplexValue)
            {
                // The property meta is registered in the constructor so that it is available when
                // property definitions are built.
                _label = RegisterPropertyMeta<LabelMeta>();
            }

            protected override void InitPropertyDefinitionsImpl(PropertyBuilderContext builder, WidgetDefinition definition)
            {
                // Gives every WidgetDefinition a Label property definition; without it,
                // GetPropertyDefinition("Label") would find nothing to set.
                _label.CreatePropertyDefinition(builder);
            }

            protected override void Definition2ProductImpl(WidgetDefinition definition, Widget product, IProductContext ctx)
            {
                // Copies the value stored in the definition's Label property onto the new product.
                product.Label = (string)definition.GetPropertyDefinition("Label").CreateProduct(ctx);
            }

            protected override void CallAllConstructMethodsImpl(Widget product, WidgetDefinition definition, ProductCreationContext ctx)
            {
                // Counts construct calls, so a test can see whether construction ran at a given
                // creation level.
                product.Constructed++;
            }
        }

        public class DoorDefinition : WidgetDefinition
        {
        }

        public class Door : Widget
        {
            public Door(ComponentHandle handle) : base(handle) { }
        }

        public class DoorMeta : ProductComponentClassMeta<DoorDefinition, Door, WidgetParameters>
        {
            /// <summary>
            /// Overrides nothing. It only registers Door and DoorDefinition as a level between
            /// Widget and GlassDoor.
            /// </summary>
            public DoorMeta() : base(ClassTraits.ComplexValue) { }
        }

        public class GlassDoorDefinition : DoorDefinition
        {
        }

        public class GlassDoor : Door
        {
            public GlassDoor(ComponentHandle handle) : base(handle) { }
        }

        public class GlassDoorMeta : ProductComponentClassMeta<GlassDoorDefinition, GlassDoor, WidgetParameters>
        {
            public GlassDoorMeta() : base(ClassTraits.ComplexValue) { }
        }

        [Fact]
        public void DefinitionFromTheFactoryMakesItsProduct()
        {
            var library = new Library();
            library.MetaObjectRegistry.RegisterBuiltinTypes();
            library.Register<WidgetMeta>();
            library.CloseRegistrations();

            var definition = library.MetaObjectRegistry.DefinitionFactory.Create<WidgetDefinition>();
            // The factory ties the new definition to the registered WidgetMeta.
            Assert.IsType<WidgetMeta>(definition.Meta);
            definition.GetPropertyDefinition("Label").Set("door");

            var widget = Assert.IsType<Widget>(definition.CreateProduct());
            Assert.Equal("door", widget.Label);
            // A full CreateProduct copied the label and ran the construct step once, and the
            // product's handle points back to its definition.
            Assert.Equal(1, widget.Constructed);
            Assert.Same(definition, widget.Handle.Definition);

            var bare = (Widget)definition.CreateProduct(level: CreationLevel.Uninitialized);
            // At the Uninitialized level the construct step is skipped, so Constructed stays 0.
            Assert.Equal(0, bare.Constructed);
        }

        [Fact]
        public void CommonBaseClassIsTheNearestSharedOne()
        {
            var library = new Library();
            library.MetaObjectRegistry.RegisterBuiltinTypes();
            library.Register<WidgetMeta>();
            library.Register<DoorMeta>();
            library.Register<GlassDoorMeta>();
            library.CloseRegistrations();

            var registry = library.MetaObjectRegistry;
            var common = ClassMeta.FindCommonBaseClass(registry.GetClassMeta<GlassDoorDefinition>(), registry.GetClassMeta<DoorDefinition>());
            // GlassDoor derives from Door, so the nearest shared class meta is DoorMeta rather
            // than WidgetMeta.
            Assert.IsType<DoorMeta>(common);
        }

        [Fact]
        public void DefinitionWithoutAggregateRootAboveHasNoParentAggregateRoot()
        {
            var library = new Library();
            library.MetaObjectRegistry.RegisterBuiltinTypes();
            library.Register<WidgetMeta>();
            library.CloseRegistrations();

            var definition = library.MetaObjectRegistry.DefinitionFactory.Create<WidgetDefinition>();
            // A definition made straight from the factory has no aggregate root above it.
            Assert.Null(definition.GetParentAggregateRoot());
        }

        [Fact]
        public void NullIdMatchesItsNameAndCombinedIdsSplitIntoTheirParts()
        {
            // NullId is equal to the plain string "Nothing", while an ordinary id is not equal to
            // "#Nothing".
            Assert.True(EntityId.NullId.Equals("Nothing"));
            Assert.False(new EntityId("door").Equals("#Nothing"));

            var combined = new EntityId(EntityId.Combine(new EntityId("frame"), new EntityId("sash")));
            // Combine then Decombine gives the parts back in the order they were combined.
            Assert.Equal(new[] { "frame", "sash" }, EntityId.Decombine(combined));
        }
    }
}
