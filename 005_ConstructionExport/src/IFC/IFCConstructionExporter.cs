using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ConstructionExport.Interfaces;
using Framework3D.AfterExecution;
using Framework3D.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Kernel.dotnet;
using Xbim.Common.Logging;
using Xbim.Ifc;
using Xbim.Ifc2x3.Extensions;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.ProfileResource;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.SharedBldgElements;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.IO;
using Xbim.XbimExtensions.Interfaces;
using Xbim.XbimExtensions.SelectTypes;
using Welnevan.Math;
using System.Windows.Forms;
using System;
using Xbim.XbimExtensions;

namespace ConstructionExport.IFC
{
    /// <summary>
    /// Serves as both the exporter entry point and the builder whose Create/Add/Close methods
    /// collect assemblies for the element being exported.
    /// </summary>
    public class IFCConstructionExporter : IConstructionExporter, IExporterBuilder
    {
        /// <summary>
        /// Xbim model shared by every method; it is null until GenerateModel runs, so every other
        /// builder call depends on Export having reached that step.
        /// </summary>
        private XbimModel Model;
        /// <summary>
        /// Building created by GenerateBuilding; GenerateBuildingElement adds the exported element
        /// to it, so the building must exist first.
        /// </summary>
        private IfcBuilding Building;
        /// <summary>
        /// Top-level IFC element (curtain wall, door or window) that receives all finished
        /// assemblies.
        /// </summary>
        private IfcBuildingElement ExportingElem;
        /// <summary>
        /// Transaction opened by whichever method is running, and read back by
        /// ValidateAndCommitTransaction, so a method must assign it in its using statement before
        /// validating.
        /// </summary>
        private XbimReadWriteTransaction Transaction;

        /// <summary>
        /// Finished assemblies (edges and fixed glazings) waiting to be aggregated under
        /// ExportingElem; created fresh at the start of GenerateBuildingElement.
        /// </summary>
        private List<IfcProduct> ElementParts;
        /// <summary>
        /// Parts of the assembly currently being built; replaced by CreateEdge or
        /// CreateFixedGlazing, filled by the Add* methods and emptied by the matching Close* call.
        /// </summary>
        private List<IfcProduct> subElementParts;

        private string filePath;

        /// <summary>
        /// Resolves the output path, builds the model and saves it; every exception from model
        /// building or saving is caught and shown in a message box, so the caller gets a normal
        /// return even when nothing was written.
        /// </summary>
        public void Export(ConstructionInfo constructionInfo, HydroWireframeModel wireframeModel, ApplicationInfo appInfo, UserAndOrganizationInfo userInfo, string exportFolder)
        {
            // With no folder given, the user picks the file; otherwise the name comes from the
            // label.
            if (exportFolder == string.Empty)
            {
                filePath = GetFileName(constructionInfo.Label);
                // GetFileName returns string.Empty when the dialog is not confirmed, which ends
                // the export before any model exists.
                if (filePath == string.Empty) return; // For cancel button.
            } else
            {
                // Characters not allowed in file names or paths are stripped from the label; for
                // example a label "Door/Type:2" becomes "DoorType2.ifc" in the export folder.
                string invalid = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
                // Regex.Escape is applied so special characters in the invalid-character set are
                // taken literally inside the character class.
                Regex r = new Regex(string.Format("[{0}]", Regex.Escape(invalid)));
                filePath = Path.Combine(exportFolder, r.Replace(constructionInfo.Label, "") + ".ifc");
            }

            try
            {
                // The order matters: the project must exist before the building is added to it,
                // and the building before the element is added to the building. The project name
                // passed here is the full file path.
                GenerateModel(filePath, userInfo, appInfo);
                GenerateBuilding();
                GenerateBuildingElement(constructionInfo, wireframeModel);

                Save(filePath);
            } catch (Exception) {
                string error = "An error occurred, the model can't be generated.\n";
                error += "Failed to save " + Path.GetFileName(filePath);
                System.Windows.Forms.MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            } finally
            {
                // The temporary model is closed on success, on failure and after the error
                // message.
                Model.Close();
            }

        }

        /// <summary>
        /// Starts a new edge assembly by giving subElementParts a new empty list; the parts added
        /// afterwards belong to the next CloseEdge.
        /// </summary>
        public void CreateEdge()
        {
            subElementParts = new List<IfcProduct>();
        }

        /// <summary>
        /// Wraps the collected parts in an IfcElementAssembly named id and validates it. Only on
        /// success is the assembly appended to ElementParts and the part list emptied; on failure
        /// an exception carrying the validation report is thrown.
        /// </summary>
        public void CloseEdge(string id, string Desc)
        {
            using (Transaction = Model.BeginTransaction("Generate Edge"))
            {
                var edge = Model.Instances.New<IfcElementAssembly>();
                edge.Name = id;
                edge.Description = Desc;

                foreach(var s in subElementParts)
                {
                    // Each part becomes a decomposing object of the assembly through its first
                    // aggregation relationship.
                    edge.AddDecomposingObjectToFirstAggregation(Model, s);
                }

                // Commit
                var error = ValidateAndCommitTransaction();
                if (error != null)
                {
                    throw new Exception("Failed to create Edge:" + Environment.NewLine + error);
                }
                if (error == null)
                {
                    ElementParts.Add(edge);
                    subElementParts.Clear();
                }
            }
            
        }

        /// <summary>
        /// Creates one IfcMember with a "Misc" property set holding ArticleType, gives it a
        /// surface-model body built from the shape definitions, validates, and only then appends it
        /// to the current part list.
        /// </summary>
        public void AddEdgePartRepresentation(string id, string Desc, string ArticleType, List<Tuple<VisualMaterial, List<SG_Polygone>>> shapesDefinition)
        {
            using (Transaction = Model.BeginTransaction("Generate EdgePart"))
            {
                var member = Model.Instances.New<IfcMember>();
                member.Name = id;
                member.Description = Desc;

                var propertySet = Model.Instances.New<IfcPropertySet>();
                propertySet.Name = "Misc";

                var empty = Model.Instances.New<IfcPropertySingleValue>();

                empty.Name = "ArticleType";
                empty.NominalValue = new IfcLabel(ArticleType);
                propertySet.HasProperties.Add(empty);
                member.AddPropertySet(propertySet);

                // The boolean result is ignored, so a member whose shapes produce no faces still
                // gets added, just without a representation.
                AddRespresentation(member, id, shapesDefinition);

                // Commit
                var error = ValidateAndCommitTransaction();
                if (error != null)
                {
                    throw new Exception("Failed to create EdgePart:" + Environment.NewLine + error);
                }

                subElementParts.Add(member);
            }
        }

        /// <summary>
        /// Like AddEdgePartRepresentation, but when the extrusion data has boundary profiles it
        /// builds one extruded-solid member per profile instead of a surface model.
        /// </summary>
        public void AddEdgePartSolidRepresentation(string id, string Desc, string ArticleType, List<Tuple<VisualMaterial, List<SG_Polygone>>> shapesDefinition, SG_ExtrusionData exData)
        {
            using (Transaction = Model.BeginTransaction("Generate EdgePart Solid"))
            {
                // With no extrusion profiles, this falls back to the same surface representation
                // used by AddEdgePartRepresentation.
                if (exData.exBoundaries.Count == 0)
                {
                    var member = Model.Instances.New<IfcMember>();
                    member.Name = id;
                    member.Description = Desc;

                    var propertySet = Model.Instances.New<IfcPropertySet>();
                    propertySet.Name = "Misc";

                    var empty = Model.Instances.New<IfcPropertySingleValue>();

                    empty.Name = "ArticleType";
                    empty.NominalValue = new IfcLabel(ArticleType);
                    propertySet.HasProperties.Add(empty);
                    member.AddPropertySet(propertySet);

                    bool isValid = AddRespresentation(member, id, shapesDefinition);

                    // Commit
                    var error = ValidateAndCommitTransaction();
                    if (error != null)
                    {
                        throw new Exception("Failed to create EdgePart:" + Environment.NewLine + error);
                    }

                    subElementParts.Add(member);
                } else
                {
                    // i is the profile index; AddSolidRespresentation uses it to pick
                    // exData.materials[i], so the materials list is expected to have one entry per
                    // profile.
                    int i = 0;
                    foreach( Tuple<List<Tuple<double, double>>, List<List<Tuple<double, double>>>> profile in exData.exBoundaries)
                    {
                        // Each profile gets its own member and its own property set, all sharing
                        // the same id, description and ArticleType.
                        var propertySet = Model.Instances.New<IfcPropertySet>();
                        var member = Model.Instances.New<IfcMember>();
                        member.Name = id;
                        member.Description = Desc;
                        propertySet.Name = "Misc";
                        var empty = Model.Instances.New<IfcPropertySingleValue>();

                        empty.Name = "ArticleType";
                        empty.NominalValue = new IfcLabel(ArticleType);
                        propertySet.HasProperties.Add(empty);
                        member.AddPropertySet(propertySet);

                        bool isValid = AddSolidRespresentation(member, id, shapesDefinition,exData, profile, i);
                        // Members are added to the part list as they are built, before the single
                        // validation that covers the whole loop.
                        subElementParts.Add(member);
                        i++;
                        
                    }
                    // Commit
                    var error = ValidateAndCommitTransaction();
                    if (error != null)
                    {
                        throw new Exception("Failed to create EdgePart:" + Environment.NewLine + error);
                    }
                }
                
            }
        }

        /// <summary>
        /// Starts a new fixed-glazing assembly in the same way CreateEdge starts an edge, by
        /// replacing the part list.
        /// </summary>
        public void CreateFixedGlazing()
        {
            subElementParts = new List<IfcProduct>();
        }

        /// <summary>
        /// Wraps the collected panes and spacers in an assembly described as "Glass", whose "Misc"
        /// property set stores composition and thickness as text labels, then validates and moves
        /// it to ElementParts.
        /// </summary>
        public void CloseFixedGlazing(string id, string composition, string thickness)
        {
            using (Transaction = Model.BeginTransaction("Generate Fixed Glazing"))
            {

                var component = Model.Instances.New<IfcElementAssembly>();
                component.Name = id;
                component.Description = "Glass";

                var propertySet = Model.Instances.New<IfcPropertySet>();
                propertySet.Name = "Misc";

                var empty = Model.Instances.New<IfcPropertySingleValue>();

                empty.Name = "Composition";
                empty.NominalValue = new IfcLabel(composition);
                propertySet.HasProperties.Add(empty);

                // A new property instance is created for Thickness; reusing the previous one would
                // overwrite the Composition entry.
                empty = Model.Instances.New<IfcPropertySingleValue>();

                empty.Name = "Thickness";
                empty.NominalValue = new IfcLabel(thickness);
                propertySet.HasProperties.Add(empty);

                component.AddPropertySet(propertySet);

                foreach (var s in subElementParts)
                {
                    component.AddDecomposingObjectToFirstAggregation(Model, s);
                }

                // Commit
                var error = ValidateAndCommitTransaction();
                if (error != null)
                {
                    throw new Exception("Failed to create Fixed Glazing:" + Environment.NewLine + error);
                }

                if (error == null)
                {
                    ElementParts.Add(component);
                    subElementParts.Clear();
                }

            }
        }

        /// <summary>
        /// Adds one glass component as an IfcPlate: ComponentType 0 gives description "Pane", and
        /// any other value, for example 1 or 2, gives "Spacer". The plate has no Name, only a
        /// Thickness property.
        /// </summary>
        public void AddFixedGlassRepresentation(int ComponentType, string Thickness, List<Tuple<VisualMaterial, List<SG_Polygone>>> shapesDefinition)
        {
            using (Transaction = Model.BeginTransaction("Generate FixedGlass"))
            {
                string desc;
                if (ComponentType == 0)
                {
                    desc = "Pane";
                } else
                {
                    desc = "Spacer";
                }

                var plate = Model.Instances.New<IfcPlate>();
                plate.Description = desc;

                var propertySet = Model.Instances.New<IfcPropertySet>();
                propertySet.Name = "Misc";

                var empty = Model.Instances.New<IfcPropertySingleValue>();

                empty.Name = "Thickness";
                empty.NominalValue = new IfcLabel(Thickness);
                propertySet.HasProperties.Add(empty);

                plate.AddPropertySet(propertySet);


                // The name argument is not read by AddRespresentation, so this placeholder text
                // does not appear in the file.
                AddRespresentation(plate, "to be defined", shapesDefinition);

                // Commit
                var error = ValidateAndCommitTransaction();
                if (error != null)
                {
                    throw new Exception("Failed to create FixedGlass:" + Environment.NewLine + error);
                }

                subElementParts.Add(plate);
            }
        }


        /// <summary>
        /// Builds the exported element: the scene graph is walked first, so all assemblies are
        /// ready before the element transaction opens, and then they are aggregated under an
        /// element whose IFC type follows the construction type.
        /// </summary>
        private void GenerateBuildingElement(ConstructionInfo constructionInfo, HydroWireframeModel wireframeModel)
        {
            // ElementParts must exist before the walk, so that CloseEdge or CloseFixedGlazing
            // calls made during the walk have a list to append to.
            ElementParts = new List<IfcProduct>();
            var exporVisitor = new ExporterSGVisitor(this);

            // The walk runs outside any transaction here; each builder method opens and commits
            // its own transaction.
            wireframeModel.SceneGraphRoot.accept(exporVisitor);

            using (Transaction = Model.BeginTransaction("Generate shape"))
            {
                switch (constructionInfo.Type)
                {
                    case TempBuildingTypeEnum.CurtainWall:
                        ExportingElem = Model.Instances.New<IfcCurtainWall>();
                        break;
                    case TempBuildingTypeEnum.Door:
                        ExportingElem = Model.Instances.New<IfcDoor>();
                        break;
                    case TempBuildingTypeEnum.Window:
                        ExportingElem = Model.Instances.New<IfcWindow>();
                        break;
                    // Any construction type not listed is exported as a window.
                    default:
                        ExportingElem = Model.Instances.New<IfcWindow>();
                        break;
                }

                foreach(var elem in ElementParts)
                {
                    ExportingElem.AddDecomposingObjectToFirstAggregation(Model, elem);
                }

                // Manufacturer data is always attached; metadata sets are optional and produce one
                // property set per dictionary key.
                ExportingElem.AddPropertySet(GenerateManufacturerData(constructionInfo));
                if (constructionInfo.MetaData != null)
                {
                    foreach (var data in constructionInfo.MetaData)
                    {
                        ExportingElem.AddPropertySet(GenerateMetaData(data.Key, data.Value));
                    }
                }

                Building.AddElement(ExportingElem);

                // Commit
                var error = ValidateAndCommitTransaction();
                if (error != null)
                {
                    throw new Exception("Failed to create Shape:" + Environment.NewLine + error);
                }

            }
        }

        /// <summary>
        /// Turns one metadata group into a property set named after the group; because the
        /// dictionary is sorted, properties appear in key order, and every value is stored as a
        /// text label.
        /// </summary>
        private IfcPropertySet GenerateMetaData(string name, SortedDictionary<string, string> dictionnary)
        {
            var propertySet = Model.Instances.New<IfcPropertySet>();
            propertySet.Name = name;

            foreach (var pair in dictionnary)
            {
                var empty = Model.Instances.New<IfcPropertySingleValue>();

                empty.Name = pair.Key;
                empty.NominalValue = new IfcLabel(pair.Value);
                propertySet.HasProperties.Add(empty);
            }

            return propertySet;
        }

        /// <summary>
        /// Builds the standard manufacturer property set, storing the brand as Manufacturer and the
        /// construction label as ModelLabel.
        /// </summary>
        private IfcPropertySet GenerateManufacturerData(ConstructionInfo constructionInfo)
        {
            var propertySet = Model.Instances.New<IfcPropertySet>();
            propertySet.Name = "Pset_ManufacturerTypeInformation";

            var empty = Model.Instances.New<IfcPropertySingleValue>();

            empty.Name = "Manufacturer";
            empty.NominalValue = new IfcLabel(constructionInfo.Brand);
            propertySet.HasProperties.Add(empty);

            empty = Model.Instances.New<IfcPropertySingleValue>();

            empty.Name = "ModelLabel";
            empty.NominalValue = new IfcLabel(constructionInfo.Label);
            propertySet.HasProperties.Add(empty);

            return propertySet;
        }

        /// <summary>
        /// Shows a save dialog offering .ifc and .ifczip, preset to the desktop with spaces removed
        /// from the label; for example "Main Door" suggests Desktop\MainDoor.ifc. Returns
        /// string.Empty when the dialog is closed without OK.
        /// </summary>
        private String GetFileName(string label)
        {

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Industry Foundation Classes (*.ifc)|*.ifc|Industry Foundation Classes ZIP(*.ifczip)|*.ifczip";
            saveFileDialog.InitialDirectory = ".";
            saveFileDialog.FileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop), label.Replace(" ", string.Empty) + ".ifc");

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                return saveFileDialog.FileName;
            else
                return string.Empty;
        }

        /// <summary>
        /// Creates a single building at the origin with elevation 0 and ELEMENT composition, then
        /// attaches it to the project that GenerateModel created.
        /// </summary>
        private void GenerateBuilding()
        {
            using (Transaction = Model.BeginTransaction("Generate building"))
            {
                Building = Model.Instances.New<IfcBuilding>();
                Building.Name = "Default Building";
                Building.ElevationOfRefHeight = 0;
                Building.CompositionType = IfcElementCompositionEnum.ELEMENT;
                Building.ObjectPlacement = Model.Instances.New<IfcLocalPlacement>();
                var lp = Building.ObjectPlacement as IfcLocalPlacement;
                // A placement at the origin is assigned only when the new local placement has no
                // relative placement yet.
                if (lp != null && lp.RelativePlacement == null)
                {
                    lp.RelativePlacement = Model.Instances.New<IfcAxis2Placement3D>();
                    var ap = lp.RelativePlacement as IfcAxis2Placement3D;
                    ap.SetNewLocation(0, 0, 0);
                }

                Model.IfcProject.AddBuilding(Building);

                // Commit
                var error = ValidateAndCommitTransaction();
                if (error != null)
                {
                    throw new Exception("Failed to create IFC building:" + Environment.NewLine + error);
                }
            }
        }

        /// <summary>
        /// Creates a temporary Xbim model, fills the owner-history user, organisation and
        /// application from the given info, and creates the project with SI units. It must run
        /// before any other method touches Model.
        /// </summary>
        private void GenerateModel(string projectName, UserAndOrganizationInfo userInfo, ApplicationInfo appInfo)
        {
            Model = XbimModel.CreateTemporaryModel();
            using (Transaction = Model.BeginTransaction("Generate Model"))
            {
                Model.DefaultOwningUser.ThePerson.FamilyName = userInfo.UserName;
                Model.DefaultOwningUser.TheOrganization.Name = userInfo.OrganizationName;
                Model.DefaultOwningApplication.ApplicationIdentifier = appInfo.ApplicationName;
                Model.DefaultOwningApplication.ApplicationDeveloper.Name = appInfo.ApplicationOrganization;
                Model.DefaultOwningApplication.ApplicationFullName = appInfo.ApplicationName;
                Model.DefaultOwningApplication.Version = appInfo.ApplicationVersion;

                //Create an Ifc Project, initialise it with default units
                var project = Model.Instances.New<IfcProject>();
                // Initialize sets up the default units and contexts; the representation code later
                // reads the model context from this project.
                project.Initialize(ProjectUnits.SIUnitsUK);
                project.Name = projectName;
                project.OwnerHistory.OwningUser = Model.DefaultOwningUser;
                project.OwnerHistory.OwningApplication = Model.DefaultOwningApplication;

                // Commit
                var error = ValidateAndCommitTransaction();
                if (error != null)
                {
                    throw new Exception("Failed to create IFC model:" + Environment.NewLine + error);
                }

            }
        }

        /// <summary>
        /// Storage type is chosen by searching the extension: ".ifczip" contains "zip" and is
        /// zipped, an extension containing "xml" gives IFC-XML, and anything else, such as ".ifc",
        /// gives plain STEP IFC.
        /// </summary>
        private void Save(string filename)
        {
            var extension = Path.GetExtension(filename);
            if (extension.Contains("zip"))
                Model.SaveAs(filename, XbimStorageType.IFCZIP);
            else if (extension.Contains("xml"))
                Model.SaveAs(filename, XbimStorageType.IFCXML);
            else
                Model.SaveAs(filename, XbimStorageType.IFC);
        }

        /// <summary>
        /// This commits an Xbim transaction with validations
        /// </summary>
        /// <param name="validate"></param>
        /// <returns>null on success, otherwise returns the report of the validation. </returns>
        private string ValidateAndCommitTransaction(bool validate = true)
        {
            // Only the entities changed in the current transaction are validated, checking inverse
            // relationships.
            using (var v = new StringWriter())
            {
                var result = Model.Validate(Transaction.Modified(), v, ValidationFlags.Inverses);
                // On a non-zero result the transaction is not committed and, with validate true,
                // the report text is returned so callers can throw with it.
                if (result == 0)
                    Transaction.Commit();
                else if (validate) return v.ToString();
            }
            // Reached after a successful commit, and also when validation fails with validate
            // false, in which case nothing is committed.
            return null;
        }

        /// <summary>
        /// Gives the product a "SurfaceModel"/"Body" representation with one face-based surface
        /// model per (material, polygons) pair, placed with an identity transform. Returns false
        /// and leaves the product without a representation when the list is empty.
        /// </summary>
        private bool AddRespresentation(IfcProduct product, string name, List<Tuple<VisualMaterial, List<SG_Polygone>>> shapesDefinition)
        {
            List<IfcRepresentationItem> breps = new List<IfcRepresentationItem>();
            foreach (Tuple<VisualMaterial, List<SG_Polygone>> shapeDef in shapesDefinition)
            {
                IfcFaceBasedSurfaceModel brep = CreateFaceBasedSurfaceModel(shapeDef.Item1, shapeDef.Item2);
                if (brep != null)
                    breps.Add(brep); // otherwise just ignore.
            }
            if (breps.Count == 0)
                return false;

            product.Representation = CreateProductDefinitionShape("SurfaceModel", "Body", breps);
            var lp = Model.Instances.New<IfcLocalPlacement>();
            
            // An identity transform gives a placement at the origin, with Z as axis and X as
            // reference direction, so the polygon coordinates are used as they are.
            lp.RelativePlacement = CreateAxis2Placement(new IdentityTransform3D().ToCompositeTransform());
            product.ObjectPlacement = lp;

            return true;
        }

        /// <summary>
        /// Converts a cutting plane into an IfcPlane placed at its reference point. normalInverse
        /// flips the normal that is used for both axis and reference direction, while
        /// cutPlaneAxisInverse flips only the axis.
        /// </summary>
        private IfcPlane getCutPlan(HN_IFCCuttingPlanPtr planPtr, Boolean normalInverse = false, Boolean cutPlaneAxisInverse = false)
        {
            Vect3 planPos = planPtr.getRefPoint();
            Vect3 normal = normalInverse ? -planPtr.getNormal() : planPtr.getNormal();

            IfcPlane cutPlane = Model.Instances.New<IfcPlane>();

            IfcCartesianPoint axis2Placement3DRefPoint = Model.Instances.New<IfcCartesianPoint>();
            IfcDirection cutPlaneAxis = Model.Instances.New<IfcDirection>();
            IfcDirection cutPlaneRefDirection = Model.Instances.New<IfcDirection>();

            axis2Placement3DRefPoint.SetXYZ(planPos.x, planPos.y, planPos.z);
            cutPlaneAxis.SetXYZ(cutPlaneAxisInverse ? -normal.x : normal.x, cutPlaneAxisInverse ? -normal.y : normal.y, cutPlaneAxisInverse ? -normal.z : normal.z);

            // The reference direction is built from the first normal component whose size exceeds
            // 1e-07. For example, normal (1,0,0) gives (0,-1,0), and normal (0,0,1) falls to the
            // last branch and gives (-1,0,0).
            if (Math.Abs(normal.x) > 1e-07)
            {
                cutPlaneRefDirection.SetXYZ(normal.y, -normal.x, -normal.z);
            }
            else if (Math.Abs(normal.y) > 1e-07)
            {
                cutPlaneRefDirection.SetXYZ(-normal.y, normal.x, -normal.z);
            }
            else
            {
                cutPlaneRefDirection.SetXYZ(-normal.z, -normal.y, normal.x);
            }

            cutPlane.Position = Model.Instances.New<IfcAxis2Placement3D>();
            cutPlane.Position.Location = axis2Placement3DRefPoint;

            cutPlane.Position.Axis = cutPlaneAxis;
            cutPlane.Position.RefDirection = cutPlaneRefDirection;

            return cutPlane;
        }

        /// <summary>
        /// Double clipping: subtracts the half-space of cutPlane, then the half-space of cutPlaneV,
        /// from the running solid. For the first cut (i 0) that is the extrusion body; otherwise it
        /// is the previous entry in cutClippingTempList.
        /// </summary>
        private IfcBooleanResult getCutClipping(IfcPlane cutPlane, IfcPlane cutPlaneV, List<IfcBooleanResult> cutClippingTempList, IfcExtrudedAreaSolid body, int i)
        {
            // double clipping
            IfcHalfSpaceSolid halfSpace = Model.Instances.New<IfcHalfSpaceSolid>();
            halfSpace.BaseSurface = cutPlane;
            IfcBooleanResult cutClipping = Model.Instances.New<IfcBooleanResult>();
            cutClipping.Operator = IfcBooleanOperator.DIFFERENCE;
            if (i == 0)
            {
                cutClipping.FirstOperand = body;
            }
            else
            {
                cutClipping.FirstOperand = cutClippingTempList[i - 1];
            }
            cutClipping.SecondOperand = halfSpace;

            IfcHalfSpaceSolid halfSpaceV = Model.Instances.New<IfcHalfSpaceSolid>();
            halfSpaceV.BaseSurface = cutPlaneV;
            IfcBooleanResult cutClippingV = Model.Instances.New<IfcBooleanResult>();
            cutClippingV.Operator = IfcBooleanOperator.DIFFERENCE;
            cutClippingV.FirstOperand = cutClipping;
            cutClippingV.SecondOperand = halfSpaceV;

            return cutClippingV;
        }

        /// <summary>
        /// Triple clipping: from the running solid it subtracts the V2 half-space, then the H
        /// half-space, and then the V1 half-space only when cutPlane1V is given; otherwise it stops
        /// after two differences.
        /// </summary>
        private IfcBooleanResult getCutClipping(IfcPlane cutPlaneH, IfcPlane cutPlane1V, IfcPlane cutPlane2V, List<IfcBooleanResult> cutClippingTempList, IfcExtrudedAreaSolid body, int i)
        {
            // Triple clipping
            IfcHalfSpaceSolid halfSpaceH = Model.Instances.New<IfcHalfSpaceSolid>();
            halfSpaceH.BaseSurface = cutPlaneH;

            IfcHalfSpaceSolid halfSpaceV2 = Model.Instances.New<IfcHalfSpaceSolid>();
            halfSpaceV2.BaseSurface = cutPlane2V;

            IfcBooleanResult cutClippingV1 = Model.Instances.New<IfcBooleanResult>();
            cutClippingV1.Operator = IfcBooleanOperator.DIFFERENCE;
            if (i == 0)
            {
                cutClippingV1.FirstOperand = body;
            }
            else
            {
                cutClippingV1.FirstOperand = cutClippingTempList[i - 1];
            }
            cutClippingV1.SecondOperand = halfSpaceV2;

            IfcBooleanResult cutClippingH = Model.Instances.New<IfcBooleanResult>();
            cutClippingH.Operator = IfcBooleanOperator.DIFFERENCE;
            cutClippingH.FirstOperand = cutClippingV1;
            cutClippingH.SecondOperand = halfSpaceH;


            if (cutPlane1V != null)
            {
                IfcHalfSpaceSolid halfSpaceV1 = Model.Instances.New<IfcHalfSpaceSolid>();
                halfSpaceV1.BaseSurface = cutPlane1V;
                IfcBooleanResult cutClippingH2 = Model.Instances.New<IfcBooleanResult>();
                cutClippingH2.Operator = IfcBooleanOperator.DIFFERENCE;
                cutClippingH2.FirstOperand = cutClippingH;
                cutClippingH2.SecondOperand = halfSpaceV1;

                return cutClippingH2;
            }

            return cutClippingH;
        }

        /// <summary>
        /// Turns a multiple cutting into a chain of boolean differences and returns its last link,
        /// or null when the cutting is null or none of its entries is a double or triple plane cut.
        /// </summary>
        private IfcBooleanResult getCutClipping(HN_IFCMultipleCuttingPtr multipleCutting, List<IfcBooleanResult> cutClippingTempList, IfcExtrudedAreaSolid body, int i)
        {
            List<IfcBooleanResult> cutClippingGlobal = new List<IfcBooleanResult>();
            IfcBooleanResult cutClipping;
            IfcBooleanResult result = null;

            if (multipleCutting != null)
            {
                for (int j = 0; j < multipleCutting.Count; j++)
                {
                    // Double-plane entries reuse the triple-clipping overload, using plane 1 as
                    // the horizontal plane and plane 2 as V2.
                    HN_IFCCuttingDoublePlanPtr cuttingDoubles = multipleCutting.getIfcCutting(j) as HN_IFCCuttingDoublePlanPtr;
                    if (cuttingDoubles != null)
                    {
                        IfcPlane cutPlane = getCutPlan(cuttingDoubles.getPlan1(), false);

                        // Only the last entry flips plane 2's normal; for example, with three
                        // entries only j 2 is flipped.
                        IfcPlane cutPlaneV = getCutPlan(cuttingDoubles.getPlan2(), j == (multipleCutting.Count - 1));
                        // Entries strictly between the first and last also cut with the previous
                        // entry's plane 2, flipped, as the V1 plane; with three entries only j 1
                        // does this.
                        if (j > 0 && j < (multipleCutting.Count - 1))
                        {
                            HN_IFCCuttingDoublePlanPtr cuttingDoublesf = multipleCutting.getIfcCutting(j - 1) as HN_IFCCuttingDoublePlanPtr;
                            IfcPlane cutPlaneVf = getCutPlan(cuttingDoublesf.getPlan2(), true);

                            cutClipping = getCutClipping(cutPlane, cutPlaneVf, cutPlaneV, cutClippingTempList, body, i);
                        }
                        else
                        {
                            cutClipping = getCutClipping(cutPlane, null, cutPlaneV, cutClippingTempList, body, i);
                        }

                        // Each entry's clipping is subtracted from the accumulated result: the
                        // running solid for j 0, or the previous entry's global result after that.
                        IfcBooleanResult cutClippingG = Model.Instances.New<IfcBooleanResult>();

                        cutClippingG.Operator = IfcBooleanOperator.DIFFERENCE;
                        if (j == 0)
                        {

                            if (i == 0)
                            {
                                cutClippingG.FirstOperand = body;
                            }
                            else
                            {
                                cutClippingG.FirstOperand = cutClippingTempList[i - 1];
                            }
                            cutClippingG.SecondOperand = cutClipping;
                        }
                        else
                        {
                            cutClippingG.FirstOperand = cutClippingGlobal[j - 1];
                            cutClippingG.SecondOperand = cutClipping;
                        }

                        cutClippingGlobal.Add(cutClippingG);
                    }

                    // An entry is also tested as a triple-plane cut, using its H, V1 and V2 planes
                    // unflipped and always passing V1.
                    HN_IFCCuttingTriplePlanPtr cuttingTriples = multipleCutting.getIfcCutting(j) as HN_IFCCuttingTriplePlanPtr;
                    if (cuttingTriples != null)
                    {
                        IfcPlane cutPlaneH = getCutPlan(cuttingTriples.getPlanH());
                        IfcPlane cutPlane1V = getCutPlan(cuttingTriples.getPlanV1());
                        IfcPlane cutPlane2V = getCutPlan(cuttingTriples.getPlanV2());

                        cutClipping = getCutClipping(cutPlaneH, cutPlane1V, cutPlane2V, cutClippingTempList, body, i);
                        IfcBooleanResult cutClippingG = Model.Instances.New<IfcBooleanResult>();

                        cutClippingG.Operator = IfcBooleanOperator.DIFFERENCE;
                        if (j == 0)
                        {
                            if (i == 0)
                            {
                                cutClippingG.FirstOperand = body;
                            }
                            else
                            {
                                cutClippingG.FirstOperand = cutClippingTempList[i - 1];
                            }
                            cutClippingG.SecondOperand = cutClipping;
                        }
                        else
                        {
                            cutClippingG.FirstOperand = cutClippingGlobal[j - 1];
                            cutClippingG.SecondOperand = cutClipping;
                        }

                        cutClippingGlobal.Add(cutClippingG);
                    }
                }
                if (cutClippingGlobal.Count > 0)
                    result = cutClippingGlobal[cutClippingGlobal.Count - 1];
            }
            return result;
        }

        /// <summary>
        /// Builds an extruded solid from one profile, with the outer loop from Item1 and voids from
        /// each list in Item2. The solid has depth exLength along local Z and is placed at exCoord
        /// with axis exAxis and reference direction exRefDir. When planes are listed, cuts are
        /// chained on it as CSG; the product's placement is the identity.
        /// </summary>
        private bool AddSolidRespresentation(IfcProduct product, string name, List<Tuple<VisualMaterial, List<SG_Polygone>>> shapesDefinition, SG_ExtrusionData exData, Tuple<List<Tuple<double, double>>, List<List<Tuple<double, double>>>> profile, int materialId)
        {
            IfcProductDefinitionShape productDef = Model.Instances.New<IfcProductDefinitionShape>();

            var profileDef = Model.Instances.New<IfcArbitraryProfileDefWithVoids>();
            // AREA profiles are closed regions; each 2D point list becomes a polyline, and the
            // points are added in the order given.
            profileDef.ProfileType = IfcProfileTypeEnum.AREA;

            var polyline = Model.Instances.New<IfcPolyline>();

            foreach (Tuple<double, double> point in profile.Item1)
            {
                var ifcPoint = Model.Instances.New<IfcCartesianPoint>();
                ifcPoint.X = point.Item1;
                ifcPoint.Y = point.Item2;
                polyline.Points.Add(ifcPoint);
            }

            profileDef.OuterCurve = polyline;

            foreach (List<Tuple<double, double>> innerpoints in profile.Item2)
            {
                var polylineInner = Model.Instances.New<IfcPolyline>();
                foreach (Tuple<double, double> point in innerpoints)
                {
                    var ifcPoint = Model.Instances.New<IfcCartesianPoint>();
                    ifcPoint.X = point.Item1;
                    ifcPoint.Y = point.Item2;
                    polylineInner.Points.Add(ifcPoint);
                }
                profileDef.InnerCurves.Add(polylineInner);
            }

            var body = Model.Instances.New<IfcExtrudedAreaSolid>();
            body.Depth = exData.exLength;
            body.SweptArea = profileDef;

            body.ExtrudedDirection = Model.Instances.New<IfcDirection>();
            body.ExtrudedDirection.SetXYZ(0, 0, 1);

            var center = Model.Instances.New<IfcCartesianPoint>();
            center.SetXYZ(exData.exCoord.x, exData.exCoord.y, exData.exCoord.z);

            body.Position = Model.Instances.New<IfcAxis2Placement3D>();
            body.Position.Location = center;

            var axis = Model.Instances.New<IfcDirection>();
            axis.SetXYZ(exData.exAxis.x, exData.exAxis.y, exData.exAxis.z);
            body.Position.Axis = axis;

            var dir = Model.Instances.New<IfcDirection>();
            dir.SetXYZ(exData.exRefDir.x, exData.exRefDir.y, exData.exRefDir.z);
            body.Position.RefDirection = dir;

            var IfcRepresentation = Model.Instances.New<IfcShapeRepresentation>();


            var modelContext = Model.IfcProject.ModelContext();

            List<IfcBooleanResult> cutClippingTempList = new List<IfcBooleanResult>();
            // With cuts, each step's first operand is the previous step's result, so the last
            // entry of cutClippingTempList holds every cut applied in sequence.
            if (exData.planCutList.Count > 0)
            {
                for (int i = 0; i < exData.planCutList.Count; i++)
                {
                    HN_IFCCuttingPlanPtr cutPlanList = exData.planCutList[i] as HN_IFCCuttingPlanPtr;
                    if (cutPlanList != null)
                    {
                        // Single plane cuts keep the normal but reverse the plane axis before the
                        // half-space is subtracted.
                        IfcPlane cutPlane = getCutPlan(cutPlanList, false, true);
                        IfcHalfSpaceSolid halfSpace = Model.Instances.New<IfcHalfSpaceSolid>();
                        halfSpace.BaseSurface = cutPlane;
                        IfcBooleanResult cutClipping = Model.Instances.New<IfcBooleanResult>();
                        cutClipping.Operator = IfcBooleanOperator.DIFFERENCE;
                        if (i == 0)
                        {
                            cutClipping.FirstOperand = body;
                        }
                        else
                        {
                            cutClipping.FirstOperand = cutClippingTempList[i - 1];
                        }
                        cutClipping.SecondOperand = halfSpace;
                        cutClippingTempList.Add(cutClipping);
                    } else
                    {
                        HN_IFCMultipleCuttingPtr multipleCutting = exData.planCutList[i] as HN_IFCMultipleCuttingPtr;
                        if (multipleCutting != null)
                        {
                            IfcBooleanResult cutClippingR = getCutClipping(multipleCutting, cutClippingTempList, body, i);
                            if (cutClippingR != null)
                                cutClippingTempList.Add(cutClippingR);
                        }
                    }
                }

                // Only the final boolean result is styled and used as the body item; the
                // intermediate results are reachable only through its operands.
                ApplyMaterial(cutClippingTempList[cutClippingTempList.Count - 1], exData.materials[materialId]);
                IfcRepresentation.ContextOfItems = modelContext;
                IfcRepresentation.RepresentationType = "CSG";
                IfcRepresentation.RepresentationIdentifier = "Body";
                
                IfcRepresentation.Items.Add(cutClippingTempList[cutClippingTempList.Count - 1]);
            } else
            {
                // Without cuts, the plain extrusion is styled and exported as a "SweptSolid" body.
                ApplyMaterial(body, exData.materials[materialId]);
                IfcRepresentation.ContextOfItems = modelContext;
                IfcRepresentation.RepresentationType = "SweptSolid";
                IfcRepresentation.RepresentationIdentifier = "Body";
                IfcRepresentation.Items.Add(body);
            }

            productDef.Representations.Add(IfcRepresentation);

            product.Representation = productDef;

            var lp = Model.Instances.New<IfcLocalPlacement>();

            lp.RelativePlacement = CreateAxis2Placement(new IdentityTransform3D().ToCompositeTransform());
            product.ObjectPlacement = lp;

            return true;
        }

        /// <summary>
        /// Creates a shape representation in the project's model context holding all the given
        /// items, with the given type and identifier.
        /// </summary>
        private IfcShapeRepresentation CreateShapeRepresentation(string repType, string repID, IEnumerable<IfcRepresentationItem> breps)
        {
            var repr = Model.Instances.New<IfcShapeRepresentation>();

            repr.ContextOfItems = Model.IfcProject.ModelContext();
            repr.RepresentationType = repType;
            repr.RepresentationIdentifier = repID;
            foreach (var r in breps)
            {
                repr.Items.Add(r);
            }

            return repr;
        }

        /// <summary>
        /// Wraps a single shape representation in a product definition shape, ready to assign to
        /// IfcProduct.Representation.
        /// </summary>
        private IfcProductDefinitionShape CreateProductDefinitionShape(string repType, string repID, IEnumerable<IfcRepresentationItem> breps)
        {
            var prodRep = Model.Instances.New<IfcProductDefinitionShape>();
            var representation = CreateShapeRepresentation(repType, repID, breps);
            prodRep.Representations.Add(representation);

            return prodRep;
        }

        /// <summary>
        /// Builds one connected face set from the polygons, one face per polygon with a single
        /// outer polyloop in point order, and styles it with the material. Polygons with fewer than
        /// three points are skipped, so an empty input still yields a model with an empty face set.
        /// </summary>
        private IfcFaceBasedSurfaceModel CreateFaceBasedSurfaceModel(VisualMaterial material, IEnumerable<SG_Polygone> polygones)
        {
            var model = Model.Instances.New<IfcFaceBasedSurfaceModel>();
            var facesSet = Model.Instances.New<IfcConnectedFaceSet>();
            foreach (SG_Polygone polygone in polygones)
            {
                if (polygone.SGPoints.Count >= 3)
                {
                    var face = Model.Instances.New<IfcFace>();
                    var faceOuterBound = Model.Instances.New<IfcFaceOuterBound>();
                    var polyLoop = Model.Instances.New<IfcPolyLoop>();

                    foreach (var point in polygone.SGPoints)
                    {
                        var ifcPoint = Model.Instances.New<IfcCartesianPoint>();
                        ifcPoint.SetXYZ(point.point.x, point.point.y, point.point.z);
                        polyLoop.Polygon.Add(ifcPoint);
                    }
                    faceOuterBound.Bound = polyLoop;
                    face.Bounds.Add(faceOuterBound);
                    facesSet.CfsFaces.Add(face);
                }
            }
            model.FbsmFaces.Add(facesSet);
            ApplyMaterial(model, material);
            return model;
        }

        /// <summary>
        /// Converts a composite transform into an IfcAxis2Placement3D by rotating unit X (reference
        /// direction) and unit Z (axis) and using the translation as location. With no rotation and
        /// zero translation, this gives axis (0,0,1) and reference direction (1,0,0) at the origin.
        /// </summary>
        private IfcAxis2Placement3D CreateAxis2Placement(CompositeTransform3D transform)
        {
            var ifcLocation = Model.Instances.New<IfcAxis2Placement3D>();
            Matrix4x4 mat;
            Matrix4x4.CreateRotation(transform.RotationAxis, transform.RotationAngle, out mat);
            Vect4 ref1 = Vect4.UnitX;
            ref1 = Matrix4x4.Transform(ref ref1, ref mat).Normalized;
            Vect4 ref2 = Vect4.UnitZ;
            ref2 = Matrix4x4.Transform(ref ref2, ref mat).Normalized;

            var dir1 = Model.Instances.New<IfcDirection>();
            var dir2 = Model.Instances.New<IfcDirection>();
            var ifcPoint = Model.Instances.New<IfcCartesianPoint>();
            dir1.SetXYZ(ref1.x, ref1.y, ref1.z);
            dir2.SetXYZ(ref2.x, ref2.y, ref2.z);
            ifcPoint.SetXYZ(transform.Translation.x, transform.Translation.y, transform.Translation.z);
            ifcLocation.Axis = dir2;
            ifcLocation.RefDirection = dir1;
            ifcLocation.Location = ifcPoint;

            return ifcLocation;
        }

        /// <summary>
        /// Attaches a rendering style to a representation item by building rendering, then surface
        /// style, then style assignment, then a styled item that points at the item. Transparency
        /// is 1 minus alpha; for example, alpha 0.25 gives 0.75.
        /// </summary>
        private void ApplyMaterial(IfcRepresentationItem representation, VisualMaterial material)
        {
            var surfRendering = Model.Instances.New<IfcSurfaceStyleRendering>();
            surfRendering.SurfaceColour = CreateRGB(material.DiffuseColor);
            surfRendering.DiffuseColour = CreateRGB(material.DiffuseColor);
            surfRendering.SpecularColour = CreateRGB(material.SpecularColor);
            surfRendering.Transparency = 1 - material.Alpha;
            // When alpha equals 1 within the approximate comparer's tolerance, the specular colour
            // is replaced with a fixed value and GLASS reflectance; any other alpha keeps the
            // material's specular colour and uses METAL.
            if (ApproximateComparer.Default.Equals(1, (double)material.Alpha))
            {
                surfRendering.SpecularColour = CreateRGB(0.1f, 0.3f, 0.87f);
                surfRendering.ReflectanceMethod = IfcReflectanceMethodEnum.GLASS;
            }
            else
            {
                surfRendering.ReflectanceMethod = IfcReflectanceMethodEnum.METAL;
            }


            var surfStyle = Model.Instances.New<IfcSurfaceStyle>();
            surfStyle.Name = material.Name;
            // BOTH applies the style to either side of the surfaces.
            surfStyle.Side = IfcSurfaceSide.BOTH;
            surfStyle.Styles.Add(surfRendering);

            var styleAssignment = Model.Instances.New<IfcPresentationStyleAssignment>();
            styleAssignment.Styles.Add(surfStyle);

            var styleItem = Model.Instances.New<IfcStyledItem>();
            styleItem.Item = representation;
            styleItem.Styles.Add(styleAssignment);
        }

        /// <summary>
        /// Maps the vector's x, y and z directly to red, green and blue.
        /// </summary>
        private IfcColourRgb CreateRGB(Vect3F color)
        {
            return CreateRGB(color.x, color.y, color.z);
        }

        /// <summary>
        /// Component values are stored as given, without clamping to the 0 to 1 range.
        /// </summary>
        private IfcColourRgb CreateRGB(float r, float g, float b)
        {
            IfcColourRgb ifcRGB = Model.Instances.New<IfcColourRgb>();
            ifcRGB.Red = r;
            ifcRGB.Green = g;
            ifcRGB.Blue = b;
            return ifcRGB;
        }
    }
}
