/*
 * Writes a structure out as a zip archive, and a subclass supplies the Structure and the file
 * extension. DoSerialize serializes an ExportSyrotec root through a RenviRen serialization
 * context, then edits the resulting XmlDocument in place. It drops the Welnevan.GridManager
 * component, tags the wireframe element with its runtime type, renames RenviRen wireframe and
 * parametric-block types across the whole tree, and drops the wireframe's removed groups. Save
 * then zips that document as data.xml, followed by the project save stream when it holds any
 * bytes.
 */
using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml;
using Welnevan.Serialization;
using RenviRen.Structure;
using System.Reflection.Emit;

namespace Framework3D.Export
{
    public abstract class BrataDexerBase
    {
        protected BrataDexerBase(Stream projectSave)
        {
            _projectSave = projectSave;
        }

        /// <summary>
        /// Held by reference and read only in Save, which uses its Length and Position, so the
        /// stream must stay open and seekable until Save has run.
        /// </summary>
        protected Stream _projectSave;

        protected abstract RenviRen.Structure.Structure Structure { get; }

        protected RenviRenWireframeModel Wireframe { get { return Structure.Wireframe; } }

        /// <summary>
        /// Registers ExportSyrotec as a component on the profile after RenviRen initialisation;
        /// ExtendSimplifyedTypeMap runs only when thisCallIsRootInit is true, which is its default.
        /// </summary>
        public static void InitSerialization(SerializationProfile profile, bool thisCallIsRootInit = true)
        {
            RenviRenSerialization.Init(profile, false);
            SerializationProfile.EnsureComponentRegistered<ExportSyrotec>();

            if (thisCallIsRootInit)
                profile.ExtendSimplifyedTypeMap();
        }

        protected abstract string FileExtension { get; }

        protected void DoSerialize(string path, ExportSyrotec rootObject)
        {
            SerializationContext ctx = RenviRenSerialization.CreateSerializationContext();

            ctx.Serialize(rootObject);
            // Finds the component element whose name attribute is Welnevan.GridManager and removes
            // it, if present, so it does not reach data.xml.
            XmlNode wireframeNode = ctx.Document.DocumentElement.SelectSingleNode("Components").SelectSingleNode("Component[@name='Welnevan.GridManager']");
            if (wireframeNode != null)
            {
                wireframeNode.ParentNode.RemoveChild(wireframeNode);
            }
            XmlNode node2 = ctx.Document.DocumentElement.SelectSingleNode("RootObject/Structure/_wireframe");
            // The s:type attribute is added in the serializer's namespace so that the reader knows
            // the runtime type of the wireframe. ReplaceWelnevanTypesToHydro then maps it to
            // the target name.
            XmlAttribute attribute = ctx.Document.CreateAttribute("s", "type", "http://www.welnevan.com/serialization");
            // The full runtime type name, for example RenviRen.Structure.RenviRenWireframeModel,
            // which ReplaceWelnevanTypesToHydro then turns into
            // Framework3D.Geometry.HydroWireframeModel.
            attribute.Value = Wireframe.GetType().ToString();
            node2.Attributes.Append(attribute);

            ReplaceWelnevanTypesToHydro(ctx.Document);
            RemoveRemovedGroupsFromWireframe(ctx.Document);

            Save(path, ctx);
        }

        /// <summary>
        /// Does nothing when the wireframe element or its _removedGroups child is absent, and
        /// removes only the first such child.
        /// </summary>
        protected static void RemoveRemovedGroupsFromWireframe(XmlDocument xmlDocument)
        {
            XmlNode node2 = xmlDocument.DocumentElement.SelectSingleNode("RootObject/Structure/_wireframe");

            if (node2 == null)
                return;

            XmlNode removedGroupsNode = node2.SelectSingleNode("_removedGroups");

            if (removedGroupsNode == null)
                return;

            node2.RemoveChild(removedGroupsNode);
        }

        /// <summary>
        /// Depth-first walk that rewrites type attributes in place, preferring s:type over an
        /// unprefixed type. The four wireframe names must match exactly, and any other value stays
        /// as it is. Nodes with no attributes, such as the XmlDocument itself or text nodes, are
        /// skipped, but their children are still visited.
        /// </summary>
        protected static void ReplaceWelnevanTypesToHydro(XmlNode root)
        {
            if (root.Attributes != null)
            {
                XmlAttribute type = root.Attributes["s:type"];

                if (type == null)
                    type = root.Attributes["type"];

                if (type != null)
                {
                    if (type.Value == "RenviRen.Structure.RenviRenWireframeEdge")
                    {
                        type.Value = "Framework3D.Geometry.HydroWireframeEdge";
                    }
                    else if (type.Value == "RenviRen.Structure.RenviRenWireframeVertex")
                    {
                        type.Value = "Framework3D.Geometry.HydroWireframeVertex";
                    }
                    else if (type.Value == "RenviRen.Structure.RenviRenWireframeFace")
                    {
                        type.Value = "Framework3D.Geometry.HydroWireframeFace";
                    }
                    else if (type.Value == "RenviRen.Structure.RenviRenWireframeModel")
                    {
                        type.Value = "Framework3D.Geometry.HydroWireframeModel";
                    }
                    else if (type.Value.StartsWith("Welnevan.ParametricBlocks.PB"))
                    {
                        // Keeps only the part after the last dot. For example,
                        // "Welnevan.ParametricBlocks.PBArch" becomes
                        // "Framework3D.Geometry.Blocks.PBArch".
                        var typeSub = type.Value.Substring(type.Value.LastIndexOf('.') + 1);

                        type.Value = "Framework3D.Geometry.Blocks." + typeSub;
                    }
                }
            }

            foreach (XmlNode invocation in root.ChildNodes)
            {
                ReplaceWelnevanTypesToHydro(invocation);
            }
        }

        /// <summary>
        /// FileMode.Create replaces any existing file at path. The document is saved into a
        /// MemoryStream and rewound to 0, so the copy into the data.xml entry starts at its first
        /// byte.
        /// </summary>
        protected void Save(string path, SerializationContext ctx)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                ZipOutputStream zstream = new ZipOutputStream(fs);
                // The zip stream does not own fs, so closing it leaves the FileStream to the using
                // block.
                zstream.IsStreamOwner = false;
                zstream.UseZip64 = UseZip64.Off;
                ZipEntry entry = new ZipEntry("data.xml");
                entry.DateTime = DateTime.Now;
                zstream.PutNextEntry(entry);
                using (MemoryStream stream = new MemoryStream())
                {

                    ctx.Document.Save(stream);
                    stream.Position = 0;

                    ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(stream, zstream, new byte[4096]);

                    zstream.CloseEntry();
                }
                // Only a non-empty project save becomes an entry, named from FileExtension, for
                // example projSave.xyz for xyz. Position is reset because earlier reads may have
                // moved it.
                if (_projectSave.Length > 0)
                {
                    ZipEntry projSaveEntry = new ZipEntry("projSave." + FileExtension);
                    projSaveEntry.DateTime = DateTime.Now;

                    zstream.PutNextEntry(projSaveEntry);
                    _projectSave.Position = 0;
                    ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(_projectSave, zstream, new byte[4096]);
                    zstream.CloseEntry();
                }
                // Close finishes the archive and has to run before the using block disposes fs.
                zstream.Close();
            }
        }
    }
}
