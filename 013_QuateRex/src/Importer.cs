/*
 * Converts a RennoTix DRAVATROProject into Revit content. Constructions become generated families:
 * a template .rfa is copied into a Tmp folder, loaded, edited, filled with profile members,
 * fillers and nested constructions, loaded back into the project and then placed as an instance.
 * ImportProject first resolves the template paths and the static application folder in
 * UpdateFamilyTemplateNames, and every other path depends on that. The progress-bar overload then
 * tries to pre-build one beam profile family file per item number before it dispatches each
 * construction by its type. Most family lookups check the document first, then a saved .rfa under
 * DRAVATRO_Profiles or DRAVATRO_Constructions, and only then build a new family; names whose build
 * failed go into m_NotPossibleToCreateFamilyNames and are skipped from then on. DRAVATRO
 * coordinates are millimetres and are scaled to Revit feet with m_mmToFeet before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using System.IO;
using System.Windows.Forms;
using RennoTix;
using LANRORIX.RevitTools;
using Autodesk.Revit.DB.Structure;
using System.Reflection;

namespace QuateRex
{
    /// <summary>
    /// Keeps per-import state in fields: ImportProject sets the document, the options and the
    /// progress bar, and the helper methods read those fields instead of taking them as arguments.
    /// The static g_applicationPath is shared by all instances once any one of them has resolved
    /// it.
    /// </summary>
    public class Importer
    {
        /// <summary>
        /// Both template constants name the same file. They only feed m_mainProfileFamilyTemplate
        /// and m_profileFamilyTemplate, and the first of those also marks that
        /// UpdateFamilyTemplateNames has already run.
        /// </summary>
        private const string c_defaultMainProfileFamilyTemplate = "Metric Structural Framing - Beams and Braces.rft";
        private const string c_defaultProfileFamilyTemplate = "Metric Structural Framing - Beams and Braces.rft";
        /// <summary>
        /// UpdateFamilyTemplateNames resolves the .rfa names below against the Families folder
        /// beside the executing assembly.
        /// </summary>
        private const string c_defaultMainProfileBeamFamilyFilename = "MainProfile.rfa";
        private const string c_defaultFillerFamilyFilename = "DRAVATROFiller.rfa";
        private const string c_defaultWindowFamilyFilename = "DRAVATROWindow.rfa";
        private const string c_defaultDoorFamilyFilename = "DRAVATRODoor.rfa";
        private const string c_defaultRectangularFillerFamilyFilename = "DRAVATROFillerRectangular.rfa";
        private const string c_defaultConstructionFamilyFilename = "DRAVATROConstruction.rfa";
        private const string c_defaultProfileBeamFamilyFilename = "Profile.rfa";
        private const string c_defaultMainProfileColumnFamilyFilename = "MainColumnProfile.rfa";
        private const string c_defaultProfileColumnFamilyFilename = "ColumnProfile.rfa";
        private const string c_defaultMainMassProfileFamilyFilename = "DRAVATROMassProfile.rfa";
        /// <summary>
        /// The face-based placement helper family is searched under this name in the project before
        /// it is loaded from m_faceBasedPlacementFilename.
        /// </summary>
        private const string c_faceBasedPlacementFamilyName = "FaceBasedPlacementFamily";
        private const string c_defaultFaceBasedPlacementFilename = "FaceBasedPlacementFamily.rfa";
        /// <summary>
        /// Subfolders of g_applicationPath where generated profile and construction families are
        /// saved. Each has a Tmp subfolder for working copies, which the progress-bar ImportProject
        /// creates.
        /// </summary>
        private const string c_DRAVATROProfilePath = "DRAVATRO_Profiles";
        private const string c_DRAVATROConstructionPath = "DRAVATRO_Constructions";
        /// <summary>
        /// Prepended to the sanitized DRAVATRO material name when the material mapping yields
        /// DefaultMaterial, e.g. Alu 6060 becomes DRAVATRO-Alu_6060.
        /// </summary>
        private const string c_materialPrefix = "DRAVATRO-";

        /// <summary>
        /// Selects which Materials.Add method CreateMaterial calls. The Convert methods only pick
        /// Glass or Other, and Glass has no case of its own in that switch, so it goes through the
        /// default branch and is added as an Other material.
        /// </summary>
        protected enum MaterialType
        {
            Other,
            Glass,
            Generic,
            Steel,
            Concrete,
            Wood
        }

        /// <summary>
        /// Millimetres to feet, one over 304.8. Every DRAVATRO position, offset and thickness is
        /// multiplied by it because Revit works internally in feet, e.g. 1000 mm becomes about
        /// 3.2808 ft. Directions are only normalized, not scaled.
        /// </summary>
        private const double m_mmToFeet = 0.0032808398950131233;
        /// <summary>
        /// Shortest accepted curve length, in feet. ConvertLoop drops a straight segment that is no
        /// longer than this, and drops an arc only when both its chord and its approximate length
        /// are at or below it.
        /// </summary>
        private const double m_minLen = 0.0026041666666666665;

        private const string c_rough = "GROB2";
        /// <summary>
        /// Layer name of the fine representation. Polylines on this layer are only imported when
        /// m_importFineRepresentation is set, and the same value is the default m_layerFilter.
        /// </summary>
        private const string c_fine = "FEIN";

        /// <summary>
        /// Null unless the progress-bar overload of ImportProject has run.
        /// ImportConstructionContainedElements checks it for null, but CreateBeamFamilyFiles steps
        /// it without a check, so the bar must be set before that method is called.
        /// </summary>
        private System.Windows.Forms.ProgressBar m_progressBar;
        /// <summary>
        /// Chooses where CreateDRAVATROProfileInBeamFamily reads a profile type: true reads the
        /// file that belongs to m_xmlProjectPath, false asks the DRAVATRO service client.
        /// </summary>
        private bool m_fileMode;
        private string m_xmlProjectPath;

        /// <summary>
        /// Rotates by minus a quarter turn about X, so Z maps to Y and Y maps to minus Z, e.g.
        /// (0,0,1) becomes (0,1,0). Top-level construction contents and the placements of nested
        /// constructions pass through it.
        /// </summary>
        public static Transform rotZToY = Transform.get_Rotation(XYZ.Zero, XYZ.BasisX, -Math.PI/2.0);
        /// <summary>
        /// Inverse of rotZToY: a quarter turn about X that takes Y to Z. CreateAndLoadWindowFamily
        /// uses it to stand a flat window boundary upright, so a point (x,y,0) ends at (x,0,y).
        /// </summary>
        public static Transform rotYToZ = Transform.get_Rotation(XYZ.Zero, XYZ.BasisX, Math.PI/2.0);

        /// <summary>
        /// Folder of the executing assembly, null until the first UpdateFamilyTemplateNames call.
        /// Every template, save and Tmp path is combined from it, so that method has to run before
        /// any import work.
        /// </summary>
        private static string g_applicationPath = null;

        /// <summary>
        /// Set to c_fine by both constructors and by ImportProject.
        /// </summary>
        private string m_layerFilter;

        /// <summary>
        /// Full template paths, filled in once by UpdateFamilyTemplateNames. An empty main template
        /// path means that method has not yet run on this instance.
        /// </summary>
        private string m_mainProfileFamilyTemplate;
        private string m_profileFamilyTemplate;

        /// <summary>
        /// Template path for ImportMassExtrusion, which copies it into the system temp folder.
        /// </summary>
        private string m_mainMassProfileFamilyFilename;

        /// <summary>
        /// Beam template, copied by CreateNewBeamFamilyFile and by ImportExtrusion for members that
        /// are not vertical.
        /// </summary>
        private string m_mainProfileBeamFamilyFilename;
        private string m_profileBeamFamilyFilename;
        /// <summary>
        /// Column template, copied by ImportExtrusion when a member runs parallel to Z.
        /// </summary>
        private string m_mainProfileColumnFamilyFilename;
        private string m_profileColumnFamilyFilename;
        /// <summary>
        /// Filler templates. The free-form one is copied into Tmp and given layer extrusions; the
        /// rectangular one is copied straight to the saved location and used unchanged.
        /// </summary>
        private string m_fillerFamilyFilename;
        private string m_rectangularFillerFamilyFilename;
        /// <summary>
        /// Construction, window and face-based placement templates, each resolved to a full path in
        /// the Families folder.
        /// </summary>
        private string m_constructionFamilyFilename;
        private string m_windowFamilyFilename;
        private string m_doorFamilyFilename;
        private string m_faceBasedPlacementFilename;

        /// <summary>
        /// Names whose family could not be built during this import, kept as keys with empty values
        /// so later lookups return null at once instead of retrying. Keys are family file names,
        /// except that CreateNewBeamFamilyFile records the raw item number; ImportExtrusion checks
        /// both forms. The progress-bar ImportProject clears it at the start.
        /// </summary>
        Dictionary<string, string> m_NotPossibleToCreateFamilyNames;

        private Dictionary<string, BoundingBox3D> m_profileBounds;

        /// <summary>
        /// Optional lookup from DRAVATRO material keys to Revit material names. When it is null,
        /// the Convert methods treat every key as DefaultMaterial and generate a prefixed name.
        /// </summary>
        private MaterialMapping m_materialMapping;
        /// <summary>
        /// When true, LoadConstructionFamily rebuilds a construction family even if one already
        /// exists in the document or on disk. It is false after the parameterless constructor and
        /// true after the path constructor.
        /// </summary>
        private bool m_updateConstructions;
        /// <summary>
        /// Whether fine-layer profile polylines are imported. CreateVisibility also uses it to
        /// decide whether rough geometry stays visible at fine detail.
        /// </summary>
        bool m_importFineRepresentation;
        /// <summary>
        /// Project document of the current import, set by each ImportProject overload.
        /// </summary>
        private Autodesk.Revit.DB.Document m_document;

        /// <summary>
        /// Service mode: profile types come from the DRAVATRO service client. m_updateConstructions
        /// keeps its default false, so existing construction families are reused.
        /// </summary>
        public Importer()
        {
            m_fileMode = false;
            m_layerFilter = c_fine;
            m_NotPossibleToCreateFamilyNames = new Dictionary<string, string>();
            m_profileBounds = new Dictionary<string, BoundingBox3D>();
            m_progressBar = null;
            m_importFineRepresentation = false;
        }

        /// <summary>
        /// File mode: profile types are read from files beside the given XML project path, and
        /// construction families are rebuilt even when they already exist.
        /// </summary>
        public Importer(string path)
        {
            m_fileMode = true;
            m_xmlProjectPath = path;
            m_layerFilter = c_fine;
            m_NotPossibleToCreateFamilyNames = new Dictionary<string, string>();
            m_profileBounds = new Dictionary<string, BoundingBox3D>();
            m_updateConstructions = true;
            m_progressBar = null;
            m_importFineRepresentation = false;
        }

        #region Revit external entry
        /// <summary>
        /// Imports every construction of the project as a top-level construction, whatever its
        /// type. It does not create the Tmp folders or pre-build beam families, so those folders
        /// have to exist already, because the family builders copy templates into them.
        /// </summary>
        public void ImportProject(RennoTix.DRAVATROProject project, Autodesk.Revit.DB.Document document, Transform transform)
        {
            m_document = document;
            UpdateFamilyTemplateNames(document);
            int constructionCount = project.CountConstructions();
            for (int constructionIndex = 0; constructionIndex < constructionCount; constructionIndex++)
            {
                RennoTix.DRAVATROConstruction construction = project.GetConstructionAt(constructionIndex);
                ImportConstruction(construction, document, true);
            }
        }

        /// <summary>
        /// Main import. It configures state, resolves templates, prepares the Tmp folders and tries
        /// to write a beam family file per profile item number. It then imports DoorFrame and
        /// WindowFrame constructions as windows and Panel and CurtainWall constructions as generic
        /// constructions, and ignores other types. progressBar must not be null, since its
        /// properties are set straight away.
        /// </summary>
        public void ImportProject(string xmlProjectPath, RennoTix.DRAVATROProject project, MaterialMapping materialMapping, Autodesk.Revit.DB.Document document, bool updateConstructions, 
                                bool importFineRepresenation, System.Windows.Forms.ProgressBar progressBar)
        {
            m_document = document;
            m_progressBar = progressBar;
            // Range 0 to 70 with a step of 3 while profile families are built. PerformStep stops
            // at Maximum, so a project with many items simply fills the bar.
            m_progressBar.Minimum = 0;
            m_progressBar.Maximum = 70;
            m_progressBar.Step = 3;
            m_progressBar.Value = 1;
            m_updateConstructions = updateConstructions;

            // Forgets failures from a previous import on this instance, so every name gets a fresh
            // attempt.
            m_NotPossibleToCreateFamilyNames.Clear();
            m_layerFilter = c_fine;
            m_fileMode = true;
            m_xmlProjectPath = xmlProjectPath;
            m_materialMapping = materialMapping;
            m_importFineRepresentation = importFineRepresenation;

            // Must come before the directory work below, because g_applicationPath is only set
            // there on first use.
            UpdateFamilyTemplateNames(document);

            // A null project leaves only the state set above; nothing is created.
            if (project != null)
            {
                // The Tmp folders receive template copies from CreateNewBeamFamilyFile,
                // ImportExtrusion and the construction, window and filler builders. File.Copy does
                // not create missing folders.
                string tempProfileDir = "DRAVATRO_Profiles/Tmp";
                string path = System.IO.Path.Combine(g_applicationPath, tempProfileDir);
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                string tempConstructionDir = "DRAVATRO_Constructions/Tmp";
                path = System.IO.Path.Combine(g_applicationPath, tempConstructionDir);
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                // first, we construct the external profiles for rough and fine and extrusion
                string dravatroProfileDir = System.IO.Path.Combine(g_applicationPath, c_DRAVATROProfilePath);
                // Runs before any construction so that ImportExtrusion finds each beam profile as
                // a saved .rfa under DRAVATRO_Profiles.
                CreateBeamFamilyFiles(project, dravatroProfileDir, document);

                // From here the bar advances one step per edge and per filler in
                // ImportConstructionContainedElements.
                m_progressBar.Step = 1;

                int constructionCount = project.CountConstructions();
                for (int constructionIndex = 0; constructionIndex < constructionCount; constructionIndex++)
                {
                    RennoTix.DRAVATROConstruction construction = project.GetConstructionAt(constructionIndex);
                    // Dispatches on the type string, compared case-sensitively; e.g. Panel goes to
                    // ImportConstruction, while windowframe in lower case matches no case and is
                    // skipped.
                    switch (construction.ConstructionType)
                    {
                        case "DoorFrame":
                        case "WindowFrame":
                            ImportWindow(construction, document, true);
                            break;
                        case "Panel":
                        case "CurtainWall":
                            ImportConstruction(construction, document, true);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies every attribute of the DRAVATRO object onto obj as a shared parameter with the
        /// same name and value, through Utils.CreateOrSetSharedParameter. Both callers in this
        /// class pass a FamilyManager as obj.
        /// </summary>
        protected void ImportProperties(Document doc, Object obj, DRAVATROAttributableObject dravatroObject)
        {
            int attcount = dravatroObject.CountAttributes();
            for (int attindex = 0; attindex < attcount; attindex++)
            {
                RennoTix.DRAVATROAttribute attribute = dravatroObject.GetAttributeAt(attindex);
                string name = attribute.Name;
                object value = attribute.Value;
                LANRORIX.RevitTools.Utils.CreateOrSetSharedParameter(doc, obj, attribute.Name, attribute.Value);
            }
        }

        /// <summary>
        /// Builds a window family for a construction. The window template is copied to
        /// DRAVATRO_Constructions/Tmp under the generated name, loaded into the project and opened
        /// with EditFamily. Inside one transaction the construction family is loaded into it, an
        /// opening is cut into the template wall and a nested construction instance is placed. On
        /// success the edited family is loaded back into the project and returned; on failure the
        /// name is recorded in m_NotPossibleToCreateFamilyNames.
        /// </summary>
        protected Family CreateAndLoadWindowFamily(RennoTix.DRAVATROConstruction construction, Document document, bool isTopLevel)
        {
            Family family = null;

            string localId = construction.LocalId;
            string fileName = GetWindowFamilyName(localId);
            string workingConstructionPath = System.IO.Path.Combine(g_applicationPath, c_DRAVATROConstructionPath);
            string basePath = System.IO.Path.Combine(workingConstructionPath, fileName);
            basePath = basePath + ".rfa";

            string tempConstructionDir = "DRAVATRO_Constructions/Tmp";
            string tempConstructionPath = System.IO.Path.Combine(g_applicationPath, tempConstructionDir);
            string tempPath = System.IO.Path.Combine(tempConstructionPath, fileName);
            tempPath = tempPath + ".rfa";

            // Overwrites any leftover copy. The read-only flag is cleared so that File.Delete in
            // the finally block can remove the copy later.
            System.IO.File.Copy(m_windowFamilyFilename, tempPath, true);
            System.IO.FileInfo attribs = new System.IO.FileInfo(tempPath);
            attribs.Attributes &= ~System.IO.FileAttributes.ReadOnly;

            Document familyDocument = null;
            // EditFamily is only reached when LoadFamily reports success; otherwise familyDocument
            // stays null and the whole build is skipped.
            if (document.LoadFamily(tempPath, out family))
            {
                familyDocument = document.EditFamily(family);
            }

            if (familyDocument != null)
            {
                try
                {
                    bool success = false;

                    Transaction tx = new Transaction(familyDocument);
                    if (tx.Start("ImportDRAVATROWindowFamily") == TransactionStatus.Started)
                    {
                        try
                        {
                            // The nested construction family is loaded or built inside the window
                            // family document, with the same isTopLevel flag.
                            Family baseFamily = LoadConstructionFamily(construction, familyDocument, isTopLevel);
                            if (baseFamily != null)
                            {
                                Polyline3d bounds = null;

                                // A construction without an explicit boundary gets the rectangle
                                // spanning its nodes in X and Z; see CalcDefaultRectangularBounds.
                                if (construction.Boundary == null)
                                {
                                    bounds = CalcDefaultRectangularBounds(construction);
                                }
                                else
                                {
                                    bounds = construction.Boundary;
                                }

                                // ConvertLoop scales the millimetre boundary to feet and rotYToZ
                                // stands it upright; the box of the resulting curves gives the
                                // opening size, e.g. a boundary 1200 mm wide becomes about 3.937
                                // ft wide.
                                CurveArray boundsCurves = ConvertLoop(familyDocument, bounds, rotYToZ);
                                BoundingBox3D boundingBox= new BoundingBox3D();
                                boundingBox.Add(boundsCurves);
                                double width = boundingBox.Width;
                                double height = boundingBox.Height;
                                double bottom = 0.0;

                                // origin shifts the opening left by half the width, so it is
                                // centred on the family origin along X with the sill at zero.
                                // normal is the point at plus half the width and becomes the
                                // placement point of the nested construction. For a 4 ft wide
                                // window they are (-2,0,0) and (2,0,0).
                                XYZ origin = new XYZ(-width/2.0, 0, bottom);
                                XYZ normal = new XYZ(width/2.0, 0, bottom);


                                // The window template must define Width, Height and Default Sill
                                // Height under exactly these names. The sill is set to bottom,
                                // which is zero.
                                FamilyManager familyManager = familyDocument.FamilyManager;
                                FamilyParameter parameter = familyManager.get_Parameter("Width");
                                familyManager.Set(parameter, width);
                                parameter = familyManager.get_Parameter("Height");
                                familyManager.Set(parameter, height);
                                parameter = familyManager.get_Parameter("Default Sill Height");
                                familyManager.Set(parameter, bottom);

                                Transform transform = Transform.get_Translation(origin);

                                // The nested construction is only placed when the opening was
                                // created. The transaction is still committed below as long as
                                // baseFamily exists, but success decides whether the family is
                                // loaded back.
                                success = CreateOpeningInWindowOrDoorFamily(familyDocument, boundsCurves, transform);

                                if (success)
                                {
                                    success = CreateConstructionInstanceInWindowOrDoorFamily(construction, baseFamily, familyDocument, normal);
                                }

                                FamilyManager fm = familyDocument.FamilyManager;

                                if (fm != null)
                                {
                                    // Attributes go onto the family parameters before the commit,
                                    // whether or not the opening and the nested instance
                                    // succeeded.
                                    ImportProperties(familyDocument, fm, construction);
                                }

                                tx.Commit();
                            }
                            else
                            {
                                // Without a construction family there is no window: the
                                // transaction is undone and success stays false, which records the
                                // name below.
                                tx.RollBack();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception inside the transaction is shown to the user and the
                            // transaction is undone; success keeps the last value it had.
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                            tx.RollBack();
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Could not start transaction!");
                    }

                    if (success)
                    {
                        // Loads the edited window family into the project over the one loaded from
                        // the temporary copy, and returns the project's Family.
                        family = familyDocument.LoadFamily(document);
                    }
                    else 
                    {
                        // On failure the family document is closed here and set to null, so the
                        // finally block does not close it again. The name is recorded so that
                        // LoadWindowFamily stops retrying it.
                        familyDocument.Close(false);
                        familyDocument = null;
                        m_NotPossibleToCreateFamilyNames.Add(fileName, "");
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Reached with a live document only on the success path. The family document
                    // is closed without saving, since its content has already gone into the
                    // project, and the temporary copy is deleted.
                    if (familyDocument != null)
                    {
                        familyDocument.Close(false);
                        System.IO.File.Delete(tempPath);
                    }
                }
            }

            return family;
        }

        /// <summary>
        /// Resolves the window family in this order: null if its name already failed, then the
        /// family of that name in the Windows category of the document, then the saved .rfa in
        /// DRAVATRO_Constructions, and only then a new build. A saved file that exists but fails to
        /// load raises FileLoadException instead of falling back to a build.
        /// </summary>
        protected Family LoadWindowFamily(RennoTix.DRAVATROConstruction construction, Document document, bool isTopLevel)
        {
            Family family = null;

            string localId = construction.LocalId;
            string fileName = GetWindowFamilyName(localId);
            if (m_NotPossibleToCreateFamilyNames.ContainsKey(fileName))
            {
                return null;
            }

            family = LANRORIX.RevitTools.Utils.FindFamily(document, fileName, BuiltInCategory.OST_Windows);
            string basePath = "";
            if (family == null)
            {
                string workingConstructionPath = System.IO.Path.Combine(g_applicationPath, c_DRAVATROConstructionPath);
                basePath = System.IO.Path.Combine(workingConstructionPath, fileName);
                basePath += ".rfa";
                if (System.IO.File.Exists(basePath))
                {
                    if (!document.LoadFamily(basePath, out family))
                    {
                        family = null;
                        throw new System.IO.FileLoadException(String.Format("Failed to load family '{0}'", basePath));
                    }
                }
            }

            if (family == null)
            {
                family = CreateAndLoadWindowFamily(construction, document, isTopLevel);
            }

            return family;
        }

        /// <summary>
        /// Finds or builds the window family and places one instance of it. Returns null when no
        /// family could be obtained.
        /// </summary>
        protected Autodesk.Revit.DB.Element ImportWindow(RennoTix.DRAVATROConstruction construction, Document document, bool isTopLevel)
        {
            Autodesk.Revit.DB.Element element = null;

            Family family = LoadWindowFamily(construction, document, isTopLevel);
            if (family != null)
            {
                element = CreateWindowInstance(construction, family, document);
            }

            return element;
        }

        /// <summary>
        /// Construction counterpart of CreateAndLoadWindowFamily. The construction template is
        /// copied to Tmp, loaded with FamilyLoadOptions and edited, and
        /// ImportConstructionContainedElements fills it with members, fillers and nested
        /// constructions. The attributes are written, the transaction committed and the family
        /// loaded back only when at least one element was created; otherwise the name is recorded
        /// as failed.
        /// </summary>
        protected Family CreateAndLoadOrUpdateConstructionFamily(RennoTix.DRAVATROConstruction construction, Document document, bool isTopLevel)
        {
            Family family = null;

            string localId = construction.LocalId;
            string fileName = GetConstructionFamilyName(localId);
            string workingConstructionPath = System.IO.Path.Combine(g_applicationPath, c_DRAVATROConstructionPath);
            string basePath = System.IO.Path.Combine(workingConstructionPath, fileName);
            basePath = basePath + ".rfa";

            string tempConstructionDir = "DRAVATRO_Constructions/Tmp";
            string tempConstructionPath = System.IO.Path.Combine(g_applicationPath, tempConstructionDir);
            string tempPath = System.IO.Path.Combine(tempConstructionPath, fileName);
            tempPath = tempPath + ".rfa";

            System.IO.File.Copy(m_constructionFamilyFilename, tempPath, true);
            System.IO.FileInfo attribs = new System.IO.FileInfo(tempPath);
            attribs.Attributes &= ~System.IO.FileAttributes.ReadOnly;

            Document familyDocument = null;
            // An update loads the template over the family of this name already in the document.
            if (document.LoadFamily(tempPath, new FamilyLoadOptions(), out family))
            {
                familyDocument = document.EditFamily(family);
            }

            if (familyDocument != null)
            {
                try
                {
                    bool success = false;

                    Transaction tx = new Transaction(familyDocument);
                    if (tx.Start("ImportDRAVATROConstructionFamily") == TransactionStatus.Started)
                    {
                        try
                        {
                            // True as soon as any edge, filler or nested construction produced an
                            // element. An empty construction therefore fails and is rolled back.
                            success = ImportConstructionContainedElements(construction, familyDocument, isTopLevel);

                            if (success)
                            {
                                FamilyManager fm = familyDocument.FamilyManager;

                                if (fm != null)
                                {
                                    ImportProperties(familyDocument, fm, construction);
                                }

                                tx.Commit();
                            }
                            else
                            {
                                tx.RollBack();
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                            tx.RollBack();
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Could not start transaction!");
                    }

                    if (success)
                    {
                        // Replaces the project's family with the edited content and returns it.
                        family = familyDocument.LoadFamily(document);
                    }
                    else 
                    {
                        // Closing and nulling here keeps the finally block from closing the
                        // document twice. The recorded name makes LoadConstructionFamily return
                        // null for this construction from now on.
                        familyDocument.Close(false);
                        familyDocument = null;
                        m_NotPossibleToCreateFamilyNames.Add(fileName, "");
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (familyDocument != null)
                    {
                        familyDocument.Close(false);
                        System.IO.File.Delete(tempPath);
                    }
                }
            }

            return family;
        }

        /// <summary>
        /// Looks up a construction family like LoadWindowFamily does, but in the Generic Models
        /// category. It hands over to CreateAndLoadOrUpdateConstructionFamily not only when nothing
        /// was found but also whenever m_updateConstructions is set. With the path constructor, for
        /// example, a family already in the document is still rebuilt and loaded over the existing
        /// one.
        /// </summary>
        protected Family LoadConstructionFamily(RennoTix.DRAVATROConstruction construction, Document document, bool isTopLevel)
        {
            Family family = null;

            string localId = construction.LocalId;
            string fileName = GetConstructionFamilyName(localId);
            if (m_NotPossibleToCreateFamilyNames.ContainsKey(fileName))
            {
                return null;
            }

            family = LANRORIX.RevitTools.Utils.FindFamily(document, fileName, BuiltInCategory.OST_GenericModel);
            string basePath = "";
            if (family == null)
            {
                string workingConstructionPath = System.IO.Path.Combine(g_applicationPath, c_DRAVATROConstructionPath);
                basePath = System.IO.Path.Combine(workingConstructionPath, fileName);
                basePath += ".rfa";
                if (System.IO.File.Exists(basePath))
                {
                    if (!document.LoadFamily(basePath, out family))
                    {
                        family = null;
                        throw new System.IO.FileLoadException(String.Format("Failed to load family '{0}'", basePath));
                    }
                }
            }

            if (family == null || m_updateConstructions)
            {
                family = CreateAndLoadOrUpdateConstructionFamily(construction, document, isTopLevel);
            }

            return family;
        }

        /// <summary>
        /// Gets the construction family and places an instance. A top-level construction is only
        /// placed when an existing element is found, by its ExternalId or else by the placeholder
        /// id from ExportUtils.ReadRevitPlaceholderIdFromRegistry; CreateConstructionInstance then
        /// puts the new instance in its place and deletes it. Nested constructions are placed
        /// whenever their family exists. E.g. a top-level construction with an empty ExternalId and
        /// no placeholder still gets its family built and loaded, but the method returns null.
        /// </summary>
        protected Autodesk.Revit.DB.Element ImportConstruction(RennoTix.DRAVATROConstruction construction, Document document, bool isTopLevel)
        {
            Autodesk.Revit.DB.Element element = null;

            Family family = LoadConstructionFamily(construction, document, isTopLevel);
            if (family != null)
            {
               Autodesk.Revit.DB.Element oldRevitElement = null;
                if (isTopLevel)
                {
                    string extId = construction.ExternalId;
                    if (String.IsNullOrEmpty(extId))
                    {
                        extId = ExportUtils.ReadRevitPlaceholderIdFromRegistry();
                    }
                    if (!String.IsNullOrEmpty(extId))
                    {
                        oldRevitElement = LANRORIX.RevitTools.Utils.FindElement(document, extId);
                    }
                }
                if (oldRevitElement != null || !isTopLevel)
                {
                    element = CreateConstructionInstance(construction, family, document, isTopLevel);
                }
            }

            return element;
        }

        /// <summary>
        /// Places one instance of the family's first type. Top level: the existing element found by
        /// id supplies the placement through ExportUtils, otherwise construction.Placement is used.
        /// The new face-based instance goes on the host face facing minus Y, or on a temporary
        /// helper, and replaces the existing element. Nested: the instance is placed at the rotated
        /// placement origin inside the family document and turned about the vertical.
        /// </summary>
        public Autodesk.Revit.DB.Element CreateConstructionInstance(RennoTix.DRAVATROConstruction construction, Autodesk.Revit.DB.Family family, Autodesk.Revit.DB.Document document, bool isTopLevel)
        {
            Autodesk.Revit.DB.Element element = null;

            FamilySymbol symbol = LANRORIX.RevitTools.Utils.GetFirstSymbol(family);
            Autodesk.Revit.DB.Element faceBasedPlacementInstance = null;
            if (isTopLevel)
            {
                Autodesk.Revit.DB.Element existingElement = null;
                Autodesk.Revit.DB.FamilyInstance facadeInstance = null;
                string extId = construction.ExternalId;
                if (String.IsNullOrEmpty(extId))
                {
                    extId = ExportUtils.ReadRevitPlaceholderIdFromRegistry();
                }
                if (!String.IsNullOrEmpty(extId))
                {
                    existingElement = LANRORIX.RevitTools.Utils.FindElement(document, extId);
                    facadeInstance = existingElement as FamilyInstance;
                }

                Autodesk.Revit.DB.Element hostElement = null;
                if (facadeInstance != null)
                {
                    // Only a FamilyInstance can report a host. A hosted existing element lets the
                    // new instance sit on a face of the same host.
                    hostElement = facadeInstance.Host;
                }

                RennoTix.Placement3d placement = null;
                if (existingElement != null)
                {
                    ExportUtils exportUtils;
                    exportUtils = new ExportUtils();
                    placement = exportUtils.GetConstructionPlacement(document, existingElement);
                }
                else
                {
                    placement = construction.Placement;
                }
                // Convert scales the origin to feet and normalizes the axes. The face sought is
                // the one in the plane through the origin whose normal is minus the placement's Y
                // axis.
                Transform transform = Convert(placement);
                XYZ yAxis = transform.BasisY;
                XYZ xAxis = transform.BasisX;
                XYZ zAxis = transform.BasisZ;
                XYZ origin = transform.Origin;

                Face face = null;
                if (hostElement != null)
                {
                    face = LANRORIX.RevitTools.GeomUtils.GetFace(hostElement, Autodesk.Revit.DB.Transform.Identity, new LANRORIX.RevitTools.Plane(-yAxis, origin));
                }
                // Without a usable host face, a helper instance of the face-based placement family
                // supplies one. The helper family is found in the document or loaded from its
                // template; the instance is placed at the origin, tilted through its Angle
                // parameter and turned about Z, and it is deleted again at the end.
                if (face == null)
                {
                    Family faceBasedPlacementFamily = LANRORIX.RevitTools.Utils.FindFamily(document, c_faceBasedPlacementFamilyName, BuiltInCategory.OST_GenericModel);
                    if (faceBasedPlacementFamily == null)
                    {
                        if (!document.LoadFamily(m_faceBasedPlacementFilename, out faceBasedPlacementFamily))
                        {
                            family = null;
                            throw new System.IO.FileLoadException(String.Format("Failed to load family '{0}'", m_faceBasedPlacementFilename));
                        }
                    }
                    FamilySymbol faceBasedPlacementSymbol = LANRORIX.RevitTools.Utils.GetFirstSymbol(faceBasedPlacementFamily);
                    faceBasedPlacementInstance = document.Create.NewFamilyInstance(origin, faceBasedPlacementSymbol, StructuralType.NonStructural);
                    // getParameter matches by display name, so the helper family must define a
                    // parameter called Angle.
                    Autodesk.Revit.DB.Parameter anglePar = getParameter(faceBasedPlacementInstance as Autodesk.Revit.DB.FamilyInstance, "Angle");
                    LANRORIX.RevitTools.Plane xyPlane = new LANRORIX.RevitTools.Plane(XYZ.BasisZ, XYZ.Zero);
                    double angle = xyPlane.SignedAngleTo(zAxis);
                    anglePar.Set(angle);
                    // A vertical Y axis has no horizontal projection to measure, so the turn about
                    // Z is skipped. Otherwise AngleOnPlaneTo gives the counterclockwise angle
                    // about Z from world Y to the projected axis, e.g. a projection along minus X
                    // gives a quarter turn, pi/2.
                    if (!LANRORIX.RevitTools.GeomUtils.IsParallel(yAxis, XYZ.BasisZ))
                    {
                        XYZ yAxisZProj = xyPlane.Project(yAxis);
                        double signedAngle = XYZ.BasisY.AngleOnPlaneTo(yAxisZProj, XYZ.BasisZ);
                        Line lineToRotateAbout = document.Application.Create.NewLineBound(origin, origin + XYZ.BasisZ);
                        faceBasedPlacementInstance.Location.Rotate(lineToRotateAbout, signedAngle);
                    }
                    Location location = faceBasedPlacementInstance.Location;
                    face = LANRORIX.RevitTools.GeomUtils.GetFace(faceBasedPlacementInstance, Autodesk.Revit.DB.Transform.Identity, new LANRORIX.RevitTools.Plane(-yAxis, origin));
                }
                if (face != null)
                {
                    // The new instance takes the placement origin and, as its reference direction,
                    // the placement X axis on the found face. The old element is deleted only
                    // after this succeeded, so a failed placement leaves it in place.
                    element = document.Create.NewFamilyInstance(face, origin, xAxis, symbol);
                    if (element != null && existingElement != null)
                    {
                        document.Delete(existingElement);
                    }
                }
                if (faceBasedPlacementInstance != null)
                {
                    // The helper is removed even if no instance could be placed.
                    document.Delete(faceBasedPlacementInstance);
                }
            }
            else
            {
                // Nested constructions live inside a family document: their placement is applied
                // first and rotZToY second, the same turn the top-level contents receive, and the
                // instance is placed at the resulting origin.
                Transform transform = rotZToY * Convert(construction.Placement);
                Autodesk.Revit.DB.Level level = LANRORIX.RevitTools.Utils.findLevel(document, transform.Origin.Z);

                element = document.FamilyCreate.NewFamilyInstance(transform.Origin, symbol, StructuralType.UnknownFraming);
                // The instance is placed unrotated and then turned about a vertical line through
                // its origin by the angle from world Y to the transformed Y axis. E.g. a
                // transformed Y axis along plus X needs three quarter turns counterclockwise,
                // 3pi/2.
                double signedAngle = Autodesk.Revit.DB.XYZ.BasisY.AngleOnPlaneTo(transform.BasisY, XYZ.BasisZ);
                Line lineToRotateAbout = document.Application.Create.NewLineBound(transform.Origin, transform.Origin + Autodesk.Revit.DB.XYZ.BasisZ);
                element.Location.Rotate(lineToRotateAbout, signedAngle);
            }

            return element;
        }

        /// <summary>
        /// Works inside a window family. It takes the first wall of the family document, which the
        /// template must contain, and the reference plane named Exterior; if there are several, the
        /// last one wins. It finds the wall face whose normal is opposite that plane's and places
        /// the construction family's first type on it at offset, with minus X as reference
        /// direction. Returns whether an instance came back.
        /// </summary>
        public bool CreateConstructionInstanceInWindowOrDoorFamily(RennoTix.DRAVATROConstruction construction, Family family, Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.XYZ offset)
        {
            FilteredElementCollector collector = new FilteredElementCollector(document);
            IList<Autodesk.Revit.DB.Element> references = collector.WherePasses(new ElementClassFilter(typeof(Autodesk.Revit.DB.Wall))).ToElements();

            // First throws InvalidOperationException when the family document holds no wall.
            Wall family_wall = references.First() as Wall;

            ReferencePlane family_RP = null;
            IList<ReferencePlane> planes = GeomUtils.GetElements<ReferencePlane>(document);

            foreach (ReferencePlane plane in planes)
            {
                if (plane.Name.Equals("Exterior", StringComparison.InvariantCultureIgnoreCase))
                {
                    family_RP = plane;
                }
            }

            PlanarFace face = GeomUtils.findFace(family_wall, -family_RP.Normal);

            FamilySymbol symbol = LANRORIX.RevitTools.Utils.GetFirstSymbol(family);
            FamilyInstance element = document.FamilyCreate.NewFamilyInstance(face, offset, -Autodesk.Revit.DB.XYZ.BasisX, symbol);

            return (element != null);
        }

        /// <summary>
        /// Places the first type of the window family as an unhosted instance at the project origin
        /// and returns it, or null.
        /// </summary>
        public Autodesk.Revit.DB.Element CreateWindowInstance(RennoTix.DRAVATROConstruction construction, Family family, Autodesk.Revit.DB.Document document)
        {
            Autodesk.Revit.DB.Element result = null;

            FamilySymbol symbol = LANRORIX.RevitTools.Utils.GetFirstSymbol(family);
            Transform transform = Convert(construction.Placement);
            Level level = LANRORIX.RevitTools.Utils.findLevel(document, transform.Origin.Z);

            FamilyInstance element = document.Create.NewFamilyInstance(XYZ.Zero, symbol, StructuralType.UnknownFraming);
            if (element != null)
            {
                result = element;
            }

            return result;
        }

        /// <summary>
        /// Fills a construction family in a fixed order: all edges as profile members, then all
        /// fillers, then all nested constructions, each of which gets its own family through
        /// ImportConstruction with isTopLevel false. The result becomes true once any element was
        /// created, e.g. three edges that yield nothing plus one placed filler still return true.
        /// </summary>
        public bool ImportConstructionContainedElements(RennoTix.DRAVATROConstruction construction, Autodesk.Revit.DB.Document constructionFamilyDocument, bool isTopLevel)
        {
            bool success = false;

            ElementSet constructionElements = new ElementSet();
            int edgeCount = construction.CountEdges();

            // Top-level contents are turned by rotZToY. Nested ones stay in identity, and
            // CreateConstructionInstance applies rotZToY to the nested instance instead.
            Transform revitXform = null;
            if (isTopLevel)
            {
                revitXform = rotZToY;
            }
            else
            {
                revitXform = Transform.Identity;
            }

            for (int edgeIndex = 0; edgeIndex < edgeCount; edgeIndex++)
            {
                // One bar step per edge and per filler. The bar is null in the first ImportProject
                // overload.
                if (m_progressBar != null)
                {
                    m_progressBar.PerformStep();
                }
                RennoTix.DRAVATROEdge edge = construction.GetEdgeAt(edgeIndex);
                Autodesk.Revit.DB.Element element = ImportEdge(revitXform, edge, constructionFamilyDocument);
                if (!success)
                {
                    success = element != null;
                }
            }

            edgeCount = construction.CountFillers();
            for (int edgeIndex = 0; edgeIndex < edgeCount; edgeIndex++)
            {
                if (m_progressBar != null)
                {
                    m_progressBar.PerformStep();
                }
                RennoTix.DRAVATROFiller filler = construction.GetFillerAt(edgeIndex);
                Autodesk.Revit.DB.Element element = ImportFiller(revitXform, filler, constructionFamilyDocument);
                if (!success)
                {
                    success = element != null;
                }
            }

            edgeCount = construction.CountFillerConstructions();
            for (int edgeIndex = 0; edgeIndex < edgeCount; edgeIndex++)
            {
                RennoTix.DRAVATROConstruction innerConstruction = construction.GetFillerConstructionAt(edgeIndex);
                // Recursion: the nested construction's family is built or loaded inside this
                // family document and placed there.
                Autodesk.Revit.DB.Element element = ImportConstruction(innerConstruction, constructionFamilyDocument, false);
                if (!success)
                {
                    success = element != null;
                }
            }

            return success;
        }

        /// <summary>
        /// Turns one DRAVATRO edge into profile members. Each end point is the node position plus
        /// the edge's own offset, scaled to feet and passed through parentXform; e.g. a start node
        /// at (1000,0,0) mm with start offset (0,0,50) becomes about (3.281,0,0.164) ft before the
        /// transform. Each extrusion of the edge becomes a member, and only the last member's
        /// element is returned.
        /// </summary>
        protected Autodesk.Revit.DB.Element ImportEdge(Transform parentXform, RennoTix.DRAVATROEdge edge, Document document)
        {
            Autodesk.Revit.DB.Element element = null;

            RennoTix.DRAVATRONode startDravatroNode = edge.GetStartNode();
            RennoTix.DRAVATRONode endDravatroNode = edge.GetEndNode();

            XYZ startPoint = parentXform.OfPoint(m_mmToFeet * (Convert(startDravatroNode.Position) + Convert(edge.StartOffset)));
            XYZ endPoint = parentXform.OfPoint(m_mmToFeet * (Convert(endDravatroNode.Position) + Convert(edge.EndOffset)));
            double bulge = edge.Bulge;

            // The profile offset is scaled to feet but stays in local terms: its X and Y are used
            // as distances along axes that CreateColumnInstance and CreateBeamInstance derive from
            // inner and the member direction.
            XYZ offset = m_mmToFeet * Convert(edge.ProfileOffset);
            XYZ inner = GeomUtils.GetNormalizedVector(parentXform.OfVector(Convert(edge.Inner)));

            int extrusionCount = edge.CountExtrusions();
            for (int extrusionIndex = 0; extrusionIndex < extrusionCount; extrusionIndex++)
            {
                RennoTix.DRAVATROProfileInstanceWithClippings profile = edge.GetExtrusionsAt(extrusionIndex);
                // Main and secondary profiles take the same path. A mirrored profile swaps the
                // ends, so its member runs from end to start.
                if (profile.IsMainProfile)
                {
                    if (profile.Mirrored)
                    {
                            element = ImportExtrusion(parentXform, profile, endPoint, startPoint, offset, inner, document, true);
                    }
                    else
                    {
                            element = ImportExtrusion(parentXform, profile, startPoint, endPoint, offset, inner, document, true);
                    }
                }
                else
                {
                    if (profile.Mirrored)
                    {
                        element = ImportExtrusion(parentXform, profile, endPoint, startPoint, offset, inner, document, true);
                    }
                    else
                    {
                        element = ImportExtrusion(parentXform, profile, startPoint, endPoint, offset, inner, document, true);
                    }
                }
            }

            return element;
        }

        /// <summary>
        /// Converts a filler. Its bounding polyline is turned into curves, GetFillerFamily finds or
        /// builds a family for it, and CreateFillerInstance places that family at the filler's
        /// position. Without a family the user is warned and null is returned.
        /// </summary>
        protected Autodesk.Revit.DB.Element ImportFiller(Transform parentXform, RennoTix.DRAVATROFiller filler, Document document)
        {
            Autodesk.Revit.DB.Element element = null;

            CurveArray resultCurveArray = new CurveArray();

            CurveArrArray boundingProfile = Convert(document, filler.BoundingPolyline);

            if (boundingProfile != null)
            {
                XYZ p1 = null;
                XYZ p2 = null;

                bool useRectangular = false;
                Family family = GetFillerFamily(filler, document, useRectangular);

                if (family != null)
                {
                    if (useRectangular)
                    {
                        double width = p2.X - p1.X;
                        double height = p2.Y - p1.Y;
                        element = CreateRectangularFillerInstance(parentXform, family, filler, width, height);
                    }
                    else
                    {
                        element = CreateFillerInstance(parentXform, family, filler);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Filler not imported, non rectangular not yet supported!", "DRAVATRO Revit Plugin Warning");
                }
            }

            return element;
        }

        /// <summary>
        /// Finds or builds the family for a filler. A free-form filler is named after its LocalId
        /// and searched among Mechanical Equipment in the document, then as a saved .rfa in
        /// DRAVATRO_Constructions. When neither exists, the free-form template is copied into Tmp,
        /// given one stacked extrusion per material layer and loaded back. The rectangular variant
        /// is copied straight to the saved path and loaded unchanged.
        /// </summary>
        protected Family GetFillerFamily(RennoTix.DRAVATROFiller filler, Document document, bool isRectangular)
        {
            string fileName = GetFillerFamilyName(filler, isRectangular);
            Family family = LANRORIX.RevitTools.Utils.FindFamily(document, fileName, BuiltInCategory.OST_MechanicalEquipment);
            string basePath = "";
            string workingFillerPath = "";
            if (family == null)
            {
                workingFillerPath = System.IO.Path.Combine(g_applicationPath, c_DRAVATROConstructionPath);
                basePath = System.IO.Path.Combine(workingFillerPath, fileName);
                basePath += ".rfa";
                if (System.IO.File.Exists(basePath))
                {
                    if (!document.LoadFamily(basePath, out family))
                    {
                        family = null;
                        throw new System.IO.FileLoadException(String.Format("Failed to load family '{0}'", basePath));
                    }
                }
            }
            if (family == null)
            {
                string path = basePath;
                string temppath = "";
                if (isRectangular)
                {
                    // The rectangular template is written to the saved location itself, so later
                    // lookups find it as a file.
                    System.IO.File.Copy(m_rectangularFillerFamilyFilename, basePath, true);
                    System.IO.FileInfo attribs = new System.IO.FileInfo(basePath);
                    attribs.Attributes &= ~System.IO.FileAttributes.ReadOnly;
                }
                else
                {
                    string tempConstructionPath = System.IO.Path.Combine(workingFillerPath, "Tmp");
                    temppath = System.IO.Path.Combine(tempConstructionPath, fileName);
                    temppath += ".rfa";
                    System.IO.File.Copy(m_fillerFamilyFilename, temppath, true);
                    System.IO.FileInfo attribs = new System.IO.FileInfo(temppath);
                    attribs.Attributes &= ~System.IO.FileAttributes.ReadOnly;
                    path = temppath;
                }

                Document familyDocument = null;
                if (document.LoadFamily(path, out family))
                {
                    familyDocument = document.EditFamily(family);
                }
                if (familyDocument != null)
                {
                    if (!isRectangular)
                    {
                        Transaction tx = new Transaction(familyDocument);
                        bool success = true;
                        if (tx.Start("ImportDRAVATROProfileFamily") == TransactionStatus.Started)
                        {
                            try
                            {
                                // The outline is converted again, this time with the family
                                // document.
                                CurveArrArray curveArray = Convert(familyDocument, filler.BoundingPolyline);
                                if (curveArray != null)
                                {
                                    BoundingBox3D bbox = new BoundingBox3D();
                                    bbox.Add(curveArray);
                                    // Moving the outline by minus its box minimum puts its lower
                                    // corner at the family origin; e.g. an outline from (2,1) to
                                    // (5,4) ft is shifted to run from (0,0) to (3,3).
                                    Transform translationXform = Transform.get_Translation(-bbox.Min);

                                    CurveArrArray pushedDownCurveArray = GeomUtils.getTransformedCopy(curveArray, translationXform);

                                    List<FamilyParameter> thicknessParameters = new List<FamilyParameter>();
                                    List<FamilyParameter> materialParameters = new List<FamilyParameter>();

                                    FamilyManager familyManager = familyDocument.FamilyManager;
                                    int layerCount = filler.CountLayers();

                                    // Layers are stacked upward, each starting where the previous
                                    // one ended; e.g. layers of 20 mm and 10 mm give extrusions
                                    // from 0 to about 0.0656 ft and from there to about 0.0984 ft.
                                    double currentHeight = 0.0;
                                    for (int layerIndex = 0; layerIndex < layerCount; layerIndex++)
                                    {
                                        XYZ origin = new XYZ(0.0, 0.0, currentHeight);
                                        LANRORIX.RevitTools.Plane plane = new LANRORIX.RevitTools.Plane(XYZ.BasisZ, origin);
                                        // Projecting onto the horizontal plane at currentHeight
                                        // lifts the outline to the layer's base before it is
                                        // extruded upward by the layer thickness.
                                        CurveArrArray projectedCurveArray = plane.Project(pushedDownCurveArray, familyDocument.Application);

                                        RennoTix.DRAVATROMaterialLayer dravatroLayer = filler.GetLayer(layerIndex);

                                        double layerThickness = m_mmToFeet * dravatroLayer.LayerThickness;

                                        SketchPlane sketchPlane = familyDocument.FamilyCreate.NewSketchPlane(new Autodesk.Revit.DB.Plane(XYZ.BasisZ, origin));
                                        Extrusion extrusion = familyDocument.FamilyCreate.NewExtrusion(true, projectedCurveArray, sketchPlane, layerThickness);

                                        Autodesk.Revit.DB.Material revitMaterial = Convert(familyDocument, dravatroLayer);
                                        // Each layer gets its own Thickness and Material family
                                        // parameter, numbered from 0, holding the thickness in
                                        // feet and the material id. The extrusion's own material
                                        // is set directly as well.
                                        FamilyParameter thicknessPar = familyManager.AddParameter(String.Format("Thickness{0}", layerIndex), BuiltInParameterGroup.PG_CONSTRUCTION, ParameterType.Length, false);
                                        familyManager.Set(thicknessPar, layerThickness);
                                        FamilyParameter materialPar = familyManager.AddParameter(String.Format("Material{0}", layerIndex), BuiltInParameterGroup.PG_MATERIALS, ParameterType.Material, false);
                                        familyManager.Set(materialPar, revitMaterial.Id);
                                        Autodesk.Revit.DB.Parameter p = extrusion.get_Parameter(BuiltInParameter.MATERIAL_ID_PARAM);
                                        if (p != null)
                                        {
                                            p.Set(revitMaterial.Id);
                                        }

                                        currentHeight += layerThickness;
                                    }

                                }
                                tx.Commit();
                            }
                            catch
                            {
                                // Any failure while building the layers undoes all of them and
                                // discards the family document, so nothing is loaded back.
                                success = false;
                                tx.RollBack();
                            }
                        }

                        if (success)
                        {
                            family = familyDocument.LoadFamily(document);
                        }
                        else
                        {
                            familyDocument.Close(false);
                            familyDocument = null;
                        }
                    }
                    else
                    {
                        document.LoadFamily(path);
                    }

                    if (familyDocument != null)
                    {
                        familyDocument.Close(false);
                    }
                }

                // The Tmp copy is only needed for loading, and it is removed whether or not the
                // build succeeded.
                if (!String.IsNullOrEmpty(temppath))
                {
                    if (System.IO.File.Exists(temppath))
                    {
                        System.IO.File.Delete(temppath);
                    }
                }
            }
            return family;
        }

        /// <summary>
        /// Places a rectangular filler family and sizes it. The instance is created at the origin
        /// and moved by GeomUtils with a matrix built from parentXform, the filler position and the
        /// inverse of a frame that maps X to X, Y to Z and Z to minus Y. Width and Height are set,
        /// then the numbered layer slots of the family receive thickness, visibility and material
        /// per filler layer, and unused slots are hidden.
        /// </summary>
        protected Autodesk.Revit.DB.Element CreateRectangularFillerInstance(Transform parentXform, Family family, RennoTix.DRAVATROFiller filler, double width, double height)
        {
            Autodesk.Revit.DB.Element element = null;

            // The instance goes into the document the family is loaded in, which is the
            // construction family document, not the project.
            Document document = family.Document;
            FamilySymbol symbol = LANRORIX.RevitTools.Utils.GetFirstSymbol(family);
            XYZ offset = new XYZ(0.0, 0.0, 0.0);
            FamilyInstance revitElement = document.FamilyCreate.NewFamilyInstance(offset, symbol, StructuralType.NonStructural);
            if (revitElement != null)
            {
                element = revitElement;
                Transform coordSysTransform = new Transform(Transform.Identity);
                coordSysTransform.BasisX = XYZ.BasisX;
                coordSysTransform.BasisY = XYZ.BasisZ;
                coordSysTransform.BasisZ = -XYZ.BasisY;

                Transform localXform = Convert(filler.Position);

                // The inverse frame is applied before the filler position: family Z becomes filler
                // Y and family Y becomes filler minus Z, e.g. (0,0,1) turns into (0,1,0).
                localXform = localXform.Multiply(coordSysTransform.Inverse);

                Transform elementXform = parentXform.Multiply(localXform);

                GeomUtils.LocationTransform locXform = GeomUtils.DecomposeMatrix(elementXform, document);
                locXform.Transform(revitElement);

                LANRORIX.RevitTools.Utils.SetParameterDouble(element, "Width", width);
                LANRORIX.RevitTools.Utils.SetParameterDouble(element, "Height", height);



                List<Autodesk.Revit.DB.Parameter> thickNessParameters = new List<Autodesk.Revit.DB.Parameter>();
                List<Autodesk.Revit.DB.Parameter> showLayerParameters = new List<Autodesk.Revit.DB.Parameter>();
                List<Autodesk.Revit.DB.Parameter> materialParameters = new List<Autodesk.Revit.DB.Parameter>();

                collectFillerLayerInfo(revitElement, thickNessParameters, showLayerParameters, materialParameters);

                int layerCount = filler.CountLayers();

                // The family must offer at least as many layer slots as the filler has layers;
                // e.g. a template with five slots accepts up to five layers and throws
                // InvalidDataException for six.
                if (layerCount > thickNessParameters.Count)
                {
                    throw new System.IO.InvalidDataException("Family does not have enough layers for the filler");
                }

                for (int layerIndex = 0; layerIndex < layerCount; layerIndex++)
                {
                    RennoTix.DRAVATROMaterialLayer dravatroLayer = filler.GetLayer(layerIndex);
                    double layerThickness = m_mmToFeet * dravatroLayer.LayerThickness;
                    Autodesk.Revit.DB.Material revitMaterial = Convert(element.Document, dravatroLayer);
                    LANRORIX.RevitTools.Utils.SetParameterDouble(thickNessParameters[layerIndex], layerThickness);
                    LANRORIX.RevitTools.Utils.SetParameterInt(showLayerParameters[layerIndex], 1); // always show the layers, because for the material and size information is necessary
                    LANRORIX.RevitTools.Utils.SetParameterReference(materialParameters[layerIndex], revitMaterial.Id);
                }

                // hide over profiles
                for (int layerIndex = layerCount; layerIndex < showLayerParameters.Count; layerIndex++)
                {
                    LANRORIX.RevitTools.Utils.SetParameterInt(showLayerParameters[layerIndex], 0);
                }
            }

            return element;
        }

        /// <summary>
        /// Places a free-form filler family, whose layers GetFillerFamily has already built into
        /// it, at the origin of the family's own document. GeomUtils then moves it by parentXform
        /// times the filler position. Unlike the rectangular case, no frame change is applied and
        /// no parameters are set.
        /// </summary>
        protected Autodesk.Revit.DB.Element CreateFillerInstance(Transform parentXform, Family family, RennoTix.DRAVATROFiller filler)
        {
            Autodesk.Revit.DB.Element element = null;

            Document document = family.Document;
            FamilySymbol symbol = LANRORIX.RevitTools.Utils.GetFirstSymbol(family);
            XYZ offset = new XYZ(0.0, 0.0, 0.0);
            FamilyInstance revitElement = document.FamilyCreate.NewFamilyInstance(offset, symbol, StructuralType.NonStructural);
            if (revitElement != null)
            {
                element = revitElement;
                Transform coordSysTransform = new Transform(Transform.Identity);
                coordSysTransform.BasisX = XYZ.BasisX;
                coordSysTransform.BasisY = XYZ.BasisZ;
                coordSysTransform.BasisZ = -XYZ.BasisY;

                Transform localXform = Convert(filler.Position);

                Transform elementXform = parentXform.Multiply(localXform);

                GeomUtils.LocationTransform locXform = GeomUtils.DecomposeMatrix(elementXform, document);
                locXform.Transform(revitElement);
            }

            return element;
        }

        /// <summary>
        /// Gathers the layer slots of a filler instance into three parallel lists, starting at
        /// number 1: Thickness1, ShowLayer1 and Material1, then 2, and so on, until a thickness or
        /// show parameter is missing. A slot that has thickness and show but no material also ends
        /// the scan. E.g. a family with slots 1 to 3 gives each list three entries in slot order,
        /// so index i in every list belongs to slot i+1.
        /// </summary>
        protected void collectFillerLayerInfo(FamilyInstance fillerInstance, List<Autodesk.Revit.DB.Parameter> thicknessParams, List<Autodesk.Revit.DB.Parameter> showParams, List<Autodesk.Revit.DB.Parameter> materialParams)
        {
            int layerIndex = 1;
            Autodesk.Revit.DB.Parameter param;
            while (true)
            {
                param = fillerInstance.get_Parameter(String.Format("Thickness{0}", layerIndex));
                Autodesk.Revit.DB.Parameter showParam = fillerInstance.get_Parameter(String.Format("ShowLayer{0}", layerIndex));
                Autodesk.Revit.DB.Parameter materialParam = fillerInstance.get_Parameter(String.Format("Material{0}", layerIndex));
                if (param == null || showParam == null)
                {
                    break;
                }
                if (materialParam == null)
                {
                    return;
                }

                thicknessParams.Add(param);
                showParams.Add(showParam);
                materialParams.Add(materialParam);
                layerIndex++;
            }
        }

        protected void createFillerLayerInfo(FamilyManager familyManager, List<FamilyParameter> thicknessParams, List<FamilyParameter> materialParams)
        {
            int layerIndex = 0;
            FamilyParameter param;
            while (true)
            {
                param = familyManager.AddParameter(String.Format("Thickness{0}"), BuiltInParameterGroup.PG_CONSTRUCTION, ParameterType.Length, false);
                FamilyParameter materialPar = familyManager.AddParameter(String.Format("Material{0}"), BuiltInParameterGroup.PG_MATERIALS, ParameterType.Material, false);
                if (param == null)
                {
                    break;
                }
                if (materialPar == null)
                {
                    return;
                }

                thicknessParams.Add(param);
                materialParams.Add(materialPar);
                layerIndex++;
            }
        }
  
        /// <summary>
        /// Collects every profile item number used by the project's constructions into one
        /// dictionary, so an item shared by several constructions is processed once. It then writes
        /// a beam family file into dir for each item that does not yet have one. The returned flag
        /// turns false as soon as one call reports success.
        /// </summary>
        protected bool CreateBeamFamilyFiles(RennoTix.DRAVATROProject project, string dir, Document document)
        {
            bool error = true;
            Dictionary<string, string> itemNumberToType = new Dictionary<string, string>();

            // collect all item numbers which will be needed
            int constructionCount = project.CountConstructions();
            for (int constructionIndex = 0; constructionIndex < constructionCount; constructionIndex++)
            {
                RennoTix.DRAVATROConstruction construction = project.GetConstructionAt(constructionIndex);
                RennoTix.WcfSerializationHelpers.GetProfileTypes(construction, itemNumberToType);
            }

            foreach (var item in itemNumberToType)
            {
                m_progressBar.PerformStep();
                if (CreateNewBeamFamilyFile(dir, item.Key, document, false))
                {
                    error = false;
                }
            }

            return error;
        }

        /// <summary>
        /// Writes the beam family file named by GetFamilyName into dir from the beam template,
        /// unless the file exists and replaceExisting is false. The template copy in dir/Tmp is
        /// loaded into the project, edited, given the profile geometry in its own transaction and
        /// saved to dir. The loads into the project happen inside a sub-transaction that is always
        /// rolled back, so only the saved file remains. A failed profile records its item number,
        /// not its file name.
        /// </summary>
        protected bool CreateNewBeamFamilyFile(string dir, string itemNumber, Document document, bool replaceExisting)
        {
            Autodesk.Revit.DB.SubTransaction tx = new Autodesk.Revit.DB.SubTransaction(document);

            tx.Start();

            string tempPath = "";
            try
            {
                string fileName = GetFamilyName(itemNumber, false);
                string tempProfileDir = System.IO.Path.Combine(dir, "Tmp");
                tempPath = System.IO.Path.Combine(tempProfileDir, fileName);
                tempPath += ".rfa";

                string path = System.IO.Path.Combine(dir, fileName);
                path += ".rfa";
                // An early return still runs the finally block, which rolls the sub-transaction
                // back.
                if (System.IO.File.Exists(path) && !replaceExisting)
                {
                    return true;
                }

                System.IO.File.Copy(m_mainProfileBeamFamilyFilename, tempPath, true);
                System.IO.FileInfo attribs = new System.IO.FileInfo(tempPath);
                attribs.Attributes &= ~System.IO.FileAttributes.ReadOnly;

                Document familyDocument = null;
                Family family;
                if (document.LoadFamily(tempPath, out family))
                {
                    familyDocument = document.EditFamily(family);
                }

                if (familyDocument != null)
                {
                    try
                    {
                        bool success = false;

                        Transaction familyTx = new Transaction(familyDocument);
                        if (familyTx.Start("ImportDRAVATROProfileFamily") == TransactionStatus.Started)
                        {
                            try
                            {
                                success = CreateDRAVATROProfileInBeamFamily(familyDocument, itemNumber);
                                if (success)
                                {
                                    familyTx.Commit();
                                }
                                else
                                {
                                    familyTx.RollBack();
                                }
                            }
                            catch(System.Exception)
                            {
                                familyTx.RollBack();
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Could not start transaction!");
                        }

                        if (success)
                        {
                            // Saved to dir so that ImportExtrusion later finds the profile as a
                            // file. The load into the project is undone by the rollback below.
                            familyDocument.SaveAs(path);
                            family = familyDocument.LoadFamily(document);
                        }
                        else
                        {
                            family = null;
                            m_NotPossibleToCreateFamilyNames.Add(itemNumber, "");
                        }
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        if (familyDocument != null)
                        {
                            familyDocument.Close(false);
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                tx.RollBack(); // always roll back, because we only need the new family documents
                if (!String.IsNullOrEmpty(tempPath) && System.IO.File.Exists(tempPath))
                {
                    System.IO.File.Delete(tempPath);
                }
            }

            return true;
        }

        /// <summary>
        /// Creates one profile member from an extrusion between two points. A member parallel to Z
        /// becomes a column and any other a beam. That choice picks the DRAVATRO_C_ or DRAVATRO_B_
        /// name and, together with createStructureElement, the category searched: Structural
        /// Columns or Structural Framing, else Generic Models. The family is then looked for in the
        /// document, as a saved file in DRAVATRO_Profiles, and finally built from a template copy.
        /// E.g. (0,0,0) to (0,0,10) is a column, (0,0,0) to (5,0,5) a beam.
        /// </summary>
        protected Autodesk.Revit.DB.Element ImportExtrusion(Transform parentXform, RennoTix.DRAVATROProfileInstanceWithClippings extrusion, 
            XYZ startPoint, XYZ endPoint, XYZ profileOffset, XYZ inner, Document document, bool createStructureElement)
        {
            Autodesk.Revit.DB.Element element = null;
            // CreateNewBeamFamilyFile records failed item numbers in raw form, so they are caught
            // here before the family name is formed.
            if (m_NotPossibleToCreateFamilyNames.ContainsKey(extrusion.ProfileItemNumber))
            {
                return element;
            }

            XYZ dir = GeomUtils.GetNormalizedVector(endPoint - startPoint);
            bool isColumn = GeomUtils.IsParallel(dir, XYZ.BasisZ);
            string fileName = GetFamilyName(extrusion.ProfileItemNumber, isColumn);
            if (m_NotPossibleToCreateFamilyNames.ContainsKey(fileName))
            {
                return element;
            }
            Family family = null;
            if (isColumn)
            {
                if (createStructureElement)
                {
                    family = LANRORIX.RevitTools.Utils.FindFamily(document, fileName, BuiltInCategory.OST_StructuralColumns);
                }
                else
                {
                    family = LANRORIX.RevitTools.Utils.FindFamily(document, fileName, BuiltInCategory.OST_GenericModel);
                }
            }
            else
            {
                if (createStructureElement)
                {
                    family = LANRORIX.RevitTools.Utils.FindFamily(document, fileName, BuiltInCategory.OST_StructuralFraming);
                }
                else
                {
                    family = LANRORIX.RevitTools.Utils.FindFamily(document, fileName, BuiltInCategory.OST_GenericModel);
                }
            }
            string basePath = "";
            string workFamilyPath = "";
            if (family == null)
            {
                workFamilyPath = System.IO.Path.Combine(g_applicationPath, c_DRAVATROProfilePath);
                basePath = System.IO.Path.Combine(workFamilyPath, fileName);
                basePath += ".rfa";
                if (System.IO.File.Exists(basePath))
                {
                    if (!document.LoadFamily(basePath, out family))
                    {
                        family = null;
                        throw new System.IO.FileLoadException(String.Format("Failed to load family '{0}'", basePath));
                    }
                }
            }
            if (family == null)
            {
                string tempProfileDir = "DRAVATRO_Profiles/Tmp";
                string tmpPath = System.IO.Path.Combine(g_applicationPath, tempProfileDir);
                string tmpFile = System.IO.Path.Combine(tmpPath, fileName);
                tmpFile += ".rfa";
                if (isColumn)
                {
                    System.IO.File.Copy(m_mainProfileColumnFamilyFilename, tmpFile, true);
                }
                else
                {
                    System.IO.File.Copy(m_mainProfileBeamFamilyFilename, tmpFile, true);
                }
                System.IO.FileInfo attribs = new System.IO.FileInfo(tmpFile);
                attribs.Attributes &= ~System.IO.FileAttributes.ReadOnly;

                Document familyDocument = null;
                if (document.LoadFamily(tmpFile, out family))
                {
                    familyDocument = document.EditFamily(family);
                }

                if (familyDocument != null)
                {
                    try
                    {
                        bool error = true;
                        Transaction tx = new Transaction(familyDocument);
                        if (tx.Start("ImportDRAVATROProfileFamily") == TransactionStatus.Started)
                        {
                            try
                            {
                                // Column profile families are not generated, so a missing column
                                // family always fails. Its family name is then recorded as
                                // impossible.
                                if (isColumn)
                                {
                                    error = true;
                                }
                                else
                                {
                                    error = !CreateDRAVATROProfileInBeamFamily(familyDocument, extrusion.ProfileItemNumber);
                                }
                                if (!error)
                                {
                                    tx.Commit();
                                }
                                else
                                {
                                    tx.RollBack();
                                }
                            }
                            catch (System.Exception)
                            {
                                tx.RollBack();
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Could not start transaction!");
                        }

                        if (!error)
                        {
                            // The built beam family is saved under DRAVATRO_Profiles, so the next
                            // member with the same profile finds it in the document or loads the
                            // file.
                            familyDocument.SaveAs(basePath);
                            family = familyDocument.LoadFamily(document);
                        }
                        else
                        {
                            familyDocument.Close(false);
                            familyDocument = null;
                            // Recording the name makes every later member of this profile and
                            // orientation return null at once.
                            m_NotPossibleToCreateFamilyNames.Add(fileName, "");
                        }
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        if (familyDocument != null)
                        {
                            familyDocument.Close(false);
                            System.IO.File.Delete(tmpFile);
                        }
                    }
                }
            }

            if (family != null)
            {
                if (isColumn)
                {
                    element = CreateColumnInstance(parentXform, family, extrusion, startPoint, endPoint, profileOffset, inner, document, createStructureElement);
                }
                else
                {
                    element = CreateBeamInstance(parentXform, family, extrusion, startPoint, endPoint, profileOffset, inner, document, createStructureElement);
                }
            }

            return element;
        }

        /// <summary>
        /// Builds a closed rectangle with straight segments from the extents of the construction's
        /// nodes, taking node X as rectangle X and node Z as rectangle Y. The values stay in
        /// millimetres, and ConvertLoop scales them later. E.g. nodes at (0,0,0), (1200,0,0) and
        /// (1200,0,2100) give the corners (0,0), (1200,0), (1200,2100) and (0,2100).
        /// </summary>
        private Polyline3d CalcDefaultRectangularBounds(RennoTix.DRAVATROConstruction construction)
        {
            Polyline3d bounds = new Polyline3d();
            BoundingBox3D box = new BoundingBox3D();
            int nodeCount = construction.CountNodes();
            for (int nodeIndex = 0; nodeIndex < nodeCount; nodeIndex++)
            {
                RennoTix.DRAVATRONode node = construction.GetNodeAt(nodeIndex);
                box.Add(Convert(node.Position));
            }
            bounds.AddSegment(new Segment3d(new Point3d(box.Min.X, box.Min.Z, 0.0), 0.0));
            bounds.AddSegment(new Segment3d(new Point3d(box.Max.X, box.Min.Z, 0.0), 0.0));
            bounds.AddSegment(new Segment3d(new Point3d(box.Max.X, box.Max.Z, 0.0), 0.0));
            bounds.AddSegment(new Segment3d(new Point3d(box.Min.X, box.Max.Z, 0.0), 0.0));
            bounds.IsClosed = true;
            return bounds;
        }

        /// <summary>
        /// Places a column. The member axis is shifted by the profile offset, then the end points
        /// are ordered from bottom to top and stretched by the clipping planes. Base and top levels
        /// are found for the lower and upper point, and their elevations turn absolute heights into
        /// offsets. Parameters set the length, the flip display, the offsets, the top level and the
        /// rotation, and the clipping slots are filled last.
        /// </summary>
        protected Autodesk.Revit.DB.Element CreateColumnInstance(Transform parentXform, Family family, 
            RennoTix.DRAVATROProfileInstanceWithClippings extrusion, 
            XYZ startPoint, XYZ endPoint, XYZ profileOffset, XYZ inner, Document document, bool createStructureElement)
        {
            Autodesk.Revit.DB.Element element = null;

            FamilySymbol symbol = LANRORIX.RevitTools.Utils.GetFirstSymbol(family);
            XYZ direction = endPoint - startPoint;
            // With direction (0,0,1) and inner (0,1,0), perp = inner × direction = (1,0,0) and
            // perp2 = direction × perp = (0,1,0), so a profile offset of (0.1,0.2) ft moves both
            // ends by (0.1,0.2,0).
            XYZ perp = inner.CrossProduct(direction);
            XYZ perp2 = direction.CrossProduct(perp);
            perp = GeomUtils.GetNormalizedVector(perp) * profileOffset.X;
            perp2 = GeomUtils.GetNormalizedVector(perp2) * profileOffset.Y;

            XYZ p1 = startPoint + perp + perp2;
            XYZ p2 = endPoint + perp + perp2;

            bool flipped = false;
            // Columns are built upward from p1. A member given from top to bottom is swapped and
            // flipped is set, which drives ShowFlip and ShowNoFlip below.
            if (p1.Z > p2.Z)
            {
                XYZ tmp = p1;
                p1 = p2;
                p2 = tmp;
                flipped = true;
            }

            ExtendPointsByClippingPlanes(parentXform, extrusion, ref p1, ref p2);

            Autodesk.Revit.DB.Line line = document.Application.Create.NewLineBound(p1, p2);

            Autodesk.Revit.DB.Level level = LANRORIX.RevitTools.Utils.findLevel(document, p1.Z);
            Autodesk.Revit.DB.Level topLevel = LANRORIX.RevitTools.Utils.findLevel(document, p2.Z);
            double length = line.Length;
            // Heights are taken relative to the levels found; e.g. p1 at 3.0 ft over a level at 0
            // gives a base offset of 3.0, and p2 at 13.0 ft with a top level at 10.0 gives a top
            // offset of 3.0.
            double height = p1.Z - level.Elevation;
            double topHeight = p2.Z - topLevel.Elevation;

            FamilyInstance column = null;
            if (createStructureElement)
            {
                // With createStructureElement the column is a structural Column, otherwise a
                // non-structural instance; either way it is placed at the lower end on the base
                // level.
                column = document.FamilyCreate.NewFamilyInstance(p1, symbol, level, StructuralType.Column);
            }
            else
            {
                column = document.FamilyCreate.NewFamilyInstance(p1, symbol, level, StructuralType.NonStructural);
            }
            if (column != null)
            {
                element = column;

                LANRORIX.RevitTools.Utils.SetParameterInt(column, BuiltInParameter.FAMILY_LEVEL_PARAM, 1);
                LANRORIX.RevitTools.Utils.SetParameterInt(column, BuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM, 1);
                LANRORIX.RevitTools.Utils.SetParameterInt(column, BuiltInParameter.SCHEDULE_BASE_LEVEL_OFFSET_PARAM, 0);
                LANRORIX.RevitTools.Utils.SetParameterInt(column, BuiltInParameter.FAMILY_ROOM_OFFSET_PARAM, 0);
                LANRORIX.RevitTools.Utils.SetParameterBool(column, "ShowFlip", flipped);
                LANRORIX.RevitTools.Utils.SetParameterBool(column, "ShowNoFlip", !flipped);
                LANRORIX.RevitTools.Utils.SetParameterDouble(column, "MemberLength", length);
                LANRORIX.RevitTools.Utils.SetParameterDouble(column, BuiltInParameter.COLUMN_BASE_OFFSET, height);
                LANRORIX.RevitTools.Utils.SetParameterReference(column, BuiltInParameter.COLUMN_TOP_LEVEL_PARAM, topLevel.Id);
                LANRORIX.RevitTools.Utils.SetParameterDouble(column, BuiltInParameter.COLUMN_TOP_OFFSET, topHeight);
                // AngleOnPlaneTo measures counterclockwise about Z from inner to world Y; e.g.
                // inner along plus X gives pi/2.
                double angle = inner.AngleOnPlaneTo(XYZ.BasisY, XYZ.BasisZ);
                LANRORIX.RevitTools.Utils.SetParameterDouble(column, BuiltInParameter.FAMILY_ROTATION, angle);
                LANRORIX.RevitTools.Utils.SetParameterInt(column, BuiltInParameter.FAMILY_LEVEL_PARAM, 0);
                SetClipPlanesToColumn(parentXform, extrusion, column, p1, p2, inner);
            }

            return element;
        }

        /// <summary>
        /// Places a beam as an instance at the origin, then replaces its location line with the
        /// offset, clip-extended member axis. The clipping slots are filled afterwards from the
        /// beam's own line.
        /// </summary>
        protected Autodesk.Revit.DB.Element CreateBeamInstance(Transform parentXform, Family family,
            RennoTix.DRAVATROProfileInstanceWithClippings extrusion,
            XYZ startPoint, XYZ endPoint, XYZ profileOffset, XYZ inner, Document document, bool createStructureElement)
        {
            Autodesk.Revit.DB.Element element = null;

            FamilySymbol symbol = LANRORIX.RevitTools.Utils.GetFirstSymbol(family);
            XYZ location = new XYZ(0, 0, 0);
            FamilyInstance beam;
            if (createStructureElement)
            {
                beam = document.FamilyCreate.NewFamilyInstance(location, symbol, StructuralType.Beam);
            }
            else
            {
                beam = document.FamilyCreate.NewFamilyInstance(location, symbol, StructuralType.Beam);
            }

            if (beam != null)
            {
                element = beam;

                LANRORIX.RevitTools.Utils.SetParameterInt(beam, BuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM, 1);
                LANRORIX.RevitTools.Utils.SetParameterInt(beam, BuiltInParameter.SCHEDULE_BASE_LEVEL_OFFSET_PARAM, 0);
                LANRORIX.RevitTools.Utils.SetParameterInt(beam, BuiltInParameter.FAMILY_ROOM_OFFSET_PARAM, 0);

                LocationCurve loc = beam.Location as LocationCurve;
                if (loc != null)
                {
                    XYZ direction = endPoint - startPoint;
                    // Uses the same axes as for columns, but the offset also adds the extrusion's
                    // insert offset, scaled from millimetres. E.g. direction (1,0,0) and inner
                    // (0,1,0) give perp (0,0,-1) and perp2 (0,1,0), so an X offset of 0.1 ft
                    // lowers the axis by 0.1 ft. Mirroring negates only the X shift.
                    XYZ perp = inner.CrossProduct(direction);
                    XYZ perp2 = direction.CrossProduct(perp);
                    XYZ insertOffset = m_mmToFeet * Convert(extrusion.InsertOffset);
                    perp = GeomUtils.GetNormalizedVector(perp) * (profileOffset.X + insertOffset.X);
                    perp2 = GeomUtils.GetNormalizedVector(perp2) * (profileOffset.Y + insertOffset.Y);
                    if (extrusion.Mirrored)
                    {
                        perp = -perp;
                    }

                    XYZ p1 = startPoint + perp + perp2;
                    XYZ p2 = endPoint + perp + perp2;

                    // Stretching happens before the line is assigned, so the beam carries the
                    // extended length that its clipping parameters are measured against.
                    ExtendPointsByClippingPlanes(parentXform, extrusion, ref p1, ref p2);

                    Autodesk.Revit.DB.Line line = document.Application.Create.NewLineBound(p1, p2);
                    loc.Curve = line;
                    // calculate the angle in plane
                    XYZ refVec = GeomUtils.GetNormalizedVector(p2 - p1);
                    XYZ refPerp = refVec.CrossProduct(inner);
                    if (!refPerp.IsZeroLength())
                    {
                        double angle = refPerp.AngleOnPlaneTo(XYZ.BasisZ, refVec);
                    }
                }

                SetClipPlanesToBeam(parentXform, extrusion, beam, inner);
            }

            return element;
        }

        /// <summary>
        /// Fills a beam family document with a profile's geometry, reading the profile type from a
        /// file or from the service depending on m_fileMode. Each valid polyline, fine-layer ones
        /// only with fine import on, is rotated into the cross-section plane, projected onto the
        /// Left plane, closed, extruded, given material and visibility, aligned to Left and Right
        /// and joined with the void extrusions. A failed extrusion deletes all extrusions and stops
        /// the loop; other exceptions are shown and the next polyline follows. Returns true once a
        /// polyline succeeded and no extrusion failed.
        /// </summary>
        protected bool CreateDRAVATROProfileInBeamFamily(Document familyDocument, string profileItemNumber)
        {
            ReferencePlane leftPlane = null;
            ReferencePlane rightPlane = null;

            IList<ReferencePlane> planes = GeomUtils.GetElements<ReferencePlane>(familyDocument);

            foreach (ReferencePlane plane in planes)
            {
                if (plane.Name.Equals("Left", StringComparison.InvariantCultureIgnoreCase))
                {
                    leftPlane = plane;
                }
                if (plane.Name.Equals("Right", StringComparison.InvariantCultureIgnoreCase))
                {
                    rightPlane = plane;
                }
            }

            IList<ViewType> preferredViewTypes = new List<ViewType>();
            preferredViewTypes.Add(ViewType.ThreeD);
            preferredViewTypes.Add(ViewType.Elevation);
            preferredViewTypes.Add(ViewType.FloorPlan);

            RennoTix.DRAVATROProfileType itemNumber;
            // File mode reads the profile type from the file named after the XML project and the
            // item number; otherwise the DRAVATRO service is asked.
            if (m_fileMode)
            {
                string profileFile = RennoTix.WcfSerializationHelpers.ProfileFileName(m_xmlProjectPath, profileItemNumber);
                itemNumber = RennoTix.WcfSerializationHelpers.ReadProfileFromFile(profileFile);
            }
            else
            {
                itemNumber = DRAVATRORevitApp.DRAVATROService.DRAVATROServiceClient.GetDRAVATROProfileType(profileItemNumber);
            }

            int profileCount = itemNumber.Profile.Count();

            bool success = false;

            for (int index = 0; index < profileCount; index++)
            {
                string corrCrashText = "";
                try
                {
                    RennoTix.PolylineWithMaterial pline = itemNumber.Profile.GetPolylineAt(index);

                    if (PlineValid(pline))
                    {
                        // Rough and other layers always pass; fine-layer polylines only pass when
                        // m_importFineRepresentation is set.
                        if ((pline.LayerName != c_fine) || m_importFineRepresentation)
                        {
                            pline.NormalizeLoop();
                            // Rotates a quarter turn about Y and then minus a quarter turn about
                            // X. Combined, profile X goes to minus Y, profile Y to minus Z and
                            // profile Z to plus X, so the drawn section lies in the family's YZ
                            // plane, across the member axis X.
                            Transform xform = Transform.get_Rotation(XYZ.Zero, XYZ.BasisY, Math.PI / 2.0);
                            Transform xform2 = Transform.get_Rotation(XYZ.Zero, XYZ.BasisX, -Math.PI / 2.0);
                            xform = xform2 * xform;

                            CurveArrArray curveArray = Convert(familyDocument, pline, xform);

                            // The sketch plane sits at the Left reference plane's origin with
                            // normal X, so the section starts there.
                            LANRORIX.RevitTools.Plane plane = new LANRORIX.RevitTools.Plane(XYZ.BasisX, leftPlane.Plane.Origin);
                            CurveArrArray projectedCurveArray = plane.Project(curveArray, familyDocument.Application);
                            CurveArrArray closedProjectedCurveArray = GeomUtils.closeLoops(projectedCurveArray, familyDocument.Application);

                            // Fixed starting depth in feet. The alignments below lock the
                            // extrusion's end faces to the reference planes, so the real length
                            // follows the family.
                            double bboxDepth = 9.84251968503937;

                            XYZ pmid = (leftPlane.Plane.Origin + rightPlane.Plane.Origin) * 0.5;

                            {
                                corrCrashText = "Failed to create Extrusion";
                                SketchPlane sketchPlane = familyDocument.FamilyCreate.NewSketchPlane(new Autodesk.Revit.DB.Plane(XYZ.BasisX, leftPlane.Plane.Origin));
                                Extrusion extrusionBodyInsertion = null;
                                try
                                {
                                    extrusionBodyInsertion = familyDocument.FamilyCreate.NewExtrusion(true, closedProjectedCurveArray, sketchPlane, bboxDepth);
                                }
                                catch (Exception)
                                {
                                    System.Windows.Forms.MessageBox.Show(String.Format("Error : could not create Extrusion for profile {0}", profileItemNumber));
                                }
                                
                                if (extrusionBodyInsertion != null)
                                {
                                    corrCrashText = "Failed to set Material";
                                    SetProfileMaterial(extrusionBodyInsertion, pline.Material, itemNumber.ItemNumber);
                                    // Fine-layer geometry shows only at fine detail and other
                                    // geometry at coarse and medium; see CreateVisibility.
                                    extrusionBodyInsertion.SetVisibility(CreateVisibility(pline.LayerName == c_fine));

                                    corrCrashText = "Failed to set Alignments";
                                    // The face with normal plus X is locked to Right and the face
                                    // with minus X to Left. The alignments are made in a view that
                                    // GetViewByDirection picks from the preferred 3D, elevation
                                    // and plan types.
                                    PlanarFace insertionLeft = GeomUtils.findFace(extrusionBodyInsertion, XYZ.BasisX);
                                    PlanarFace insertionRight = GeomUtils.findFace(extrusionBodyInsertion, -XYZ.BasisX);
                                    Autodesk.Revit.DB.View view3D = GeomUtils.GetViewByDirection(familyDocument, preferredViewTypes, new XYZ(0.0, 1.0, 0.0));
                                    familyDocument.FamilyCreate.NewAlignment(view3D, insertionLeft.Reference, rightPlane.Reference);
                                    familyDocument.FamilyCreate.NewAlignment(view3D, insertionRight.Reference, leftPlane.Reference);

                                    FilteredElementCollector elementCollector = new FilteredElementCollector(familyDocument);
                                    IList<Autodesk.Revit.DB.Element> coll = elementCollector.WherePasses(new ElementClassFilter(typeof(Extrusion))).ToElements();

                                    corrCrashText = "Failed to apply clippings";

                                    // Non-solid extrusions are voids, so joining them with the new
                                    // solid lets the template's voids cut the section. Each pass
                                    // adds the voids again together with the current solid.
                                    CombinableElementArray combinableElementArray = new CombinableElementArray();
                                    combinableElementArray.Append(extrusionBodyInsertion);
                                    foreach (Extrusion extr in coll)
                                    {
                                        if (!extr.IsSolid)
                                        {
                                            combinableElementArray.Append(extr);
                                        }
                                    }
                                    familyDocument.CombineElements(combinableElementArray);
                                    success = true;
                                }
                                else
                                {
                                    // When the extrusion fails, every extrusion in the family is
                                    // deleted, including the template's voids, and the whole
                                    // profile fails.
                                    FilteredElementCollector tempCollector = new FilteredElementCollector(familyDocument);
                                    IList<Autodesk.Revit.DB.Element> extrusions = tempCollector.WherePasses(new ElementClassFilter(typeof(Extrusion))).ToElements();
                                    FamilyElementVisibility var = new FamilyElementVisibility(FamilyElementVisibilityType.Model);
                                    foreach (Extrusion extr in extrusions)
                                    {
                                        familyDocument.Delete(extr);
                                    }
                                    success = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(corrCrashText);
                    DRAVATRORevitApp.Show(ex);
                }
            }

            return success;
        }

        /// <summary>
        /// Transforms the opening profile and cuts it as an opening into the first wall of the
        /// family document, which is the host wall of the window template. Returns true whenever
        /// NewOpening does not throw.
        /// </summary>
        protected bool CreateOpeningInWindowOrDoorFamily(Document familyDocument, CurveArray openingProfileUntransformed, Transform transform)
        {
            CurveArray openingProfile = GeomUtils.getTransformedCopy(openingProfileUntransformed, transform);

            IList<ViewType> preferredViewTypes = new List<ViewType>();
            preferredViewTypes.Add(ViewType.ThreeD);
            preferredViewTypes.Add(ViewType.Elevation);
            preferredViewTypes.Add(ViewType.FloorPlan);

            FilteredElementCollector collector = new FilteredElementCollector(familyDocument);
            IList<Autodesk.Revit.DB.Element> references = collector.WherePasses(new ElementClassFilter(typeof(Autodesk.Revit.DB.Wall))).ToElements();

            Autodesk.Revit.DB.Element reference = references.First();

            familyDocument.FamilyCreate.NewOpening(reference, openingProfile);
            return true;
        }

        /// <summary>
        /// Stretches the member ends so every clipping plane lies within them, then adds 2 ft at
        /// both ends. For each plane, proj is the point Project returns for the centre along the
        /// member direction: a point ahead of the centre that reaches further than p2 becomes the
        /// new p2, and one behind that reaches further than p1 becomes the new p1. E.g. p1 (0,0,0),
        /// p2 (10,0,0) and a plane projecting to (12,0,0) give p2 (12,0,0), and the padding then
        /// yields (-2,0,0) to (14,0,0).
        /// </summary>
        protected void ExtendPointsByClippingPlanes(Transform parentXform, 
            RennoTix.DRAVATROProfileInstanceWithClippings extrusion,
            ref XYZ p1, ref XYZ p2)
        {
            int clippingCount = extrusion.CountClippingPlanes();
            XYZ dir = GeomUtils.GetNormalizedVector(p2 - p1);
            XYZ center = (p1 + p2) * 0.5;
            double negExtend = center.DistanceTo(p1);
            double posExtend = center.DistanceTo(p2);

            for (int clippingIndex = 0; clippingIndex < clippingCount; clippingIndex++)
            {
                RennoTix.Plane dravatroPlane = extrusion.GetClippingPlaneAt(clippingIndex);
                XYZ point = parentXform.OfPoint(m_mmToFeet * Convert(dravatroPlane.Origin));
                XYZ normal = parentXform.OfVector(Convert(dravatroPlane.Normal));
                LANRORIX.RevitTools.Plane revitPlane = new LANRORIX.RevitTools.Plane(normal, point);

                XYZ proj = revitPlane.Project(center, dir);
                // The sign of the offset along dir decides which end is affected; a projection
                // exactly at the centre counts as behind it.
                if ((proj - center).DotProduct(dir) > 0.0)
                {
                    double dist = proj.DistanceTo(center);
                    if (dist > posExtend)
                    {
                        posExtend = dist;
                        p2 = proj;
                    }
                }
                else
                {
                    double dist = proj.DistanceTo(center);
                    if (dist > negExtend)
                    {
                        negExtend = dist;
                        p1 = proj;
                    }
                }
            }

            p1 = p1 - dir * 2.0;
            p2 = p2 + dir * 2.0;
        }

        /// <summary>
        /// Fills a column's clipping slots from the extrusion's clipping planes, measured against
        /// the line from startPoint to endPoint. SetClipPlaneParameters removes each slot it uses
        /// from the lists, so TurnClippingPlanesOff afterwards resets only the leftover slots; e.g.
        /// eight slots and two matched planes leave six reset to angle 0 and full length.
        /// </summary>
        protected void SetClipPlanesToColumn(Transform parentXform, 
            RennoTix.DRAVATROProfileInstanceWithClippings extrusion,
            FamilyInstance column, XYZ startPoint, XYZ endPoint, XYZ inner)
        {
            IList<Autodesk.Revit.DB.Parameter> clipAngleParams = new List<Autodesk.Revit.DB.Parameter>();
            IList<Autodesk.Revit.DB.Parameter> clipDistanceParams = new List<Autodesk.Revit.DB.Parameter>();
            collectClippingPlaneParams(column, clipAngleParams, clipDistanceParams);

            int clippingCount = extrusion.CountClippingPlanes();
            XYZ dir = GeomUtils.GetNormalizedVector(endPoint - startPoint);
            double length = startPoint.DistanceTo(endPoint);

            if (clippingCount > 0)
            {
                Autodesk.Revit.DB.Line referenceLine = column.Document.Application.Create.NewLineBound(startPoint, endPoint);
                for (int clippingIndex = 0; clippingIndex < clippingCount; clippingIndex++)
                {
                    RennoTix.Plane dravatroPlane = extrusion.GetClippingPlaneAt(clippingIndex);
                    if (!SetClipPlaneParameters(parentXform, dravatroPlane, referenceLine, clipAngleParams, clipDistanceParams, inner))
                    {
                        System.Windows.Forms.MessageBox.Show("Could not find a matching clip plane");
                    }
                }
            }

            TurnClippingPlanesOff(length, clipAngleParams, clipDistanceParams);
        }

        /// <summary>
        /// Beam counterpart of SetClipPlanesToColumn, measured against the beam's own location line
        /// as set by CreateBeamInstance. Clipping a beam whose location is not a straight line
        /// throws NotSupportedException; without clipping planes, such a beam's slots are reset
        /// with length 0.
        /// </summary>
        protected void SetClipPlanesToBeam(Transform parentXform, RennoTix.DRAVATROProfileInstanceWithClippings extrusion,
            FamilyInstance beam, XYZ inner)
        {
            IList<Autodesk.Revit.DB.Parameter> clipAngleParams = new List<Autodesk.Revit.DB.Parameter>();
            IList<Autodesk.Revit.DB.Parameter> clipDistanceParams = new List<Autodesk.Revit.DB.Parameter>();
            collectClippingPlaneParams(beam, clipAngleParams, clipDistanceParams);

            int clippingCount = extrusion.CountClippingPlanes();
            XYZ dir = null;
            double length = 0.0;

            LocationCurve loc = beam.Location as LocationCurve;
            if (loc != null && loc.Curve is Autodesk.Revit.DB.Line)
            {
                Autodesk.Revit.DB.Line beamLine = loc.Curve as Autodesk.Revit.DB.Line;
                XYZ point1 = beamLine.get_EndPoint(0);
                XYZ point2 = beamLine.get_EndPoint(1);

                dir = GeomUtils.GetNormalizedVector(point2 - point1);
                length = point2.DistanceTo(point1);
            }

            if (clippingCount > 0)
            {
                if (dir == null)
                {
                    throw new System.NotSupportedException("Clipping of curved beams not supported yet!");
                }

                for (int clippingIndex = 0; clippingIndex < clippingCount; clippingIndex++)
                {
                    RennoTix.Plane dravatroPlane = extrusion.GetClippingPlaneAt(clippingIndex);
                    if (!SetClipPlaneParameters(parentXform, dravatroPlane, loc.Curve, clipAngleParams, clipDistanceParams, inner))
                    {
                        System.Windows.Forms.MessageBox.Show("Could not find a matching clip plane");
                    }
                }
            }

            TurnClippingPlanesOff(length, clipAngleParams, clipDistanceParams);
        }

        /// <summary>
        /// Returns the last parameter of the instance whose definition name equals paramName,
        /// compared case-sensitively, or null if there is none.
        /// </summary>
        protected Autodesk.Revit.DB.Parameter getParameter(FamilyInstance instance, string paramName)
        {
            Autodesk.Revit.DB.Parameter param = null;
            foreach (Autodesk.Revit.DB.Parameter p in instance.Parameters)
            {
                if (p.Definition.Name == paramName)
                {
                    param = p;
                }
            }
            return param;
        }

        /// <summary>
        /// Sorts a member's clipping parameters into an angle list and a distance list by
        /// case-insensitive name prefix: StartYClipAngle1, StartYClipAngle2, EndYClipAngle1 and
        /// EndYClipAngle2 for angles, and the matching ClipDist names for distances. The order
        /// follows the instance's parameter iteration, and because these are prefixes, longer names
        /// that begin with them are collected too.
        /// </summary>
        protected void collectClippingPlaneParams(FamilyInstance beam,  
            IList<Autodesk.Revit.DB.Parameter> clipAngleParams, 
            IList<Autodesk.Revit.DB.Parameter> clipDistanceParams)
        {
            foreach (Autodesk.Revit.DB.Parameter p in beam.Parameters)
            {
                string paramName = p.Definition.Name;

                if (paramName.StartsWith("StartYClipAngle1", StringComparison.InvariantCultureIgnoreCase))
                {
                    clipAngleParams.Add(p);
                }
                if (paramName.StartsWith("StartYClipAngle2", StringComparison.InvariantCultureIgnoreCase))
                {
                    clipAngleParams.Add(p);
                }
                if (paramName.StartsWith("EndYClipAngle1", StringComparison.InvariantCultureIgnoreCase))
                {
                    clipAngleParams.Add(p);
                }
                if (paramName.StartsWith("EndYClipAngle2", StringComparison.InvariantCultureIgnoreCase))
                {
                    clipAngleParams.Add(p);
                }
                if (paramName.StartsWith("StartYClipDist1", StringComparison.InvariantCultureIgnoreCase))
                {
                    clipDistanceParams.Add(p);
                }
                if (paramName.StartsWith("StartYClipDist2", StringComparison.InvariantCultureIgnoreCase))
                {
                    clipDistanceParams.Add(p);
                }
                if (paramName.StartsWith("EndYClipDist1", StringComparison.InvariantCultureIgnoreCase))
                {
                    clipDistanceParams.Add(p);
                }
                if (paramName.StartsWith("EndYClipDist2", StringComparison.InvariantCultureIgnoreCase))
                {
                    clipDistanceParams.Add(p);
                }
            }
        }

        /// <summary>
        /// Matches one clipping plane to a free angle and distance slot and sets both. If the
        /// normal is nearly perpendicular to inner (|dot| &lt; 0.001), it picks Y, with the angle
        /// to the member direction about minus inner. Else, if nearly perpendicular to direction ×
        /// inner, it picks Z, with the angle about the direction. Otherwise no slot is set and
        /// false is returned. The distance runs from the curve midpoint to the plane along the
        /// member. A normal that points against the direction selects an End slot, any other a
        /// Start slot.
        /// </summary>
        protected bool SetClipPlaneParameters(Transform parentXform, RennoTix.Plane plane, Autodesk.Revit.DB.Curve beamCurve,
            IList<Autodesk.Revit.DB.Parameter> clipAngleParams, IList<Autodesk.Revit.DB.Parameter> clipDistanceParams, XYZ inner)
        {
            bool success = false;

            Autodesk.Revit.DB.Line beamLine = beamCurve as Autodesk.Revit.DB.Line;
            XYZ point = parentXform.OfPoint(m_mmToFeet * Convert(plane.Origin));
            XYZ normal = GeomUtils.GetNormalizedVector(parentXform.OfVector(Convert(plane.Normal)));
            LANRORIX.RevitTools.Plane revitPlane = new LANRORIX.RevitTools.Plane(normal, point);

            XYZ midPoint = beamLine.Evaluate(0.5, true);
            XYZ dir = GeomUtils.GetNormalizedVector(beamLine.get_EndPoint(1) - beamLine.get_EndPoint(0));
            
            double dotVecInner = normal.DotProduct(dir.CrossProduct(inner));
            double dotInner = normal.DotProduct(inner);

            double angle = 0.0;
            double mag = 1e-3;
            string prefix = null;

            if (Math.Abs(dotInner) < mag)
            {
                prefix = "Y";
                angle = normal.AngleOnPlaneTo(dir, -inner);
            }
            else if (Math.Abs(dotVecInner) < mag)
            {
                prefix = "Z";
                angle = normal.AngleOnPlaneTo(dir.CrossProduct(inner), dir);
            }

            XYZ projected = revitPlane.Project(midPoint, dir);
            double distance = midPoint.DistanceTo(projected);
            string postfix = "Start";

            // Worked cases: a normal equal to the direction gives Y, angle 0, Start, and after
            // negation still 0. A normal opposite the direction gives Y, angle pi, End, and pi
            // minus pi is 0. Both square end cuts therefore get angle 0.
            if (dir.DotProduct(revitPlane.Normal) < 0.0)
            {
                postfix = "End";
                angle = angle - Math.PI;
            }
            else
            {
                angle = -angle;
            }

            // Folds the angle into the range (-pi, pi]; e.g. minus 3pi/2 becomes pi/2.
            if (angle >= Math.PI)
            {
                angle -= 2 * Math.PI;
            }
            if (angle <= -Math.PI)
            {
                angle += 2 * Math.PI;
            }

            if (!String.IsNullOrEmpty(prefix))
            {
                Autodesk.Revit.DB.Parameter angleParameter = null;
                Autodesk.Revit.DB.Parameter distanceParameter = null;

                // The first free angle slot whose name contains both the prefix and Start or End
                // is taken. Its distance partner has the same name with Angle replaced by Dist.
                // Both are set and removed from the lists, so a second plane at the same end takes
                // the other numbered slot.
                foreach (Autodesk.Revit.DB.Parameter param in clipAngleParams)
                {
                    if (param.Definition.Name.Contains(prefix) && param.Definition.Name.Contains(postfix))
                    {
                        angleParameter = param;
                        break;
                    }
                }

                if (angleParameter != null && beamCurve != null && beamCurve is Autodesk.Revit.DB.Line)
                {
                    string postfix2 = angleParameter.Definition.Name.Replace("Angle", "Dist");
                    foreach (Autodesk.Revit.DB.Parameter param in clipDistanceParams)
                    {
                        if (param.Definition.Name.Equals(postfix2))
                        {
                            distanceParameter = param;
                            angleParameter.Set(angle);
                            distanceParameter.Set(distance);
                            clipAngleParams.Remove(angleParameter);
                            clipDistanceParams.Remove(distanceParameter);
                            success = true;
                            break;
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Sets every remaining angle slot to 0 and every remaining distance slot to the member
        /// length, e.g. 12.5 for a 12.5 ft member.
        /// </summary>
        protected void TurnClippingPlanesOff(double beamLength, IList<Autodesk.Revit.DB.Parameter> clipAngleParams, IList<Autodesk.Revit.DB.Parameter> clipDistanceParams)
        {
            foreach (Autodesk.Revit.DB.Parameter param in clipAngleParams)
            {
                param.Set(0);
            }
            foreach (Autodesk.Revit.DB.Parameter param in clipDistanceParams)
            {
                param.Set(beamLength);
            }
        }

        protected Autodesk.Revit.DB.Arc GetCircleCenter(RennoTix.DRAVATROEdge edge, Transform parentXform, Autodesk.Revit.DB.Document document)
        {
            Autodesk.Revit.DB.Arc result = null;

            RennoTix.DRAVATRONode startDravatroNode = edge.GetStartNode();
            RennoTix.DRAVATRONode endDravatroNode = edge.GetEndNode();

            XYZ inner = GeomUtils.GetNormalizedVector(parentXform.OfVector(Convert(edge.Inner)));
            XYZ startPoint = parentXform.OfPoint(m_mmToFeet * (Convert(startDravatroNode.Position) + Convert(edge.StartOffset)));
            XYZ endPoint = parentXform.OfPoint(m_mmToFeet * (Convert(endDravatroNode.Position) + Convert(edge.EndOffset)));
            double bulge = edge.Bulge;
            double bulgeSign = Math.Abs(bulge);
            return result;
        }

        /// <summary>
        /// Builds a mass family for a profile in the system temp folder from the mass template.
        /// Each polyline of the service's test profile type becomes one extrusion form, aligned to
        /// the Bottom and Top reference planes. The family is then loaded, the temp file deleted
        /// and an instance placed whose location point is moved to startPoint. A mass family
        /// already in the document is reused.
        /// </summary>
        protected void ImportMassExtrusion(RennoTix.DRAVATROProfileInstanceWithClippings extrusion,
                                    XYZ startPoint, XYZ endPoint, XYZ profileOffset, XYZ inner, Document document)
        {
            string fileName = GetMassFamilyName(extrusion.ProfileItemNumber);
            Family family = LANRORIX.RevitTools.Utils.FindFamily(document, fileName, BuiltInCategory.OST_Mass);
            if (family == null)
            {
                string temppath = System.IO.Path.GetTempPath();
                string path = System.IO.Path.Combine(temppath, fileName);
                path += ".rfa";

                FileInfo attribs = null;
                // A stale copy from an earlier run is removed first; its read-only flag has to be
                // cleared before FileInfo.Delete can remove it.
                if (File.Exists(path))
                {
                    attribs = new FileInfo(path);
                    attribs.Attributes &= ~FileAttributes.ReadOnly;
                    attribs.Delete();
                }

                System.IO.File.Copy(m_mainMassProfileFamilyFilename, path, true);
                FileInfo copyAttribs = new FileInfo(path);
                copyAttribs.Attributes &= ~FileAttributes.ReadOnly;

                Document familyDocument = null;
                if (document.LoadFamily(path, out family))
                {
                    familyDocument = document.EditFamily(family);
                }

                if (familyDocument != null)
                {
                    ReferencePlane planeBottom = null;
                    ReferencePlane planeTop = null;

                    IList<ReferencePlane> planes = GeomUtils.GetElements<ReferencePlane>(familyDocument);
                    foreach (ReferencePlane plane in planes)
                    {
                        if (plane.Name.Equals("Bottom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            planeBottom = plane;
                        }
                        if (plane.Name.Equals("Top", StringComparison.InvariantCultureIgnoreCase))
                        {
                            planeTop = plane;
                        }
                    }

                    IList<ViewType> preferredViewTypes = new List<ViewType>();
                    preferredViewTypes.Add(ViewType.ThreeD);
                    preferredViewTypes.Add(ViewType.Elevation);
                    preferredViewTypes.Add(ViewType.FloorPlan);

                    RennoTix.DRAVATROProfileType itemNumber = DRAVATRORevitApp.DRAVATROService.DRAVATROServiceClient.GetDRAVATROTestProfileType(extrusion.ProfileItemNumber);

                    int profileCount = itemNumber.Profile.Count();

                    for (int index = 0; index < profileCount; index++)
                    {
                        RennoTix.PolylineWithMaterial pline = itemNumber.Profile.GetPolylineAt(index);
                        // The outline becomes model lines whose references form the profile of the
                        // extrusion form, which is extruded one foot along Z before its bottom and
                        // top faces are aligned.
                        ReferenceArray refArray = ConvertToRefArray(familyDocument, pline, Autodesk.Revit.DB.Transform.Identity);

                        XYZ height = new XYZ(0, 0, 1);
                        Autodesk.Revit.DB.Form extrusionBodyInsertion = familyDocument.FamilyCreate.NewExtrusionForm(true, refArray, height);

                        PlanarFace insertionBottom = GeomUtils.findFace(extrusionBodyInsertion, -planeBottom.Normal);
                        PlanarFace insertionTop = GeomUtils.findFace(extrusionBodyInsertion, planeTop.Normal);

                        Autodesk.Revit.DB.View view3D = GeomUtils.GetViewByDirection(familyDocument, preferredViewTypes, new XYZ(0, 1, 0));

                        familyDocument.FamilyCreate.NewAlignment(view3D, insertionBottom.Reference, planeBottom.Reference);
                        familyDocument.FamilyCreate.NewAlignment(view3D, insertionTop.Reference, planeTop.Reference);
                    }
                    family = familyDocument.LoadFamily(document);
                    familyDocument.Close(false);
                }

                attribs = new FileInfo(path);
                attribs.Attributes &= ~FileAttributes.ReadOnly;
                attribs.Delete();
            }

            if (family != null)
            {
                FamilySymbol symbol = null;

                // Takes the first FamilySymbol the iterator yields.
                FamilySymbolSetIterator iter = family.Symbols.ForwardIterator();
                while (iter.MoveNext())
                {
                    symbol = iter.Current as FamilySymbol;
                    if (symbol != null)
                    {
                        break;
                    }
                }
                XYZ centerXYZ = new XYZ(0, 0, 0);
                XYZ upVector = new XYZ(0, 0, 1);
                FamilyInstance famInstance = document.Create.NewFamilyInstance(centerXYZ, symbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                if (famInstance != null)
                {
                    LocationPoint wallLocation = famInstance.Location as LocationPoint;
                    if (wallLocation != null)
                    {
                        Autodesk.Revit.DB.XYZ orient = document.Application.Create.NewXYZ(startPoint);
                        wallLocation.Point = orient;
                    }
                }
            }
        }

        /// <summary>
        /// The point and vector conversions copy the components unchanged; callers multiply
        /// positions by m_mmToFeet and normalize directions themselves.
        /// </summary>
        protected XYZ Convert(RennoTix.Point3d pt)
        {
            return new XYZ(pt.X, pt.Y, pt.Z);
        }

        protected XYZ Convert(RennoTix.Vector3d vec)
        {
            return new XYZ(vec.X, vec.Y, vec.Z);
        }

        /// <summary>
        /// The placement origin is scaled from millimetres to feet, and each axis is normalized on
        /// its own, with no check that they are orthogonal; e.g. origin (3048,0,0) becomes (10,0,0)
        /// ft.
        /// </summary>
        protected Transform Convert(RennoTix.Placement3d placement)
        {
            Transform t = new Transform(Transform.Identity);
            t.Origin = m_mmToFeet * Convert(placement.Origin);
            t.BasisX = GeomUtils.GetNormalizedVector(Convert(placement.XAxis));
            t.BasisY = GeomUtils.GetNormalizedVector(Convert(placement.YAxis));
            t.BasisZ = GeomUtils.GetNormalizedVector(Convert(placement.ZAxis));
            return t;
        }

        protected CurveArrArray Convert(Document revitDoc, RennoTix.Polyline3d pline)
        {
            return Convert(revitDoc, pline, Autodesk.Revit.DB.Transform.Identity);
        }

        /// <summary>
        /// Splits the polyline into its outer boundary and its holes via GetBoundaryAndHoles and
        /// converts each with ConvertLoop. Loops that come back null, those with fewer than two
        /// nodes, are left out, and an empty polyline yields an empty array.
        /// </summary>
        protected CurveArrArray Convert(Document revitDoc, RennoTix.Polyline3d pline, Transform xform)
        {
            CurveArrArray arr = new CurveArrArray();
            int nodeCount = pline.Count();
            if (nodeCount > 0)
            {
                List<RennoTix.Polyline3d> boundaryAndHoles = pline.GetBoundaryAndHoles();

                for (int index = 0; index < boundaryAndHoles.Count; index++)
                {
                    CurveArray loop = ConvertLoop(revitDoc, boundaryAndHoles[index], xform);
                    if (loop != null)
                    {
                        arr.Append(loop);
                    }
                }
            }

            return arr;
        }

        /// <summary>
        /// Converts one loop into Revit curves in feet, on the plane that xform makes of the XY
        /// plane, projecting every point onto it. The bulge stored with a point shapes the curve to
        /// the next point: straight when its magnitude is at most 1e-7, otherwise an arc. Curves
        /// that are too short are skipped without advancing the start point. A closed loop wraps
        /// from its last point back to the first.
        /// </summary>
        protected CurveArray ConvertLoop(Document revitDoc, RennoTix.Polyline3d pline, Transform xform)
        {
            CurveArray arr = null;
            XYZ s = null;
            XYZ last = null;
            string corrText = "ConvertLoop";
            int countNodes = pline.Count();
            if (countNodes > 1)
            {
                // The base plane is xform's image of the XY plane through its origin; projecting
                // onto it flattens any deviation out of that plane.
                XYZ normal = xform.OfVector(XYZ.BasisZ);
                XYZ pos = xform.OfPoint(XYZ.Zero);
                LANRORIX.RevitTools.Plane basePlane = new LANRORIX.RevitTools.Plane(normal, pos);

                arr = new CurveArray();
                // Segment 0's point starts the loop and is kept in s so the loop can be closed
                // later.
                XYZ p = xform.OfPoint(m_mmToFeet * Convert(pline.GetSegmentAt(0).Point));
                p = basePlane.Project(p);
                s = p;

                corrText = "TraverseSegments";
                double CurrentBulge = pline.GetSegmentAt(0).Buldge;
                for (int ind = 0; ind < countNodes; ind++)
                {
                    if (ind == countNodes - 1 && !pline.IsClosed)
                    {
                        break;
                    }
                    // For a closed loop the final step targets segment 0, which closes the ring;
                    // an open loop stops one step earlier.
                    RennoTix.Segment3d seg = pline.GetSegmentAt(ind == (countNodes - 1) ? 0 : (ind + 1));

                    XYZ next = xform.OfPoint(m_mmToFeet * Convert(seg.Point));
                    next = basePlane.Project(next);
                    if (Math.Abs(CurrentBulge) > 1e-7)
                    {
                        // The third point handed to NewArc is the chord midpoint plus (chord ×
                        // normal) times half the bulge; e.g. p (0,0,0), next (2,0,0), normal Z and
                        // bulge 1 give (1,-1,0), while bulge -1 gives (1,1,0).
                        XYZ dir = next - p;
                        XYZ pdir = dir.CrossProduct(normal);
                        XYZ midpoint = (p + next) * 0.5;
                        XYZ center = midpoint + pdir * 0.5 * CurrentBulge;
                        double chord = p.DistanceTo(next);
                        double r = p.DistanceTo(center);
                        try
                        {
                            corrText = "Cannot create arc";
                            Autodesk.Revit.DB.Arc revitArc = revitDoc.Application.Create.NewArc(p, next, center);
                            // A too short arc is dropped, but its bulge is still replaced below by
                            // the bulge of the next point.
                            if (chord > m_minLen || revitArc.ApproximateLength > m_minLen)
                            {
                                arr.Append(revitArc);
                                p = next;
                                last = next;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(corrText);
                            DRAVATRORevitApp.Show(ex);
                        }
                        CurrentBulge = seg.Buldge;
                    }
                    else
                    {
                        double length = p.DistanceTo(next);
                        // A short line is skipped while p stays put, so the next line starts from
                        // the last accepted point and bridges the gap.
                        if (length > m_minLen)
                        {
                            try
                            {
                                corrText = String.Format("Cannot create line of length {0}", length);
                                Autodesk.Revit.DB.Line revitLine = revitDoc.Application.Create.NewLineBound(p, next);
                                corrText = "Cannot append segment to loop";
                                arr.Append(revitLine);
                                p = next;
                                last = next;
                            } 
                            catch (Exception ex)
                            {
                                MessageBox.Show(corrText);
                                DRAVATRORevitApp.Show(ex);
                            }
                        }
                        CurrentBulge = seg.Buldge;
                    }
                }
            }

            // If skipped pieces left a closed loop open, the last curve, when it is a line, is
            // rebuilt from its start to the loop's first point; a final arc is kept as it is.
            if ((pline.IsClosed) && (!s.IsAlmostEqualTo(last)))
            {
                Autodesk.Revit.DB.Curve lastCurve = arr[arr.Size - 1];
                Autodesk.Revit.DB.Line lastLine = lastCurve as Autodesk.Revit.DB.Line;
                if (lastLine != null)
                {
                    XYZ lastpoint = lastLine.get_EndPoint(0);
                    lastLine = revitDoc.Application.Create.NewLineBound(lastpoint, s);
                    arr[arr.Size - 1] = lastLine;
                }
            }

            return arr;
        }

        /// <summary>
        /// Builds a closed ring of model lines through every point, converted to feet and
        /// transformed, ignoring bulges. Returns the references of their geometry curves for use by
        /// an extrusion form.
        /// </summary>
        protected ReferenceArray ConvertToRefArray(Document familyDocument, RennoTix.Polyline3d pline, Transform xform)
        {
            ReferenceArray arr = new ReferenceArray();

            XYZ normal = new XYZ(0.0, 0.0, 1.0);

            CurveArray curveArray = new CurveArray();
            int nodeCount = pline.Count();
            for (int pt = 0; pt < nodeCount; pt++)
            {
                RennoTix.Segment3d p = pline.GetSegmentAt(pt);
                RennoTix.Segment3d q = pline.GetSegmentAt(pt == (nodeCount - 1) ? 0 : (pt + 1));

                XYZ pRev = xform.OfPoint(m_mmToFeet * Convert(p.Point));
                XYZ qRev = xform.OfPoint(m_mmToFeet * Convert(q.Point));

                ModelCurve model = LANRORIX.RevitTools.FormUtils.MakeLine(familyDocument, pRev, qRev);
                arr.Append(model.GeometryCurve.Reference);
            }
            return arr;
        }

        /// <summary>
        /// DRAVATRO colour channels are fractions from 0 to 1, scaled to bytes with halves rounded
        /// to even; e.g. 0.5 gives 127.5, which rounds to 128, and 1.0 gives 255.
        /// </summary>
        protected Color Convert(RennoTix.DRAVATROColor color)
        {
            byte red = (byte)Math.Round(color.Red * 255.0);
            byte green = (byte)Math.Round(color.Green * 255.0);
            byte blue = (byte)Math.Round(color.Blue * 255.0);
            return new Autodesk.Revit.DB.Color(red, green, blue);
        }

        /// <summary>
        /// Finds or creates the Revit material for a layer, named by the mapping entry for the
        /// layer key. DefaultMaterial, or having no mapping at all, falls back to the prefixed,
        /// sanitized DRAVATRO name. A material of that name already in the document is reused.
        /// Otherwise one is created with the DRAVATRO colour and no transparency: as Glass when the
        /// type is glass in any letter case, and as Other otherwise.
        /// </summary>
        protected Autodesk.Revit.DB.Material Convert(Autodesk.Revit.DB.Document document, RennoTix.DRAVATROMaterialLayer material)
        {
            string key = MaterialMapping.LayerMaterialKey(material);

            string revitMaterialName = m_materialMapping != null ? m_materialMapping.GetEntry(key) : "DefaultMaterial";
            if (revitMaterialName == "DefaultMaterial")
            {
                string materialName = GetRevitMaterialName(material.MaterialName);
                revitMaterialName = String.Format("{0}{1}", c_materialPrefix, materialName);
            }
           
            Autodesk.Revit.DB.Material revitMaterial = document.Settings.Materials[revitMaterialName];
            if (revitMaterial == null)
            {
                // create new material according to DRAVATRO material
                int transparency = 0;
                MaterialType materialType = MaterialType.Other;
                if (material.MaterialType.Equals("glass", StringComparison.InvariantCultureIgnoreCase))
                {
                    materialType = MaterialType.Glass;
                }
                Autodesk.Revit.DB.Color revitColor = Convert(material.MaterialColor);
                revitMaterial = CreateMaterial(document, revitMaterialName, materialType, revitColor, transparency);
            }

            return revitMaterial;
        }

        /// <summary>
        /// Same as the layer overload, but the mapping key also includes the profile item number,
        /// so one DRAVATRO material can map to different Revit materials per profile.
        /// </summary>
        protected Autodesk.Revit.DB.Material Convert(Autodesk.Revit.DB.Document document, RennoTix.DRAVATROMaterial material, string itemNumber)
        {
            string key = MaterialMapping.ProfileMaterialKey(material, itemNumber);

            string revitMaterialName = m_materialMapping != null ? m_materialMapping.GetEntry(key) : "DefaultMaterial";
            if (revitMaterialName == "DefaultMaterial")
            {
                string materialName = GetRevitMaterialName(material.MaterialName);
                revitMaterialName = String.Format("{0}{1}", c_materialPrefix, materialName);
            }

            Autodesk.Revit.DB.Material revitMaterial = document.Settings.Materials[revitMaterialName];
            if (revitMaterial == null)
            {
                int transparency = 0;
                MaterialType materialType = MaterialType.Other;
                if (material.MaterialType.Equals("glass", StringComparison.InvariantCultureIgnoreCase))
                {
                    materialType = MaterialType.Glass;
                }
                Autodesk.Revit.DB.Color revitColor = Convert(material.MaterialColor);
                revitMaterial = CreateMaterial(document, revitMaterialName, materialType, revitColor, transparency);
            }

            return revitMaterial;
        }

        /// <summary>
        /// Copies a material by name from one document to another when the target lacks it. The
        /// target is added with the source's subtype (Concrete, Generic, Other, Steel or Wood) and
        /// receives that subtype's structural values. Then the colours are copied, the cut and
        /// surface patterns are looked up by name in the target (null where the target has no
        /// pattern of that name), and glow, shininess, smoothness and transparency are copied.
        /// </summary>
        private bool CopyMaterialIfNotExisting(Autodesk.Revit.DB.Document sourceDocument, Autodesk.Revit.DB.Document targetDocument, string materialName)
        {
            bool success = false;
            Autodesk.Revit.DB.Material targetMaterial = targetDocument.Settings.Materials[materialName];
            if (targetMaterial == null)
            {
                Autodesk.Revit.DB.Material sourceMaterial = sourceDocument.Settings.Materials[materialName];
                if (sourceMaterial != null)
                {
                    if (sourceMaterial is Autodesk.Revit.DB.MaterialConcrete)
                    {
                        Autodesk.Revit.DB.MaterialConcrete tm = targetDocument.Settings.Materials.AddConcrete(materialName);
                        Autodesk.Revit.DB.MaterialConcrete cm = sourceMaterial as Autodesk.Revit.DB.MaterialConcrete;
                        tm.Behavior = cm.Behavior;
                        tm.ConcreteCompression = cm.ConcreteCompression;
                        tm.DampingRatio = cm.DampingRatio;
                        tm.LightWeight = cm.LightWeight;
                        tm.PoissonModulusX = cm.PoissonModulusX;
                        tm.PoissonModulusY = cm.PoissonModulusY;
                        tm.PoissonModulusZ = cm.PoissonModulusZ;
                        tm.ShearModulusX = cm.ShearModulusX;
                        tm.ShearModulusY = cm.ShearModulusY;
                        tm.ShearModulusZ = cm.ShearModulusZ;
                        tm.ShearStrengthReduction = cm.ShearStrengthReduction;
                        tm.ThermalExpansionCoefficientX = cm.ThermalExpansionCoefficientX;
                        tm.ThermalExpansionCoefficientY = cm.ThermalExpansionCoefficientY;
                        tm.ThermalExpansionCoefficientZ = cm.ThermalExpansionCoefficientZ;
                        tm.UnitWeight = cm.UnitWeight;
                        tm.YoungModulusX = cm.YoungModulusX;
                        tm.YoungModulusY = cm.YoungModulusY;
                        tm.YoungModulusZ = cm.YoungModulusZ;

                        targetMaterial = tm;
                    }
                    else if (sourceMaterial is Autodesk.Revit.DB.MaterialGeneric)
                    {
                        Autodesk.Revit.DB.MaterialGeneric tm = targetDocument.Settings.Materials.AddGeneric(materialName);
                        Autodesk.Revit.DB.MaterialGeneric cm = sourceMaterial as Autodesk.Revit.DB.MaterialGeneric;
                        tm.Behavior = cm.Behavior;
                        tm.DampingRatio = cm.DampingRatio;
                        tm.MinimumYieldStress = cm.MinimumYieldStress;
                        tm.PoissonModulusX = cm.PoissonModulusX;
                        tm.PoissonModulusY = cm.PoissonModulusY;
                        tm.PoissonModulusZ = cm.PoissonModulusZ;
                        tm.ReductionFactor = cm.ReductionFactor;
                        tm.ShearModulusX = cm.ShearModulusX;
                        tm.ShearModulusY = cm.ShearModulusY;
                        tm.ShearModulusZ = cm.ShearModulusZ;
                        tm.ThermalExpansionCoefficientX = cm.ThermalExpansionCoefficientX;
                        tm.ThermalExpansionCoefficientY = cm.ThermalExpansionCoefficientY;
                        tm.ThermalExpansionCoefficientZ = cm.ThermalExpansionCoefficientZ;
                        tm.UnitWeight = cm.UnitWeight;
                        tm.YoungModulusX = cm.YoungModulusX;
                        tm.YoungModulusY = cm.YoungModulusY;
                        tm.YoungModulusZ = cm.YoungModulusZ;

                        targetMaterial = tm;
                    }
                    else if (sourceMaterial is Autodesk.Revit.DB.MaterialOther)
                    {
                        Autodesk.Revit.DB.MaterialOther tm = targetDocument.Settings.Materials.AddOther(materialName);

                        targetMaterial = tm;
                    }
                    else if (sourceMaterial is Autodesk.Revit.DB.MaterialSteel)
                    {
                        Autodesk.Revit.DB.MaterialSteel tm = targetDocument.Settings.Materials.AddSteel(materialName);
                        Autodesk.Revit.DB.MaterialSteel cm = sourceMaterial as Autodesk.Revit.DB.MaterialSteel;
                        tm.Behavior = cm.Behavior;
                        tm.DampingRatio = cm.DampingRatio;
                        tm.MinimumTensileStrength = cm.MinimumTensileStrength;
                        tm.MinimumYieldStress = cm.MinimumYieldStress;
                        tm.PoissonModulusX = cm.PoissonModulusX;
                        tm.PoissonModulusY = cm.PoissonModulusY;
                        tm.PoissonModulusZ = cm.PoissonModulusZ;
                        tm.ReductionFactor = cm.ReductionFactor;
                        tm.ShearModulusX = cm.ShearModulusX;
                        tm.ShearModulusY = cm.ShearModulusY;
                        tm.ShearModulusZ = cm.ShearModulusZ;
                        tm.ThermalExpansionCoefficientX = cm.ThermalExpansionCoefficientX;
                        tm.ThermalExpansionCoefficientY = cm.ThermalExpansionCoefficientY;
                        tm.ThermalExpansionCoefficientZ = cm.ThermalExpansionCoefficientZ;
                        tm.UnitWeight = cm.UnitWeight;
                        tm.YoungModulusX = cm.YoungModulusX;
                        tm.YoungModulusY = cm.YoungModulusY;
                        tm.YoungModulusZ = cm.YoungModulusZ;

                        targetMaterial = tm;
                    }
                    else if (sourceMaterial is Autodesk.Revit.DB.MaterialWood)
                    {
                        Autodesk.Revit.DB.MaterialWood tm = targetDocument.Settings.Materials.AddWood(materialName);
                        Autodesk.Revit.DB.MaterialWood cm = sourceMaterial as Autodesk.Revit.DB.MaterialWood;
                        tm.Bending = cm.Bending;
                        tm.CompressionParallel = cm.CompressionParallel;
                        tm.CompressionPerpendicular = cm.CompressionPerpendicular;
                        tm.Grade = cm.Grade;
                        tm.PoissonModulus = cm.PoissonModulus;
                        tm.ShearModulus = cm.ShearModulus;
                        tm.ShearParallel = cm.ShearParallel;
                        tm.ShearPerpendicular = cm.ShearPerpendicular;
                        tm.Species = cm.Species;
                        tm.ThermalExpansionCoefficient = cm.ThermalExpansionCoefficient;
                        tm.UnitWeight = cm.UnitWeight;
                        tm.YoungModulus = cm.YoungModulus;

                        targetMaterial = tm;
                    }

                    targetMaterial.Color = new Autodesk.Revit.DB.Color(sourceMaterial.Color.Red, 
                        sourceMaterial.Color.Green, 
                        sourceMaterial.Color.Blue);

                    targetMaterial.CutPatternColor = new Autodesk.Revit.DB.Color(sourceMaterial.CutPatternColor.Red,
                        sourceMaterial.CutPatternColor.Green,
                        sourceMaterial.CutPatternColor.Blue);

                    if (sourceMaterial.CutPattern != null)
                    {
                        targetMaterial.CutPattern = GetFillPattern(targetDocument, sourceMaterial.CutPattern.Name);
                    }
                    else
                    {
                        targetMaterial.CutPattern = null;
                    }
                    targetMaterial.SurfacePatternColor = new Autodesk.Revit.DB.Color(sourceMaterial.SurfacePatternColor.Red,
                        sourceMaterial.SurfacePatternColor.Green,
                        sourceMaterial.SurfacePatternColor.Blue);

                    if (sourceMaterial.SurfacePattern != null)
                    {
                        targetMaterial.SurfacePattern = GetFillPattern(targetDocument, sourceMaterial.SurfacePattern.Name);
                    }
                    else
                    {
                        targetMaterial.SurfacePattern = null;
                    }

                    targetMaterial.Glow = sourceMaterial.Glow;
                    targetMaterial.Shininess = sourceMaterial.Shininess;
                    targetMaterial.Smoothness = sourceMaterial.Smoothness;
                    targetMaterial.Transparency = sourceMaterial.Transparency;

                    var renderAppearance = targetMaterial.RenderAppearance;
                }
            }
            return success;
        }

        /// <summary>
        /// Linear search for the first fill pattern with exactly that name; returns null when none
        /// matches.
        /// </summary>
        private Autodesk.Revit.DB.FillPattern GetFillPattern(Autodesk.Revit.DB.Document doc, string patternName)
        {
            Autodesk.Revit.DB.FillPatternSet fillPatterns = doc.Settings.FillPatterns;
            foreach (Autodesk.Revit.DB.FillPattern pattern in fillPatterns)
            {
                if (pattern.Name == patternName)
                {
                    return pattern;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the converted material to the element's material parameter. Elements without
        /// MATERIAL_ID_PARAM are left unchanged.
        /// </summary>
        protected void SetLayerMaterial(Autodesk.Revit.DB.Element entity, RennoTix.DRAVATROMaterialLayer material)
        {
            Autodesk.Revit.DB.Material revitMaterial = Convert(entity.Document, material);
            if (revitMaterial != null)
            {
                Autodesk.Revit.DB.Parameter param = entity.get_Parameter(BuiltInParameter.MATERIAL_ID_PARAM);
                if (param != null)
                {
                    param.Set(revitMaterial.Id);
                }
            }
        }

        /// <summary>
        /// Profile counterpart of SetLayerMaterial, used on each profile extrusion with the item
        /// number as part of the mapping key.
        /// </summary>
        protected void SetProfileMaterial(Autodesk.Revit.DB.Element entity, RennoTix.DRAVATROMaterial material, string itemNumber)
        {
            Autodesk.Revit.DB.Material revitMaterial = Convert(entity.Document, material, itemNumber);
            if (revitMaterial != null)
            {
                Autodesk.Revit.DB.Parameter param = entity.get_Parameter(BuiltInParameter.MATERIAL_ID_PARAM);
                if (param != null)
                {
                    param.Set(revitMaterial.Id);
                }
            }
        }

        /// <summary>
        /// Detail-level visibility for profile geometry. Fine geometry shows only at fine detail.
        /// Other geometry shows at coarse and medium, and at fine only when fine import is off;
        /// with fine import on, the fine layer takes its place there. Front, side and top views
        /// always show it, and plan cuts never do.
        /// </summary>
        private FamilyElementVisibility CreateVisibility(bool fine)
        {
            FamilyElementVisibility var = new FamilyElementVisibility(FamilyElementVisibilityType.Model);
            var.IsShownInCoarse = !fine;
            var.IsShownInFine = fine || (!m_importFineRepresentation);
            var.IsShownInMedium = !fine;
            var.IsShownInFrontBack = true;
            var.IsShownInLeftRight = true;
            var.IsShownInPlanRCPCut = false;
            var.IsShownInTopBottom = true;
            return var;
        }

        /// <summary>
        /// Adds a material of the chosen subtype under name and sets its colour and transparency.
        /// An exception from the Add call is reported to the user as an illegal material name.
        /// </summary>
        protected Autodesk.Revit.DB.Material CreateMaterial(Autodesk.Revit.DB.Document doc, string name, MaterialType materialType, Autodesk.Revit.DB.Color color, int transparency)
        {
            Autodesk.Revit.DB.Material material = null;
            try
            {
                switch (materialType)
                {
                    case MaterialType.Other:
                        material = doc.Settings.Materials.AddOther(name);
                        break;
                    case MaterialType.Concrete:
                        material = doc.Settings.Materials.AddConcrete(name);
                        break;
                    case MaterialType.Generic:
                        material = doc.Settings.Materials.AddGeneric(name);
                        break;
                    case MaterialType.Steel:
                        material = doc.Settings.Materials.AddSteel(name);
                        break;
                    case MaterialType.Wood:
                        material = doc.Settings.Materials.AddWood(name);
                        break;
                    default:
                        material = doc.Settings.Materials.AddOther(name);
                        break;
                }
            }
            catch (SystemException)
            {
                MessageBox.Show(name, "Illegal Material name");
            }

            material.Color = new Autodesk.Revit.DB.Color(color.Red, color.Green, color.Blue);
            material.Transparency = transparency;

            return material;
        }

        /// <summary>
        /// Resolves all template paths once per instance; an empty main profile template path marks
        /// that this has not happened yet. g_applicationPath becomes the folder of the executing
        /// assembly, the .rft templates are expected directly in it, and the .rfa templates in its
        /// Families subfolder.
        /// </summary>
        protected void UpdateFamilyTemplateNames(Document revitDoc)
        {
            if (String.IsNullOrEmpty(m_mainProfileFamilyTemplate))
            {
                g_applicationPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string families = System.IO.Path.Combine(g_applicationPath, "Families");
                m_mainProfileFamilyTemplate = System.IO.Path.Combine(g_applicationPath, c_defaultMainProfileFamilyTemplate);
                m_profileFamilyTemplate = System.IO.Path.Combine(g_applicationPath, c_defaultProfileFamilyTemplate);
                m_mainProfileBeamFamilyFilename = System.IO.Path.Combine(families, c_defaultMainProfileBeamFamilyFilename);
                m_mainProfileColumnFamilyFilename = System.IO.Path.Combine(families, c_defaultMainProfileColumnFamilyFilename);
                m_mainMassProfileFamilyFilename = System.IO.Path.Combine(families, c_defaultMainMassProfileFamilyFilename);
                m_profileBeamFamilyFilename = System.IO.Path.Combine(families, c_defaultProfileBeamFamilyFilename);
                m_profileColumnFamilyFilename = System.IO.Path.Combine(families, c_defaultProfileColumnFamilyFilename);
                m_constructionFamilyFilename = System.IO.Path.Combine(families, c_defaultConstructionFamilyFilename);
                m_windowFamilyFilename = System.IO.Path.Combine(families, c_defaultWindowFamilyFilename);
                m_doorFamilyFilename = System.IO.Path.Combine(families, c_defaultDoorFamilyFilename);
                m_faceBasedPlacementFilename = System.IO.Path.Combine(families, c_defaultFaceBasedPlacementFilename);
                m_fillerFamilyFilename = System.IO.Path.Combine(families, c_defaultFillerFamilyFilename);
                m_rectangularFillerFamilyFilename = System.IO.Path.Combine(families, c_defaultRectangularFillerFamilyFilename);

            }
        }

        /// <summary>
        /// Replaces every character that is not a letter or digit with an underscore, all
        /// occurrences of that character at once, so the length is unchanged. E.g. Steel S235/JR
        /// becomes Steel_S235_JR.
        /// </summary>
        protected string GetRevitMaterialName(string rawName)
        {
            string materialName = rawName;
            for (int i = 0; i < materialName.Length; i++)
            {
                if (!char.IsLetterOrDigit(materialName[i]))
                {
                    materialName = materialName.Replace(materialName[i], '_');
                }
            }
            return materialName;
        }

        /// <summary>
        /// The name builders add a prefix to an id and turn commas, slashes and backslashes into
        /// underscores; other characters pass unchanged. E.g. id 12/3,4 gives DRAVATRO_Door_12_3_4.
        /// </summary>
        protected string GetDoorFamilyName(string constructionId)
        {
            string name = "DRAVATRO_Door_";
            name += constructionId;
            name = name.Replace(",", "_");
            name = name.Replace("/", "_");
            name = name.Replace("\\", "_");
            return name;
        }

        /// <summary>
        /// Name of the window family. It is also the .rfa file name in DRAVATRO_Constructions and
        /// the key recorded for a failed build.
        /// </summary>
        protected string GetWindowFamilyName(string constructionId)
        {
            string name = "DRAVATRO_Window_";
            name += constructionId;
            name = name.Replace(",", "_");
            name = name.Replace("/", "_");
            name = name.Replace("\\", "_");
            return name;
        }

        /// <summary>
        /// Name of the construction family, also used for its saved and temporary .rfa files.
        /// </summary>
        protected string GetConstructionFamilyName(string constructionId)
        {
            string name = "DRAVATRO_Constr_";
            name += constructionId;
            name = name.Replace(",", "_");
            name = name.Replace("/", "_");
            name = name.Replace("\\", "_");
            return name;
        }

        /// <summary>
        /// Profile family name, with C for columns and B for beams; e.g. item A-100/2 as a beam
        /// gives DRAVATRO_B_A-100_2. CreateNewBeamFamilyFile always asks for the beam form.
        /// </summary>
        protected string GetFamilyName(string profileItemNumber, bool isColumn)
        {
            string name = String.Format(isColumn ? "DRAVATRO_C_{0}" : "DRAVATRO_B_{0}", profileItemNumber);
            name = name.Replace(",", "_");
            name = name.Replace("/", "_");
            name = name.Replace("\\", "_");
            return name;
        }

        /// <summary>
        /// Mass family name, with no column or beam marker.
        /// </summary>
        protected string GetMassFamilyName(string profileItemNumber)
        {
            string name = String.Format("DRAVATRO_{0}", profileItemNumber);
            name = name.Replace(",", "_");
            name = name.Replace("/", "_");
            name = name.Replace("\\", "_");
            return name;
        }

        /// <summary>
        /// All rectangular fillers share one family name. A free-form filler is named after its
        /// LocalId alone, without a DRAVATRO prefix.
        /// </summary>
        protected string GetFillerFamilyName(RennoTix.DRAVATROFiller filler, bool isRectangular)
        {
            string name;
            if (isRectangular)
            {
                name = "DRAVATRO_RectangularFiller";
            }
            else
            {
                name = filler.LocalId;
                name = name.Replace(",", "_");
                name = name.Replace("/", "_");
                name = name.Replace("\\", "_");
            }
            return name;
        }

        /// <summary>
        /// Decides whether a profile polyline can form a section. More than three points always
        /// can, and none never can. With one to three points it needs a bulge on the first segment
        /// or, with exactly two points, on the second. E.g. three straight points fail, while two
        /// points with a bulged second segment pass.
        /// </summary>
        protected bool PlineValid(RennoTix.Polyline3d pline)
        {
            if (pline.Count() > 3)
            {
                return true;
            }
            else if (pline.Count() < 1)
            {
                return false;
            }
            else
            {
                if (Math.Abs(pline.GetSegmentAt(0).Buldge) > 1e-7)
                {
                    return true;
                }
                if (pline.Count() == 2 && Math.Abs(pline.GetSegmentAt(1).Buldge) > 1e-7)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
