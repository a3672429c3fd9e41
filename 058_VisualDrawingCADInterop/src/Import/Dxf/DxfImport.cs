using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.CADInterop.Import.Forms;
using VisualDrawing.CADInterop.Import.Interfaces;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace VisualDrawing.CADInterop.Import.Dxf
{
    /// <summary>
    /// This class uses the .dxf file directly.
    /// </summary>
    [Obsolete("Use classes in namespace: VisualDrawing.CADInterop.Import.Dxf2 instead")]
    public class DxfImport : ImportBase
    {
        /// <summary>
        /// Versions the importer distinguishes. ReadVersion sets mVersion from the version header
        /// value. The block, insert and group-scan readers branch on R12 versus the AC2000 to
        /// AC2010 values. Read stops before any scan when the header maps to R13, because
        /// ReadVersion returns false for those values.
        /// </summary>
        private enum Version
        {
            R12, R13, R14, AC2000, AC2004, AC2007, AC2010
        }

        /// <summary>
        /// Arc edge of a hatch boundary, filled by HatchModule from codes 10/20 (centre), 40, 50,
        /// 51 and 73 after a 72 pair with value 2. CreateHatchArc passes only the centre and the
        /// direction flag on. The arc's ends come from the neighbouring boundary vertices.
        /// </summary>
        private class Arc
        {
            internal double CenterX, CenterY, Radius, StartAngle, EndAngle;
            internal int IsCounterClockwise;

            public Arc()
            {
            }
        }

        /// <summary>
        /// Per-name entry in mBlocks. isGroup is true only for entries made from a GROUP object
        /// during the AC2000-style scan, and CreateGroups builds database groups only for those.
        /// The base point is subtracted from an INSERT's position in InsertModule.
        /// </summary>
        private struct Block
        {
            public bool isGroup;
            public double basePointX, basePointY;
        }

        // reads the .dxf file
        private StreamReader mFileReader;
        /// <summary>
        /// Underlying stream of mFileReader. Every pass ends by seeking this stream back to zero,
        /// and the reader's buffered text has to be discarded each time so that the reader follows
        /// the seek.
        /// </summary>
        private System.IO.FileStream mFile;
        /// <summary>
        /// Entity modules only build elements while this is true. The constructor sets it.
        /// </summary>
        private bool mImport;
        private decimal dotCheck, commaCheck;

        private VisualDrawingDatabase mDrawing;
        private VisualDrawingDevice mDevice;
        /// <summary>
        /// Name of the block definition being read. Every entity module copies it as its default
        /// owner, so an entity read while it is non-empty is stored in that block's list instead of
        /// going to the output. ReadBlocks clears it after the BLOCKS section so that top-level
        /// entities are not attributed to the last block.
        /// </summary>
        private string mActualBlockName = string.Empty;
        private Version mVersion = Version.AC2000;
        /// <summary>
        /// True while ReadEntities runs. AddBlockToDatabase emits placed block copies to the output
        /// only in this phase. In any other phase it writes the transformed copy back into
        /// mElementsByGroupName.
        /// </summary>
        private bool mReadingSectionEntities;
        /// <summary>
        /// True during the block-scan passes. Entity modules append owned elements to
        /// mElementsByGroupName only while it is set. ReadBlockEntities dispatches entity types
        /// only when it is set and handles INSERT only when it is clear.
        /// </summary>
        private bool mScanningBlocks;
        private string mFileName = string.Empty;
        /// <summary>
        /// Elements collected per block or group name during the scan. A name must be a key here
        /// before an entity records it as owner, because the modules index this dictionary directly
        /// when they store an element.
        /// </summary>
        private Dictionary<string, List<VisualDrawingElement>> mElementsByGroupName = new Dictionary<string, List<VisualDrawingElement>>();
        /// <summary>
        /// Maps each handle given by code 331 in a block record to that record's name. BlockModule
        /// stops reading a definition whose code 2 name is not among these values.
        /// </summary>
        private Dictionary<string, string> mBlockRefs = new Dictionary<string, string>();
        /// <summary>
        /// Block record handle to block name. It is filled only for records whose code 340 value is
        /// "0". GetOwnerHandler resolves an entity's 330 owner handle through it, and CreateGroups
        /// skips every name that appears as a value here.
        /// </summary>
        private Dictionary<string, string> mBlockIdsWithNames = new Dictionary<string, string>();
        private Dictionary<string, VisualDrawingElementList> mInserts = new Dictionary<string, VisualDrawingElementList>();
        /// <summary>
        /// Groups built for INSERTs nested inside another block definition, keyed by the enclosing
        /// block's name. When that enclosing block is later inserted at top level, each listed
        /// group is copied and transformed with it.
        /// </summary>
        private Dictionary<string, List<VisualDrawingGroup>> mGroupsWithParentGroupName = new Dictionary<string, List<VisualDrawingGroup>>();

        /// <summary>
        /// blocks with insert element group names:
        /// </summary>
        private Dictionary<string, Block> mBlocks = new Dictionary<string, Block>();
        /// <summary>
        /// Layers read from the LAYER table, with their hidden and frozen flags. AddLayerToDatabase
        /// creates a database layer only for names found here, and ShowHideLayers reads the flags
        /// after the import.
        /// </summary>
        private Dictionary<string, DxfLayer> mDxfLayers = new Dictionary<string, DxfLayer>();

        /// <summary>
        /// Output list used when AddToDatabase is false. Created with false, like every temporary
        /// list in this class. DeleteHatchPolylines also removes elements from it.
        /// </summary>
        private VisualDrawingElementList mElements = new VisualDrawingElementList(false);
        private List<VisualDrawingGroup> mImportedGroups = new List<VisualDrawingGroup>();

        /// <summary>
        /// Scale of the INSERT being placed. InsertModule overwrites it right before each
        /// AddBlockToDatabase call. That call uses it both for scaling and for the test that
        /// reflects the rotation of a mirrored insert.
        /// </summary>
        private Matrix3x3 mScale = Matrix3x3.Identity;
        /// <summary>
        /// Set only around the final ReadSections pass, so the scan passes do not report progress.
        /// </summary>
        private bool mReportProgress;
        private BackgroundWorker mWorker;
        /// <summary>
        /// Lines consumed so far in the final pass. GetLineCouple adds 2 for each pair it reads.
        /// </summary>
        private int mCurrentLineNr = 1;
        /// <summary>
        /// Total line count from GetLineNr, used as the divisor for progress. Its default of 1
        /// keeps the division defined when no worker constructor counted the lines.
        /// </summary>
        private int mTotalLineNr = 1;
        /// <summary>
        /// Maps the id of each closed polyline to the id of the shape built alongside it in
        /// ImportPolyline, so DeleteHatchPolylines can remove both.
        /// </summary>
        private Dictionary<Guid, Guid> mPolylineHatches = new Dictionary<Guid, Guid>();
        /// <summary>
        /// Closed polylines with the vertex list each was built from. DeleteHatchPolylines compares
        /// these lists with the hatch boundaries.
        /// </summary>
        private Dictionary<VisualPolyCurve, List<Vect2>> mPolylines = new Dictionary<VisualPolyCurve, List<Vect2>>();
        /// <summary>
        /// Hatch shapes with their boundary vertices, recorded by HatchModule for the comparison in
        /// DeleteHatchPolylines.
        /// </summary>
        private Dictionary<VisualShape, List<Vect2>> mHatches = new Dictionary<VisualShape, List<Vect2>>();
        private Vect2 _drawingExtentMin = Vect2.Zero;
        private Vect2 _drawingExtentMax = Vect2.Zero;

        #region KÖZÖS ADATOK, FÜGGVÉNYEK

        /// <summary>
        /// Creates a new reader object to read data from *.dxf file.
        /// </summary>
        public DxfImport(VisualDrawingDatabase pDrawing, VisualDrawingDevice pDevice)
        {
            this.mDrawing = pDrawing;
            this.mDevice = pDevice;
            // AddToDatabase defaults to true, so elements go straight into mDrawing unless a
            // caller turns it off before calling Read.
            this.mImport = true;
            this.AddToDatabase = true;

            string dotValue = "1.500", commaValue = "1,500";

            decimal.TryParse(dotValue, out dotCheck);
            decimal.TryParse(commaValue, out commaCheck);
        }

        /// <summary>
        /// Creates a new reader with given file. 
        /// </summary>
        public DxfImport(string pPathToFile, VisualDrawingDatabase pDrawing, VisualDrawingDevice pDevice)
            : this(pDrawing, pDevice)
        {
            // Opens the file read-only but with ReadWrite sharing, so it can be read while another
            // process has it open for writing. Every failure, including an empty path, is caught
            // and stored in mErrorMessage instead of being thrown. mFile and mFileReader then stay
            // null, and Read returns early.
            try
            {
                if (string.IsNullOrEmpty(pPathToFile))
                {
                    throw new Exception("Drawing file is not valid");
                }

                mFileName = pPathToFile;
                mFile = new System.IO.FileStream(pPathToFile, System.IO.FileMode.Open,
                    System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                mFileReader = new System.IO.StreamReader(mFile);
            }
            catch (Exception ex)
            {
                mErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Variant for background imports. It keeps the worker for progress reporting and
        /// cancellation checks, and counts the file's lines up front so that progress has a total.
        /// </summary>
        public DxfImport(string pPathToFile, VisualDrawingDatabase pDrawing,
            VisualDrawingDevice pDevice, BackgroundWorker pWorker)
            : this(pPathToFile, pDrawing, pDevice)
        {
            this.mWorker = pWorker;

            if (mFile != null)
            {
                // The count reads the whole FileStream through a second StreamReader, which leaves
                // the stream at its end. The main reader is therefore resynchronised to position
                // zero below, before any pass starts.
                mTotalLineNr = this.GetLineNr(new System.IO.StreamReader(this.mFile));
            }

            if (mFileReader != null)
            {
                // DiscardBufferedData is needed because a StreamReader keeps already decoded text
                // in its buffer and would return it after the seek.
                mFileReader.DiscardBufferedData();
                mFileReader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                mFileReader.BaseStream.Position = 0;
            }
        }

        /// <summary>
        /// The import from the *.dxf file is just like as a separated layered drawing.
        /// We have to check the syntax of the Dxf file and have to get all the layers from the TABLES section.
        /// </summary>
        public override void Read()
        {
            mErrorMessage = string.Empty;
            // Reopens the file when an earlier Read closed it, or when the open stream belongs to
            // another path. Otherwise the reader from the constructor is kept, still positioned at
            // the start.
            this.CreateReader(mFileName);

            if (mFileReader == null)
            {
                return;
            }

            // ReadVersion consumes pairs up to the version value. ScanForLayersAndBlockRecords
            // continues from there without rewinding and then seeks back to zero. ScanForGroups
            // also rewinds when it finishes, so ReadSections sees the whole file.
            if (ReadVersion())
            {
                ScanForLayersAndBlockRecords();
                ScanForGroups();

                // Progress is reported only in this pass. The line counter restarts here so that
                // the percentage is measured from the start of the file, not from where the scans
                // left it.
                mReportProgress = true;
                mCurrentLineNr = 1;
                ReadSections(mFileReader);

                mReportProgress = false;

                // The reader is closed before post-processing. CloseReader nulls the fields, so
                // the next Read reopens the file through CreateReader.
                this.CloseReader();

                // Order matters. Groups are built from the complete block lists. Hatch-duplicate
                // polylines can only be matched once every hatch and polyline has been read.
                // Layers are toggled after all of them exist. CleanUp empties the tables these
                // steps read, so it runs last.
                CreateGroups();
                DeleteHatchPolylines();
                ShowHideLayers();
                CleanUp();
            }
            else
            {
                // Reached for any version string ReadVersion rejects, including the values it maps
                // to R13.
                mErrorMessage = CultureData.InvalidFileVersion;
            }
        }

        public override void HideAllLayers()
        {
            // BeginOperation and EndOperation bracket the loop. Only layers this importer created,
            // recorded in mLayersWithIds, are touched, and ids no longer present in the database
            // are skipped.
            mDrawing.BeginOperation();

            foreach (Guid layerId in mLayersWithIds.Values)
            {
                if (mDrawing.ExistsLayer(layerId))
                {
                    mDrawing.HideLayer(layerId);
                }
            }

            mDrawing.EndOperation();
        }

        public override void ShowAllLayers()
        {
            // Mirror of HideAllLayers: shows each imported layer that still exists in the
            // database, inside one Begin/EndOperation bracket.
            mDrawing.BeginOperation();

            foreach (Guid layerId in mLayersWithIds.Values)
            {
                if (mDrawing.ExistsLayer(layerId))
                {
                    mDrawing.ShowLayer(layerId);
                }
            }

            mDrawing.EndOperation();
        }

        /// <summary>
        /// Toggles the visibility of one imported layer by its DXF name. Names without an id, and
        /// ids already removed from the database, are ignored without error.
        /// </summary>
        public override void ShowHideLayer(string layer)
        {
            if (!mLayersWithIds.ContainsKey(layer))
            {
                return;
            }

            Guid layerId = mLayersWithIds[layer];

            if (!mDrawing.ExistsLayer(layerId))
            {
                return;
            }

            if (mDrawing.IsLayerVisible(layerId))
            {
                mDrawing.HideLayer(layerId);
            }
            else
            {
                mDrawing.ShowLayer(layerId);
            }
        }

        /// <summary>
        /// Returns false both for hidden layers and for names this importer never created, because
        /// only names in mLayersWithIds are looked up.
        /// </summary>
        public override bool IsLayerVisible(string layer)
        {
            bool isLayerVisible = false;

            if (mLayersWithIds.ContainsKey(layer))
            {
                Guid layerId = mLayersWithIds[layer];
                isLayerVisible = mDrawing.IsLayerVisible(layerId);
            }

            return isLayerVisible;
        }

        /// <summary>
        /// Selects each visible layer as a whole through SelectLayer. Elements on hidden layers
        /// stay unselected.
        /// </summary>
        public override void SelectAllElements()
        {
            foreach (var layerId in mDrawing.VisibleLayers)
            {
                mDrawing.SelectLayer(layerId, true);
            }
        }

        /// <summary>
        /// Selects elements on visible layers whose runtime type equals pType exactly, so
        /// subclasses do not match. Non-selectable and already selected elements are skipped, and a
        /// null type does nothing.
        /// </summary>
        internal override void SelectSimilar(Type pType)
        {
            if (pType != null)
            {
                foreach (var layerId in mDrawing.VisibleLayers)
                {
                    foreach (var element in mDrawing.GetElementsFromLayer(layerId))
                    {
                        if (element.GetType().Equals(pType) && element.IsSelectable && !element.IsSelected)
                        {
                            mDrawing.SelectElement(element, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Iterates SelectedElementsCopy because deselecting inside the loop changes the live
        /// selection. Each selectable, visible element is deselected first and then hidden.
        /// </summary>
        internal override void HideSelection()
        {
            foreach (var element in mDrawing.SelectedElementsCopy)
            {
                if (element.IsSelectable && element.IsVisible)
                {
                    mDrawing.SelectElement(element, false);
                    element.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Makes every hidden element in the whole database visible again, including elements that
        /// HideSelection did not hide.
        /// </summary>
        internal override void ShowSelection()
        {
            foreach (var element in mDrawing)
            {
                if (!element.IsVisible)
                {
                    element.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Replaces any earlier entry for pFileName. The old entry is removed first, and the new
        /// one is added only when the chosen store step left mErrorMessage empty. A store that sets
        /// an error therefore leaves no entry at all for that file. An ElementType outside the
        /// three cases stores nothing.
        /// </summary>
        internal override void StoreSelection(string pFileName, ImportBase.ElementType pType,
            ref Dictionary<string, Dictionary<ImportBase.ElementType, object>> pStoredElements)
        {
            // Cleared so that only an error from this call's store step decides whether the entry
            // is added.
            mErrorMessage = string.Empty;
            var storeElements = new Dictionary<ImportBase.ElementType, object>();

            if (pStoredElements.ContainsKey(pFileName))
            {
                pStoredElements.Remove(pFileName);
            }

            switch (pType)
            {
                case ImportBase.ElementType.OutlinePolygon:

                    storeElements.Add(ImportBase.ElementType.OutlinePolygon, this.StoreElementAsOutlinePolygon());

                    if (string.IsNullOrEmpty(mErrorMessage))
                    {
                        pStoredElements.Add(pFileName, storeElements);
                    }

                    break;

                case ImportBase.ElementType.Division:

                    storeElements.Add(ImportBase.ElementType.Division, this.StoreElementsAsDivision());

                    if (string.IsNullOrEmpty(mErrorMessage))
                    {
                        pStoredElements.Add(pFileName, storeElements);
                    }

                    break;

                case ImportBase.ElementType.BackgroundDrawing:

                    // Background drawing fills storeElements in place and may add none, one or
                    // both categories. An empty dictionary is still stored when there is no error.
                    this.StoreElementsAsBackgroundDrawing(ref storeElements);

                    if (string.IsNullOrEmpty(mErrorMessage))
                    {
                        pStoredElements.Add(pFileName, storeElements);
                    }

                    break;
            }
        }

        internal override void UpdateStoreControls(ComboBox cbType)
        {
            var shapeClassType = typeof(VisualShape);
            var lineClassType = typeof(VisualLine);
            var polyClassType = typeof(VisualPolyCurve);
            // DataSource is cleared before Items because a data-bound ComboBox does not allow its
            // Items collection to be changed directly.
            cbType.DataSource = null;
            cbType.Items.Clear();

            // if one element is shape without holes:
            if (mDrawing.SelectedCount == 1 && mDrawing.SelectedElements.First().GetType().BaseType == shapeClassType)
            {
                cbType.DataSource = Enum.GetValues(typeof(ImportBase.ElementType));
                cbType.SelectedItem = ImportBase.ElementType.OutlinePolygon;
            }
            else if (mDrawing.SelectedCount >= 1)
            {
                // Stays true only if every selected element's direct base class is VisualLine or
                // VisualPolyCurve. Subclasses further down the hierarchy do not match, because
                // BaseType is compared for equality.
                var lineSelectionType = true;

                foreach (var element in mDrawing.SelectedElements)
                {
                    var elementBaseClassType = element.GetType().BaseType;

                    if (lineClassType != elementBaseClassType &&
                        polyClassType != elementBaseClassType)
                    {
                        lineSelectionType = false;
                        break;
                    }
                }

                if (lineSelectionType)
                {
                    cbType.Items.Add(ImportBase.ElementType.Division);
                    cbType.Items.Add(ImportBase.ElementType.BackgroundDrawing);
                    cbType.SelectedItem = ImportBase.ElementType.Division;
                }
                else
                {
                    cbType.Items.Add(ImportBase.ElementType.BackgroundDrawing);
                    cbType.SelectedItem = ImportBase.ElementType.BackgroundDrawing;
                }
            }
        }

        /// <summary>
        /// Elements gathered when AddToDatabase is false. With it true they go into mDrawing and
        /// this list stays empty.
        /// </summary>
        public override IEnumerable<VisualDrawingElement> Elements
        {
            get { return mElements; }
        }

        /// <summary>
        /// Groups gathered by AddElement(VisualDrawingGroup) when AddToDatabase is false.
        /// </summary>
        public IEnumerable<VisualDrawingGroup> Groups
        {
            get { return mImportedGroups; }
        }

        /// <summary>
        /// Maps a DXF layer name to the database layer id created for it. Returns Guid.Empty when
        /// no imported element used that layer or the name is unknown.
        /// </summary>
        internal override Guid GetLayerId(string pLayer)
        {
            if (!mLayersWithIds.ContainsKey(pLayer))
            {
                return Guid.Empty;
            }

            return mLayersWithIds[pLayer];
        }

        #endregion

        #region Read methods

        /// <summary>
        /// Scans forward pair by pair for the $ACADVER header variable and maps the value in the
        /// following pair, when its code is 1, to mVersion. The stream is left just after that
        /// value, and the next scan continues from there. Returns false at end of stream, for
        /// unlisted values and for the two values mapped to R13. If the loop instead stops at the
        /// EOF value, the default AC2000 stays and true is returned.
        /// </summary>
        private bool ReadVersion()
        {
            var result = true;
            var pGroupCode = string.Empty;
            var pValue = string.Empty;

            do
            {
                GetLineCouple(mFileReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return false;
                }

                else if (pGroupCode.Equals("9") && pValue.Equals("$ACADVER"))
                {
                    // The pair right after the $ACADVER name holds the version string.
                    GetLineCouple(mFileReader, out pGroupCode, out pValue);
                    break;
                }
            }
            while (pValue != "EOF");

            // Example: the value AC1018 sets AC2004 and returns true, while AC1014 sets R13 and
            // returns false, so Read reports an invalid version.
            if (pGroupCode == "1")
            {
                switch (pValue)
                {
                    case "AC1009":
                        mVersion = Version.R12;
                        break;
                    case "AC1012":
                        mVersion = Version.R13;
                        result = false;
                        break;
                    case "AC1014":
                        mVersion = Version.R13;
                        result = false;
                        break;
                    case "AC1015":
                    case "AC1500":
                        mVersion = Version.AC2000;
                        break;
                    case "AC1018":
                        mVersion = Version.AC2004;
                        break;
                    case "AC1021":
                        mVersion = Version.AC2007;
                        break;
                    case "AC1024":
                        mVersion = Version.AC2010;
                        break;
                    default:
                        result = false;
                        break;
                }
            }

            return result;
        }

        // Drawing extent
        private double ExtentWidth
        {
            get { return (_drawingExtentMax - _drawingExtentMin).x; }
        }

        private double ExtentHeight
        {
            get { return (_drawingExtentMax - _drawingExtentMin).y; }
        }


        private bool ReadDrawingExtent()
        {
            var pGroupCode = string.Empty;
            var pValue = string.Empty;
            var minExtentFound = false;
            var maxExtentFound = false;

            do
            {
                if (pGroupCode.Equals("9") && pValue.Equals("$EXTMIN"))
                {
                    ReadDrawingExtent(true, out pGroupCode, out pValue);
                    minExtentFound = true;
                }

                else if (pGroupCode.Equals("9") && pValue.Equals("$EXTMAX"))
                {
                    ReadDrawingExtent(false, out pGroupCode, out pValue);
                    maxExtentFound = true;
                }

                else
                {
                    this.GetLineCouple(mFileReader, out pGroupCode, out pValue);

                    if (pGroupCode == null || pValue == null)
                    {
                        return false;
                    }
                }

            }
            while (!minExtentFound || !maxExtentFound);

            this.mFileReader.DiscardBufferedData();
            this.mFileReader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            this.mFileReader.BaseStream.Position = 0;

            return minExtentFound && maxExtentFound;

        }

        private void ReadDrawingExtent(bool pIsMin, out string pGroupCode, out string pValue)
        {
            var x = 0.0;
            var y = 0.0;

            do
            {
                GetLineCouple(this.mFileReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                switch (pGroupCode)
                {
                    case "10":

                        x = double.Parse(pValue, CultureInfo.InvariantCulture);

                        break;
                    case "20":

                        y = double.Parse(pValue, CultureInfo.InvariantCulture);

                        if (pIsMin)
                        {
                            _drawingExtentMin = new Vect2(x, y);
                        }
                        else
                        {
                            _drawingExtentMax = new Vect2(x, y);
                        }

                        break;
                }
            }
            while (!pGroupCode.Equals("9"));
        }

        /// <summary>
        /// Every data item in a dxf file consists of two lines. 
        /// The first line has a group code with a reference for the value (second line) of this data item. 
        /// </summary>
        private void ReadSections(StreamReader pReader)
        {
            // Final pass. It walks the SECTION headers, reads BLOCKS to place INSERTs nested in
            // block definitions, then reads ENTITIES and returns, so any section after ENTITIES is
            // never reached. Cancellation of the background worker is checked before each pair is
            // read.
            string pGroupCode = "";
            string pValue = "";

            do
            {
                if (mWorker != null && mWorker.CancellationPending)
                {
                    return;
                }

                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                if (pGroupCode.Equals("0") && pValue.Equals("SECTION"))
                {
                    GetLineCouple(pReader, out pGroupCode, out pValue);

                    if (pGroupCode == null || pValue == null)
                    {
                        return;
                    }

                    // Any other section, such as HEADER or TABLES, is passed over pair by pair by
                    // the outer loop until the next SECTION pair appears.
                    if (pGroupCode.Equals("2") && pValue.Equals("BLOCKS"))
                    {
                        ReadBlocks(pReader);
                    }
                    else if (pGroupCode.Equals("2") && pValue.Equals("ENTITIES"))
                    {
                        ReadEntities(pReader);
                        return;
                    }
                }
            }
            while (!pValue.Equals("EOF"));
        }

        /// <summary>
        /// Reads the TABLES section until ENDSEC, giving the LAYER and BLOCK_RECORD tables to their
        /// readers. All other tables are skipped pair by pair.
        /// </summary>
        private void ReadTables(StreamReader pReader)
        {
            string pGroupCode = "";
            string pValue = "";

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                if (pGroupCode.Equals("2") && pValue.Equals("LAYER"))
                {
                    ReadTableLayer(pReader);
                }

                else if (pGroupCode.Equals("2") && pValue.Equals("BLOCK_RECORD"))
                {
                    ReadTableBlockRecord(pReader);
                }
            }
            while (!pValue.Equals("ENDSEC"));
        }

        /// <summary>
        /// Collects every LAYER entry of the table. mDxfLayers is cleared first because the R12
        /// group scan reads this table a second time. The loop tests the pair left by the previous
        /// step: when ReadTableLayerEntry stops on the next entry's 0 LAYER pair, the check sees it
        /// without another read. The loop ends at ENDTAB or at end of stream.
        /// </summary>
        private void ReadTableLayer(StreamReader pReader)
        {
            this.mDxfLayers.Clear();
            string pGroupCode = "";
            string pValue = "";

            do
            {
                if (pGroupCode.Equals("0") && pValue.Equals("LAYER"))
                {
                    ReadTableLayerEntry(pReader, out pGroupCode, out pValue);
                }
                else
                {
                    GetLineCouple(pReader, out pGroupCode, out pValue);

                    if (pGroupCode == null || pValue == null)
                    {
                        return;
                    }
                }
            }
            while (!pValue.Equals("ENDTAB"));
        }

        /// <summary>
        /// Reads one layer entry up to the next 0 pair and leaves that pair in the out parameters
        /// for the caller. Code 2 is the name. A code 70 value of exactly "1" marks the layer
        /// frozen, and a negative colour in code 62 marks it hidden: 62 = -7 gives hidden, 62 = 7
        /// visible. When a name appears twice, the first entry is kept.
        /// </summary>
        private void ReadTableLayerEntry(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            bool isFrozen = false;
            bool isHidden = false;
            string name = "";
            double color = 0.0;

            do
            {
                this.GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                switch (pGroupCode)
                {
                    case "2":
                        name = pValue;
                        break;
                    case "70":
                        isFrozen = pValue == "1" ? true : false;
                        break;
                    case "62":
                        double.TryParse(pValue, out color);
                        isHidden = color < 0 ? true : false;
                        break;
                }
            }
            while (!pGroupCode.Equals("0"));

            if (!mDxfLayers.ContainsKey(name))
            {
                mDxfLayers.Add(name, new DxfLayer(name, Guid.NewGuid(), isHidden, isFrozen));
            }
        }

        /// <summary>
        /// Same loop shape as ReadTableLayer, but for BLOCK_RECORD entries. It does not clear any
        /// table beforehand.
        /// </summary>
        private void ReadTableBlockRecord(StreamReader pReader)
        {
            string pGroupCode = "";
            string pValue = "";

            do
            {
                if (pGroupCode.Equals("0") && pValue.Equals("BLOCK_RECORD"))
                {
                    ReadTableBlockRecordEntry(pReader, out pGroupCode, out pValue);
                }
                else
                {
                    GetLineCouple(pReader, out pGroupCode, out pValue);

                    if (pGroupCode == null || pValue == null)
                    {
                        return;
                    }
                }
            }
            while (!pValue.Equals("ENDTAB"));
        }

        /// <summary>
        /// Reads one block record. Code 5 gives the handle and code 2 the name, so both must come
        /// before code 340 to be registered together. A 340 value of "0" maps the handle to the
        /// name and creates an empty element list for the name. Any other 340 value ends the entry,
        /// and the caller resumes reading pair by pair. Each 331 handle is mapped to the current
        /// name, and the first mapping of a handle wins.
        /// </summary>
        private void ReadTableBlockRecordEntry(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            string name = "";
            string id = "";
            var elementIds = new List<string>();

            do
            {
                this.GetLineCouple(this.mFileReader, out pGroupCode, out pValue);

                // A record at the end of the table can reach ENDSEC. Breaking here stops the entry
                // from reading past the section.
                if (pGroupCode.Equals("0") && pValue.Equals("ENDSEC"))
                {
                    break;
                }

                switch (pGroupCode)
                {
                    case "5":

                        // id
                        id = pValue;

                        break;
                    case "2":

                        // block name
                        name = pValue;

                        break;
                    case "340":

                        // element ids
                        if (pValue.Equals("0"))
                        {
                            if (!this.mBlockIdsWithNames.ContainsKey(id))
                            {
                                mBlockIdsWithNames.Add(id, name);
                            }

                            if (!mElementsByGroupName.ContainsKey(name))
                            {
                                mElementsByGroupName.Add(name, new List<VisualDrawingElement>());
                            }
                        }
                        else
                        {
                            return;
                        }

                        break;
                    case "331":

                        if (!this.mBlockRefs.ContainsKey(pValue))
                        {
                            mBlockRefs.Add(pValue, name);
                        }

                        break;
                }
            }
            while (!pGroupCode.Equals("0"));
        }

        /// <summary>
        /// Final-pass reader of the BLOCKS section, with one block reader per version family. Other
        /// versions fall to the default branch and their blocks are skipped pair by pair.
        /// mActualBlockName is cleared at the end so that entities of the following ENTITIES
        /// section are not owned by the last block.
        /// </summary>
        private void ReadBlocks(StreamReader pReader)
        {
            string pGroupCode = "";
            string pValue = "";

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                if (pGroupCode.Equals("0") && pValue.Equals("BLOCK"))
                {
                    switch (mVersion)
                    {
                        case Version.R12:

                            BlockModuleR12(pReader, out pGroupCode, out pValue);

                            break;
                        case Version.AC2000:
                        case Version.AC2004:
                        case Version.AC2007:
                        case Version.AC2010:

                            BlockModule(pReader, out pGroupCode, out pValue);

                            break;
                        default:
                            break;
                    }
                }
            }
            while (!pValue.Equals("ENDSEC"));

            this.mActualBlockName = string.Empty;
        }

        /// <summary>
        /// Dispatches each entity of the ENTITIES section on its 0 pair. Every module reads until
        /// the next 0 pair and leaves it in pGroupCode and pValue, so the next iteration dispatches
        /// that entity without reading again. Unknown entities are skipped pair by pair. A
        /// FormatException from any number parse ends the section with an error message. The loop
        /// also ends at ENDSEC or at end of stream.
        /// </summary>
        private void ReadEntities(StreamReader pReader)
        {
            string pGroupCode = "";
            string pValue = "";

            // Set for the whole section so that AddBlockToDatabase emits placed block copies to
            // the output instead of storing them back into block lists.
            this.mReadingSectionEntities = true;

            try
            {
                do
                {
                    if (mWorker != null && mWorker.CancellationPending)
                    {
                        return;
                    }

                    try
                    {
                        if (pGroupCode.Equals("0") && pValue.Equals("ARC"))
                        {
                            ArcModule(this.mFileReader, out pGroupCode, out pValue);
                        }
                        else if (pGroupCode.Equals("0") && pValue.Equals("CIRCLE"))
                        {
                            CircleModule(this.mFileReader, out pGroupCode, out pValue);
                        }
                        else if (pGroupCode.Equals("0") && pValue.Equals("LINE"))
                        {
                            LineModule(this.mFileReader, out pGroupCode, out pValue);
                        }
                        else if (pGroupCode.Equals("0") && pValue.Equals("LWPOLYLINE"))
                        {
                            LwPolylineModule(this.mFileReader, out pGroupCode, out pValue);
                        }
                        else if (pGroupCode.Equals("0") && pValue.Equals("POLYLINE"))
                        {
                            PolylineModule(this.mFileReader, out pGroupCode, out pValue);
                        }
                        else if (pGroupCode.Equals("0") && pValue.Equals("DIMENSION"))
                        {
                            DimensionModule(this.mFileReader, out pGroupCode, out pValue);
                        }
                        else if (pGroupCode.Equals("0") && pValue.Equals("MTEXT"))
                        {
                            MTextModule(this.mFileReader, out pGroupCode, out pValue);
                        }
                        else if (pGroupCode.Equals("0") && pValue.Equals("TEXT"))
                        {
                            TextModule(this.mFileReader, out pGroupCode, out pValue);
                        }
                        else if (pGroupCode.Equals("0") && pValue.Equals("HATCH"))
                        {
                            HatchModule(this.mFileReader, out pGroupCode, out pValue);
                        }
                        else if (pGroupCode.Equals("0") && pValue.Equals("INSERT"))
                        {
                            // Top-level inserts pass an empty parent name, so AddBlockToDatabase
                            // treats them as placements rather than nested definitions.
                            InsertModule(this.mFileReader, string.Empty, out pGroupCode, out pValue);
                        }
                        else
                        {
                            GetLineCouple(this.mFileReader, out pGroupCode, out pValue);

                            if (pGroupCode == null || pValue == null)
                            {
                                break;
                            }
                        }
                    }
                    catch (FormatException)
                    {
                        mErrorMessage = "Cannot read file: invalid format!";
                        return;
                    }

                }
                while (!pValue.Equals("ENDSEC"));

            }
            catch (FormatException)
            {
                mErrorMessage = "Cannot read file: invalid format!";
                return;
            }

            this.mReadingSectionEntities = false;
        }

        /// <summary>
        /// Runs after reading, when the layers exist. ShowHideLayer toggles, so a layer marked
        /// hidden or frozen in the file that is visible at this point ends up hidden. Layers no
        /// element used have no id and are ignored.
        /// </summary>
        private void ShowHideLayers()
        {
            foreach (var dxfLayer in this.mDxfLayers.Values)
            {
                if (dxfLayer.Hidden || dxfLayer.Frozen)
                {
                    this.ShowHideLayer(dxfLayer.Name);
                }
            }
        }

        /// <summary>
        /// Empties the per-import lookup tables so that a later Read starts from nothing.
        /// mLayersWithIds, mElements and mImportedGroups are kept because the layer, element and
        /// group members still read them.
        /// </summary>
        private void CleanUp()
        {
            mElementsByGroupName.Clear();
            mBlockRefs.Clear();
            mBlockIdsWithNames.Clear();
            mInserts.Clear();
            mGroupsWithParentGroupName.Clear();
            mBlocks.Clear();
            mDxfLayers.Clear();
            mPolylines.Clear();
            mHatches.Clear();
            mPolylineHatches.Clear();
        }
        #endregion

        #region File handling methods

        /// <summary>
        /// Opens pathToFile unless a reader is already open on the same path. An open stream on
        /// another path is closed first. Errors are stored in mErrorMessage rather than thrown.
        /// </summary>
        public void CreateReader(string pathToFile)
        {
            if (mFile == null && mFileReader == null || (this.mFile != null && mFile.Name != pathToFile))
            {
                if (mFile != null && mFile.Name != pathToFile)
                {
                    this.mFile.Close();
                    this.mFileReader.DiscardBufferedData();
                    this.mFileReader.Close();
                }

                try
                {
                    mFile = new System.IO.FileStream(pathToFile, System.IO.FileMode.Open,
                    System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    mFileReader = new System.IO.StreamReader(mFile);
                    mFileName = pathToFile;
                }
                catch (Exception ex)
                {
                    mErrorMessage = ex.Message;
                }
            }
        }

        /// <summary>
        /// Closes the stream and reader and nulls both fields. CreateReader relies on the nulls to
        /// reopen the file on the next Read.
        /// </summary>
        private void CloseReader()
        {
            this.mFile.Close();
            this.mFileReader.DiscardBufferedData();
            this.mFileReader.Close();
            this.mFile = null;
            this.mFileReader = null;
        }

        /// <summary>
        /// Checks whether a group code follows the expected pattern 
        /// and such group code exists at a given position.
        /// </summary>
        /// <returns>Returns false if no expected group code found at a given position, 
        /// else returns true</returns>
        private bool CheckFormat(string pGroupCode, string pValue)
        {
            var oldPosition = mFileReader.BaseStream.Position;
            var readGroupCode = string.Empty;
            var readValue = string.Empty;

            GetLineCouple(mFileReader, out readGroupCode, out readValue);

            if (!readGroupCode.Equals(pGroupCode) && !readValue.Equals(pValue))
            {
                mErrorMessage = "Cannot read file: invalid format!";
                return false;
            }

            mFileReader.DiscardBufferedData();
            mFileReader.BaseStream.Seek(oldPosition, System.IO.SeekOrigin.Current);
            mFileReader.BaseStream.Position = oldPosition;

            return true;
        }

        /// <summary>
        /// Every data item in a dxf file consists of two lines. 
        /// The first line has a group code with a reference for the value (second line) of this data item.
        /// </summary>
        private void GetLineCouple(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            // Outputs start as null, so a null reader ends the callers' loops just like end of
            // file.
            pGroupCode = pValue = null;

            if (pReader == null)
            {
                return;
            }

            // Both lines are trimmed, so group codes padded with spaces, such as "  0", compare
            // equal to the literals used throughout the readers.
            pGroupCode = pReader.ReadLine();

            if (pGroupCode != null)
            {
                pGroupCode = pGroupCode.Trim();
            }

            // If the file ends right after a group-code line, pValue is null while pGroupCode is
            // not. Callers therefore check both.
            pValue = pReader.ReadLine();

            if (pValue != null)
            {
                pValue = pValue.Trim();
            }

            if (mReportProgress && mWorker != null)
            {
                // Progress example: with mTotalLineNr 1000, after 250 pairs mCurrentLineNr is 501
                // and 501 * 100 / 1000 reports 50 percent. Integer division drops the remainder.
                mCurrentLineNr += 2;
                mWorker.ReportProgress((mCurrentLineNr) * 100 / mTotalLineNr);
            }
        }

        #endregion

        /// <summary>
        /// Adds layer to database if it contains at least one element.
        /// </summary>
        /// <param name="layerName"></param>
        private void AddLayerToDatabase(string layerName)
        {
            // Only names defined in the LAYER table get a database layer. Each such name gets one
            // new Guid the first time an entity mentions it, so layers that no entity uses are
            // never created.
            if (!mLayersWithIds.ContainsKey(layerName) && mDxfLayers.ContainsKey(layerName))
            {
                var layerId = Guid.NewGuid();
                mLayersWithIds.Add(layerName, layerId);

                if (!mDrawing.ExistsLayer(layerId))
                {
                    mDrawing.CreateEmptyLayer(layerId);
                }
            }
        }

        /// <summary>
        /// Manual solution for the handling of AutoCAD blocks. 
        /// Block inserts will be represented with group objects.
        /// </summary>
        private void ScanForGroups()
        {
            // Picks the scan pass by version; other versions scan nothing. The rewind afterwards
            // lets the final ReadSections pass start at the beginning of the file.
            switch (mVersion)
            {
                case Version.R12:
                    ScanForGroupsR12();
                    break;
                case Version.AC2000:
                case Version.AC2004:
                case Version.AC2007:
                case Version.AC2010:
                    ScanForGroups00();
                    break;
                default:
                    break;
            }

            this.mFileReader.DiscardBufferedData();
            this.mFileReader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            this.mFileReader.BaseStream.Position = 0;
        }

        /// <summary>
        /// Manual solution for the handling of AutoCAD blocks. 
        /// Block inserts will be represented with group objects.
        /// </summary>
        private void ScanForGroups00()
        {
            // Walks the whole file with mScanningBlocks set, so entity modules fill block lists
            // instead of the output. A GROUP object registers its handle (code 5) as a name with
            // an empty list and an isGroup entry. A BLOCK is read from its AcDbBlockBegin marker:
            // code 2 names it and becomes mActualBlockName, and its entities up to AcDbBlockEnd go
            // through ReadBlockEntities.
            mScanningBlocks = true;

            string pGroupCode = string.Empty;
            string pValue = string.Empty;

            do
            {
                GetLineCouple(this.mFileReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                if (pGroupCode == "0" && pValue == "GROUP")
                {
                    // Reads forward from the GROUP pair to its first code 5 pair, which holds the
                    // group's handle.
                    do
                    {
                        this.GetLineCouple(this.mFileReader, out pGroupCode, out pValue);

                        if (pGroupCode == "5")
                        {
                            if (!this.mElementsByGroupName.ContainsKey(pValue))
                            {
                                this.mElementsByGroupName.Add(pValue, new List<VisualDrawingElement>());
                            }
                            Block newBlock = new Block();
                            newBlock.isGroup = true;
                            this.mBlocks.Add(pValue, newBlock);
                            break;
                        }
                    }
                    while (pValue != "EOF");
                }
                else
                    if (pGroupCode == "0" && pValue == "BLOCK")
                    {
                        bool foundBlock = false;

                        do
                        {
                            this.GetLineCouple(this.mFileReader, out pGroupCode, out pValue);

                            if (pGroupCode == null || pValue == null)
                            {
                                return;
                            }

                            if (pGroupCode == "100" && pValue.Equals("AcDbBlockBegin"))
                            {
                                // The inner loop handles the pair already read before reading the
                                // next. After ReadBlockEntities, continue skips the extra read,
                                // because that call leaves the AcDbBlockEnd pair in place, and
                                // that pair ends both loops.
                                do
                                {
                                    if (pGroupCode == "2")
                                    {
                                        foundBlock = true;
                                        this.mActualBlockName = pValue;

                                        if (!this.mElementsByGroupName.ContainsKey(pValue))
                                        {
                                            this.mElementsByGroupName.Add(pValue, new List<VisualDrawingElement>());
                                        }
                                        Block newBlock = new Block();
                                        newBlock.isGroup = false;
                                        // A block name already registered keeps its first entry,
                                        // so a GROUP entry under the same key keeps isGroup.
                                        if (!this.mBlocks.ContainsKey(pValue))
                                            this.mBlocks.Add(pValue, newBlock);
                                    }
                                    else if (pGroupCode == "0")
                                    {
                                        this.ReadBlockEntities(this.mFileReader, ref pGroupCode, ref pValue, mActualBlockName);
                                        continue;
                                    }
                                    GetLineCouple(this.mFileReader, out pGroupCode, out pValue);
                                }
                                while (!pValue.Equals("AcDbBlockEnd"));
                            }
                        } while (!foundBlock && !pValue.Equals("AcDbBlockEnd"));
                    }
            }
            while (pValue != "EOF");

            mScanningBlocks = false;
        }

        /// <summary>
        /// R12 scan. It rereads the LAYER table and reads each BLOCK through BlockModuleR12.
        /// mScanningBlocks is set and cleared around every pair, so it is set while a block body is
        /// read.
        /// </summary>
        private void ScanForGroupsR12()
        {

            string pGroupCode = string.Empty;
            string pValue = string.Empty;

            do
            {
                this.GetLineCouple(this.mFileReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                this.mScanningBlocks = true;

                if (pGroupCode == "0" && pValue == "TABLE")
                {
                    this.GetLineCouple(this.mFileReader, out pGroupCode, out pValue);

                    if (pGroupCode == "2" && pValue == "LAYER")
                    {
                        this.ReadTableLayer(this.mFileReader);
                    }
                }
                else if (pGroupCode == "0" && pValue == "BLOCK")
                {
                    this.BlockModuleR12(this.mFileReader, out pGroupCode, out pValue);
                }

                this.mScanningBlocks = false;
            }
            while (pValue != "EOF");
        }

        /// <summary>
        /// Continues from where ReadVersion stopped until the TABLES section name, reads that
        /// section and rewinds. If the stream ends first, it returns without rewinding.
        /// </summary>
        private void ScanForLayersAndBlockRecords()
        {
            string pGroupCode = string.Empty;
            string pValue = string.Empty;

            do
            {
                GetLineCouple(this.mFileReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                if (pGroupCode.Equals("2") && pValue.Equals("TABLES"))
                {
                    this.ReadTables(this.mFileReader);
                    break;
                }
            }
            while (pValue != "EOF");

            this.mFileReader.DiscardBufferedData();
            this.mFileReader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            this.mFileReader.BaseStream.Position = 0;

        }

        /// <summary>
        /// Turns each non-empty element list into a database group when its mBlocks entry has
        /// isGroup set, which only GROUP objects from the AC2000-style scan have. Names registered
        /// from block records are skipped first. These groups go to mDrawing whatever AddToDatabase
        /// is.
        /// </summary>
        private void CreateGroups()
        {
            foreach (var groupName in mElementsByGroupName.Keys)
            {
                if (!mBlockIdsWithNames.ContainsValue(groupName) && mElementsByGroupName[groupName].Count > 0)
                {
                    if (mBlocks[groupName].isGroup == true)
                    {
                        var group = new VisualDrawingGroup(Guid.NewGuid(), mElementsByGroupName[groupName]);
                        mDrawing.AddGroup(group.Id, group);
                    }
                }
            }
        }

        /// <summary>
        /// Places one INSERT of block pGroupName. A nested insert, with a parent name, gets a list
        /// under that parent in mGroupsWithParentGroupName, and its transformed copy is added to
        /// it. A top-level insert of a block that has such nested groups copies and emits each of
        /// them and the block's own elements, then returns. Otherwise the block's elements are
        /// copied, rotated, scaled and translated into one group.
        /// </summary>
        private void AddBlockToDatabase(string pInsertId, string pGroupName, string pParentBlockName,
            double pX, double pY, double pRotation, double pExtrusionDirZ)
        {
            List<VisualDrawingGroup> parentBlockGroup = null;
            VisualDrawingElementList elementsToGroup;
            VisualDrawingElementList elementsToTransform;

            // An existing list for the parent means an earlier nested insert in the same parent
            // already created it, and this copy joins it.
            if (!string.IsNullOrEmpty(pParentBlockName) && this.mGroupsWithParentGroupName.ContainsKey(pParentBlockName))
            {
                parentBlockGroup = this.mGroupsWithParentGroupName[pParentBlockName];
            }
            else
            {
                if (mGroupsWithParentGroupName.ContainsKey(pGroupName))
                {
                    foreach (VisualDrawingGroup g in mGroupsWithParentGroupName[pGroupName])
                    {
                        // Each nested group is transformed with this insert's rotation, scale and
                        // offset, using positive angles only in this branch.
                        var elementsToGroup2 = (VisualDrawingElementList)g.Elements.DeepCopy();

                        if (pRotation > 0)
                        {
                            RotateGroup(elementsToGroup2, pRotation);
                        }

                        ScaleGroup(elementsToGroup2, mScale, pExtrusionDirZ);

                        if (pX != 0 || pY != 0)
                        {
                            TranslateGroup(elementsToGroup2, pX * pExtrusionDirZ, pY);
                        }

                        if (mReadingSectionEntities)
                        {
                            if (elementsToGroup2.Count > 0)
                            {
                                VisualDrawingGroup newGroup = new VisualDrawingGroup(Guid.NewGuid(), elementsToGroup2.Elements);
                                AddElement(newGroup);
                            }
                        }
                    }

                    // The block's own elements are emitted one by one here rather than as a group.
                    // Null entries are skipped.
                    if (mReadingSectionEntities && mElementsByGroupName.ContainsKey(pGroupName))
                    {
                        var ownElements = new VisualDrawingElementList(false);

                        foreach (VisualDrawingElement e in mElementsByGroupName[pGroupName])
                        {
                            if (e != null)
                            {
                                ownElements.AddElement(e);
                            }
                        }

                        ownElements = (VisualDrawingElementList)ownElements.DeepCopy();

                        if (pRotation > 0)
                        {
                            RotateGroup(ownElements, pRotation);
                        }

                        ScaleGroup(ownElements, mScale, pExtrusionDirZ);

                        if (pX != 0 || pY != 0)
                        {
                            TranslateGroup(ownElements, pX * pExtrusionDirZ, pY);
                        }

                        foreach (VisualDrawingElement e in ownElements.Elements)
                        {
                            AddElement(e);
                        }
                    }
                    return;
                }

                // The first nested insert with content in a parent creates that parent's list, so
                // later top-level inserts of the parent take the branch above.
                if (!string.IsNullOrEmpty(pParentBlockName) && mElementsByGroupName.ContainsKey(pGroupName)
                    && mElementsByGroupName[pGroupName].Count > 0)
                {
                    parentBlockGroup = new List<VisualDrawingGroup>();
                    this.mGroupsWithParentGroupName.Add(pParentBlockName, parentBlockGroup);
                }
            }

            if (!mElementsByGroupName.ContainsKey(pGroupName) || mElementsByGroupName[pGroupName].Count == 0)
            {
                return;
            }

            elementsToGroup = new VisualDrawingElementList(false);

            foreach (var element in mElementsByGroupName[pGroupName])
            {
                if (element != null)
                {
                    elementsToGroup.AddElement(element);
                }
            }

            // The transforms act on the list returned by DeepCopy, not on the list stored in
            // mElementsByGroupName.
            elementsToTransform = (VisualDrawingElementList)elementsToGroup.DeepCopy();

            // incorrect use of dxf format, assigned by some generators
            if (elementsToTransform.Count == 0)
            {
                return;
            }

            // A negative angle is moved into 0–360, so -30 becomes 330. When the insert mirrors
            // one axis, with an x or y scale of -1, the angle is then reflected: 330 becomes 30.
            if (pRotation != 0)
            {
                if (pRotation < 0)
                {
                    pRotation = pRotation + 360;
                }

                if (ApproximateComparer.Default.IsZero(mScale.m22 + 1) || ApproximateComparer.Default.IsZero(mScale.m11 + 1))
                {
                    pRotation = 360 - pRotation;
                }

                this.RotateGroup(elementsToTransform, pRotation);
            }

            // Order: rotation first, then the extrusion mirror and insert scale, then the
            // translation to the insertion point.
            this.ScaleGroup(elementsToTransform, mScale, pExtrusionDirZ);

            if (pX != 0 || pY != 0)
            {
                // The x offset is multiplied by the extrusion Z because ScaleGroup has already
                // mirrored x for a negative extrusion.
                TranslateGroup(elementsToTransform, pX * pExtrusionDirZ, pY);
            }

            // The transform helpers drop elements whose transform throws, so the copy can be empty
            // here. The empty list then replaces the block's contents.
            if (elementsToTransform.Elements.Count == 0)
            {
                mElementsByGroupName[pGroupName] = elementsToTransform.Elements;
                return;
            }

            var newBlockGroup = new VisualDrawingGroup(Guid.NewGuid(), elementsToTransform.Elements);

            if (parentBlockGroup != null)
            {
                parentBlockGroup.Add(newBlockGroup);
            }

            // Outside the ENTITIES section, during ReadBlocks, the transformed copy replaces the
            // inserted block's own list instead of being emitted.
            if (mReadingSectionEntities)
            {
                if (this.AddToDatabase)
                {
                    mDrawing.AddGroup(newBlockGroup.Id, newBlockGroup);
                }
                else
                {
                    // Without the database the elements are collected individually and the group
                    // object is not kept.
                    mElements.AddElements(elementsToTransform);
                }
            }
            else
            {
                mElementsByGroupName[pGroupName] = elementsToTransform.Elements;
            }
        }

        /// <summary>
        /// Iterates a new list built from pList's elements so that elements can be removed from
        /// pList inside the loop. An element whose transform throws is dropped instead of stopping
        /// the insert.
        /// </summary>
        private void RotateGroup(VisualDrawingElementList pList, double pRotation)
        {
            foreach (var element in new VisualDrawingElementList(pList.Elements))
            {
                try
                {
                    element.ExecuteTransform(Matrix3x3.CreateRotation(BaseMath.Deg2Rad(pRotation)));
                }
                catch
                {
                    pList.RemoveElement(element);
                }
            }
        }

        private void RotateGroup(VisualDrawingElementList pList, Matrix3x3 pRotation)
        {
            foreach (var element in new VisualDrawingElementList(pList.Elements))
            {
                try
                {
                    element.ExecuteTransform(pRotation);
                }
                catch
                {
                    pList.RemoveElement(element);
                }
            }
        }

        /// <summary>
        /// The offset is in file units and is multiplied by mUnit here, matching element
        /// coordinates that the create methods already scaled. Elements whose transform throws are
        /// removed.
        /// </summary>
        private void TranslateGroup(VisualDrawingElementList pList, double pX, double pY)
        {
            foreach (var element in new VisualDrawingElementList(pList.Elements))
            {
                try
                {
                    element.ExecuteTransform(Matrix3x3.CreateTranslation(new Vect2(pX, pY) * mUnit));
                }
                catch
                {
                    pList.RemoveElement(element);
                }
            }
        }

        /// <summary>
        /// Applies the extrusion mirror first, which scales x by the extrusion Z and is the
        /// identity for Z 1, and then the insert scale. Example: Z -1 with scale (2, 2) maps (1, 1)
        /// to (-2, 2).
        /// </summary>
        private void ScaleGroup(VisualDrawingElementList pList, Matrix3x3 pScale, double pExtrusionDirZ)
        {
            foreach (var element in new VisualDrawingElementList(pList.Elements))
            {
                try
                {
                    Matrix3x3 m = new Matrix3x3(pExtrusionDirZ, 0, 0, 0, 1, 0, 0, 0, 1);
                    element.ExecuteTransform(m);
                    element.ExecuteTransform(pScale);
                }
                catch
                {
                    pList.RemoveElement(element);
                }
            }
        }

        /// <summary>
        /// Gets and return with the Group ID of the given Block ID.
        /// </summary>
        private void GetOwnerHandler(string pBlockId, ref string pGroupId)
        {
            // An unknown handle leaves pGroupId unchanged, so the entity keeps the owner it
            // already had from mActualBlockName or a 102 reactor block.
            if (!mBlockIdsWithNames.ContainsKey(pBlockId))
            {
                return;
            }

            pGroupId = mBlockIdsWithNames[pBlockId];
        }

        /// <summary>
        /// Debug-only listing of visible layer ids, each marked by whether mLayersWithIds holds it.
        /// The Conditional attribute removes calls from non-DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        public void CountLayers()
        {
            Console.Out.WriteLine("***** COUNT LAYERS *****");

            foreach (var layerId in mDrawing.VisibleLayers)
            {
                Console.Out.Write(layerId.ToString() + " - ");

                if (mLayersWithIds.ContainsValue(layerId))
                {
                    Console.Out.WriteLine("van");
                }
                else
                {
                    Console.Out.WriteLine("nincs");
                }
            }
        }

        /// <summary>
        /// Removes closed polylines whose vertices match a hatch boundary, together with the shape
        /// built alongside each one. A polyline matches when, after a repeated closing vertex is
        /// dropped, it has the hatch's point count and each point approximately equals the hatch
        /// point at the same index. Example: hatch (0,0),(1,0),(1,1) matches polyline
        /// (0,0),(1,0),(1,1),(0,0). Only the first match is removed.
        /// </summary>
        private void DeleteHatchPolylines()
        {
            // This flag is reset for each polyline from the point counts; a point mismatch ends
            // the search for the current hatch.
            var allPointsEqual = true;
            List<Guid> handledPolylines = new List<Guid>();

            foreach (var shape in mHatches.Keys)
            {
                var hatchPoints = mHatches[shape];

                foreach (VisualPolyCurve polyline in mPolylines.Keys)
                {
                    if (handledPolylines.Contains(polyline.Id))
                    {
                        continue;
                    }

                    var polyPoints = mPolylines[polyline];

                    if (polyPoints.Count > 0)
                    {
                        if (polyPoints[0].ApproximateEquals(polyPoints[polyPoints.Count - 1]))
                        {
                            // This trims the list stored in mPolylines, the same List object
                            // ImportPolyline received, so later hatches see it without the closing
                            // vertex.
                            polyPoints.RemoveAt(polyPoints.Count - 1);
                        }
                    }

                    // Differing point counts leave the flag false, so such a polyline is not
                    // removed and the search moves on.
                    allPointsEqual = hatchPoints.Count == polyPoints.Count;

                    if (hatchPoints.Count == polyPoints.Count)
                    {
                        for (var i = 0; i < hatchPoints.Count; i++)
                        {
                            var p1 = hatchPoints[i];
                            var p2 = polyPoints[i];

                            if (!p1.ApproximateEquals(p2))
                            {
                                allPointsEqual = false;
                                break;
                            }
                        }

                        if (!allPointsEqual)
                        {
                            break;
                        }
                    }

                    if (allPointsEqual)
                    {
                        if (mDrawing.Contains(polyline.Id))
                        {
                            this.mDrawing.RemoveElement(polyline);
                        }

                        if (this.mPolylineHatches.ContainsKey(polyline.Id) &&
                            mDrawing.Contains(this.mPolylineHatches[polyline.Id]))
                        {
                            this.mDrawing.RemoveElement(this.mPolylineHatches[polyline.Id]);
                        }

                        // Without the database both were collected in mElements instead.
                        this.mElements.RemoveElements(this.mElements.Elements.Where(e => e == polyline ||
                            this.mPolylineHatches.ContainsKey(polyline.Id) && e.Id == this.mPolylineHatches[polyline.Id]).ToList());

                        // Recorded so that a later hatch skips this polyline instead of removing
                        // it again.
                        if (!handledPolylines.Contains(polyline.Id))
                        {
                            handledPolylines.Add(polyline.Id);
                        }
                    }
                }
            }

            // The three tables are emptied here as well as in CleanUp, since nothing reads them
            // after this step.
            mPolylines.Clear();
            mHatches.Clear();
            mPolylineHatches.Clear();
        }

        private VisualText.Align GetVisualTextAlignment(int verticalTextJustification, int horizontalTextJustification)
        {
            var align = VisualText.Align.BLEFT;

            switch (verticalTextJustification)
            {
                case 0: // vertical alignment: baseline

                    switch (horizontalTextJustification)
                    {
                        case 0: // Left

                            align = VisualText.Align.BLEFT;
                            break;

                        case 1: // Center

                            align = VisualText.Align.BCENTER;
                            break;

                        case 2: // Right

                            align = VisualText.Align.BRIGHT;
                            break;

                        case 3: // Aligned (if vertical alignment = 0)

                            align = VisualText.Align.BLEFT;
                            break;

                        case 4: // Middle (if vertical alignment = 0)

                            align = VisualText.Align.MCENTER;
                            break;

                        case 5: // Fit (if vertical alignment = 0)
                            align = VisualText.Align.BLEFT;
                            break;

                        default:
                            break;
                    }

                    break;

                case 1: // vertical alignment: bottom

                    switch (horizontalTextJustification)
                    {
                        case 0: // Left

                            align = VisualText.Align.BLEFT;
                            break;

                        case 1: // Center

                            align = VisualText.Align.BCENTER;
                            break;

                        case 2: // Right

                            align = VisualText.Align.BRIGHT;
                            break;

                        default:
                            break;
                    }
                    break;

                case 2: // vertical alignment: middle

                    switch (horizontalTextJustification)
                    {
                        case 0: // Left

                            align = VisualText.Align.MLEFT;
                            break;

                        case 1: // Center

                            align = VisualText.Align.MCENTER;
                            break;

                        case 2: // Right

                            align = VisualText.Align.MRIGHT;
                            break;

                        default:
                            break;
                    }
                    break;

                case 3: // vertical alignment: top
                    switch (horizontalTextJustification)
                    {
                        case 0: // Left
                            align = VisualText.Align.TLEFT;
                            break;

                        case 1: // Center
                            align = VisualText.Align.TCENTER;
                            break;

                        case 2: // Right
                            align = VisualText.Align.TRIGHT;
                            break;

                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }

            return align;
        }

        /// <summary>
        /// Create Simple Arc object.
        /// </summary>
        /// <param name="pLayer">Layer name</param>
        /// <param name="pStart">start vertex</param>
        /// <param name="pEnd">end vertex</param>
        /// <param name="pCenter">origo</param>
        /// <param name="pPositiveSweep">corresponds to AutoCAD clockwise parameter: 
        /// It is met if it is TRUE(i.e - is != 0).
        /// If it is FALSE(0), the arc is constructed in the counterclockwise</param>
        private VisualSimpleArc CreateSimpleArc(string pLayer, Vect2 pStart, Vect2 pEnd, Vect2 pCenter, bool pPositiveSweep)
        {
            // The layer id is looked up in mLayersWithIds, so a missing layer throws inside the
            // try. That error, like any factory error, returns null, and callers then skip the
            // element. Start and end are rounded to mDecimals and then scaled by mUnit; the centre
            // is only scaled.
            try
            {
                var pArc = mDrawing.Factory.GetVisualSimpleArc(this.mLayersWithIds[pLayer], mDrawing.ActualDrawingPriority,
                    RootElement, Matrix3x3.Identity, ImportForm.GenericResource,
                    Round(pStart) * this.mUnit, Round(pEnd) * this.mUnit, pCenter * this.mUnit, pPositiveSweep);

                pArc.IsSelectable = false;

                return pArc;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Create Polyline object.
        /// </summary>
        /// <param name="pLayer">Layer name</param>
        private VisualPolyCurve CreatePoly(string pLayer)
        {
            // This has no try/catch, so a layer without an id would throw. ImportPolyline calls it
            // only after checking mLayersWithIds.
            var pPoly = mDrawing.Factory.GetVisualPolyCurve(this.mLayersWithIds[pLayer], mDrawing.ActualDrawingPriority,
                RootElement, Matrix3x3.Identity, ImportForm.GenericResource);

            pPoly.IsSelectable = false;

            return pPoly;
        }

        /// <summary>
        /// Create Shape object.
        /// </summary>
        /// <param name="pLayer">Layer name</param>
        private VisualShape CreateShape(string pLayer)
        {
            // Same guard as CreatePoly: ImportPolyline and HatchModule check the layer before
            // calling.
            var pShape = mDrawing.Factory.GetVisualShape(this.mLayersWithIds[pLayer], mDrawing.ActualDrawingPriority,
                RootElement, Matrix3x3.Identity, ImportForm.GenericResource);

            pShape.IsSelectable = false;

            return pShape;
        }

        /// <summary>
        /// Create Line object.
        /// </summary>
        private VisualCurve CreateLine(Vect2 v1, Vect2 v2, string pLayer, VisualDrawingElement pParent)
        {
            // pParent is RootElement for standalone lines, or the polycurve or shape the new line
            // will belong to. Both ends are rounded and scaled by mUnit, and any failure returns
            // null.
            try
            {
                var pLine = mDrawing.Factory.GetVisualLine(this.mLayersWithIds[pLayer], mDrawing.ActualDrawingPriority,
                    pParent, Matrix3x3.Identity, ImportForm.GenericResource,
                    Round(v1) * this.mUnit, Round(v2) * this.mUnit);

                pLine.IsSelectable = false;

                return pLine;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Create a bulge (Simple Arc with explicit defined radius) object.
        /// </summary>
        private VisualCurve CreateBulge(Vect2 v1, Vect2 v2, double pBulge, string pLayer, VisualDrawingElement pParent)
        {
            // The radius handed to the factory is bulge times half the chord, sign included.
            // Example: bulge 1 between (0,0) and (2,0) gives radius 1. Failures return null.
            var radAngle = Math.Atan(pBulge);
            var simpleRadius = pBulge * Vect2.Distance(v2, v1) / 2;

            try
            {
                var pBzrCurve = mDrawing.Factory.GetVisualSimpleArc(this.mLayersWithIds[pLayer], mDrawing.ActualDrawingPriority,
                    pParent, Matrix3x3.Identity, ImportForm.GenericResource,
                    Round(v1) * this.mUnit, Round(v2) * this.mUnit, simpleRadius * this.mUnit);

                pBzrCurve.IsSelectable = false;

                return pBzrCurve;
            }
            catch
            {
                return null;
            }
        }

        private VisualCurve CreateHatchArc(Vect2 v1, Vect2 v2, Arc pArc, string pLayer, VisualDrawingElement pParent)
        {
            // The arc runs between the two boundary vertices about the stored centre. A nonzero
            // code 73 value becomes the direction flag. Radius and angles are not passed.
            try
            {
                var pArcCurve = mDrawing.Factory.GetVisualSimpleArc(this.mLayersWithIds[pLayer], mDrawing.ActualDrawingPriority,
                    pParent, Matrix3x3.Identity, ImportForm.GenericResource, Round(v1) * this.mUnit, Round(v2) * this.mUnit,
                    new Vect2(pArc.CenterX, pArc.CenterY) * this.mUnit, pArc.IsCounterClockwise != 0);

                pArcCurve.IsSelectable = false;

                return pArcCurve;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Scales x by the extrusion Z. With Z -1 this mirrors the element across the y axis.
        /// </summary>
        private void MirrorElement(VisualDrawingElement pElement, double pExtrusionDirZ)
        {
            var mirrorMatrix = new Matrix3x3(pExtrusionDirZ, 0, 0, 0, 1, 0, 0, 0, 1);

            pElement.ExecuteTransform(mirrorMatrix);
        }

        /// <summary>
        /// Counts newline characters in 32768-character chunks, starting at 1, so the last line
        /// counts even without a trailing newline. It reads the reader to its end.
        /// </summary>
        private int GetLineNr(TextReader pReader)
        {
            char[] cs = new char[32768];
            int lines = 1;
            int readed;

            while ((readed = pReader.Read(cs, 0, cs.Length)) > 0)
            {
                for (int i = 0; i < readed; i++)
                {
                    if (cs[i] == '\n')
                    {
                        lines++;
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Rounds each coordinate to mDecimals places with halves away from zero. At 2 decimals,
        /// 0.125 becomes 0.13 and -0.125 becomes -0.13.
        /// </summary>
        private Vect2 Round(Vect2 vertex)
        {
            return new Vect2(
                Math.Round(vertex.x, mDecimals, MidpointRounding.AwayFromZero),
                Math.Round(vertex.y, mDecimals, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// With the database, an element whose id is already there is not added again. Without it,
        /// every call appends to mElements.
        /// </summary>
        private void AddElement(VisualDrawingElement element)
        {
            if (this.AddToDatabase)
            {
                if (!this.mDrawing.Contains(element.Id))
                {
                    this.mDrawing.AddElement(element);
                }
            }
            else
            {
                this.mElements.AddElement(element);
            }
        }

        /// <summary>
        /// Groups go to the database or to mImportedGroups, following the same AddToDatabase switch
        /// as elements.
        /// </summary>
        private void AddElement(VisualDrawingGroup element)
        {
            if (this.AddToDatabase)
            {
                this.mDrawing.AddGroup(element.Id, element);
            }
            else
            {
                this.mImportedGroups.Add(element);
            }
        }

        /// <summary>
        /// Builds one polygon from the single selected shape by appending each curve's start and
        /// end vertex in the order Contours and the curves yield them, so shared corners appear
        /// twice. Any other selection sets mErrorMessage and returns null, and StoreSelection then
        /// stores nothing.
        /// </summary>
        private List<SimplePolygon2> StoreElementAsOutlinePolygon()
        {
            var selectedElement = this.mDrawing.SelectedElements.FirstOrDefault() as VisualShape;

            if (mDrawing.SelectedCount == 1 && selectedElement != null)
            {
                var storedVertices =
                    new List<Vect2>(selectedElement.MainContourVertexCount + selectedElement.HoleCount * 6);

                foreach (var contour in selectedElement.Contours)
                {
                    foreach (var curve in contour)
                    {
                        storedVertices.Add(curve.GetStartVertex());
                        storedVertices.Add(curve.GetEndVertex());
                    }
                }

                return new List<SimplePolygon2>() { new SimplePolygon2(storedVertices) };
            }

            this.mErrorMessage = "Invalid selection for this type";

            return null;
        }

        /// <summary>
        /// Each selected line becomes one segment, and each curve of a selected polycurve becomes
        /// one segment from its start to its end vertex, so arcs are stored as chords. Other
        /// element types are ignored, and an empty selection yields an empty list.
        /// </summary>
        private List<LineSegment2> StoreElementsAsDivision()
        {
            var storedElements = new List<LineSegment2>();
            var selection = this.mDrawing.SelectedElementsCopy;

            foreach (var selectedElement in selection)
            {
                if (selectedElement is VisualLine)
                {
                    var division = new LineSegment2((selectedElement as VisualLine).StartVertex,
                        (selectedElement as VisualLine).EndVertex);

                    storedElements.Add(division);
                }
                else if (selectedElement is VisualPolyCurve)
                {
                    var poly = selectedElement as VisualPolyCurve;

                    for (int i = 0; i < poly.CurveCount; i++)
                    {
                        var division = new LineSegment2(poly[i].GetStartVertex(), poly[i].GetEndVertex());
                        storedElements.Add(division);
                    }
                }
            }

            return storedElements;
        }

        /// <summary>
        /// Shapes are tested first, so a shape becomes a polygon of curve end points; lines and
        /// polycurve curves become segments. Only non-empty categories are added to the dictionary.
        /// </summary>
        private void StoreElementsAsBackgroundDrawing(
            ref Dictionary<ImportBase.ElementType, object> pStoredElements)
        {
            var shapes = new List<SimplePolygon2>();
            var lines = new List<LineSegment2>();
            var selection = this.mDrawing.SelectedElementsCopy;

            foreach (var selectedElement in selection)
            {
                if (selectedElement is VisualShape)
                {
                    var pre = new List<Vect2>();

                    foreach (var contour in (selectedElement as VisualShape).Contours)
                    {
                        foreach (var curve in contour)
                        {
                            pre.Add(curve.GetStartVertex());
                            pre.Add(curve.GetEndVertex());
                        }
                    }

                    shapes.Add(new SimplePolygon2(pre));
                }
                else if (selectedElement is VisualLine)
                {
                    var division = new LineSegment2((selectedElement as VisualLine).StartVertex,
                        (selectedElement as VisualLine).EndVertex);

                    lines.Add(division);
                }
                else if (selectedElement is VisualPolyCurve)
                {
                    var poly = selectedElement as VisualPolyCurve;

                    for (int i = 0; i < poly.CurveCount; i++)
                    {
                        var division = new LineSegment2(poly[i].GetStartVertex(), poly[i].GetEndVertex());
                        lines.Add(division);
                    }
                }
            }

            if (shapes.Count > 0)
            {
                pStoredElements.Add(ImportBase.ElementType.OutlinePolygon, shapes);
            }

            if (lines.Count > 0)
            {
                pStoredElements.Add(ImportBase.ElementType.Division, lines);
            }
        }

        #region Dxf module metods

        /// <summary>
        /// Reads one LINE up to the next 0 pair and leaves that pair in the out parameters for the
        /// caller to dispatch. Code 8 names the layer and creates it on first use, 10/20 and 11/21
        /// are the ends, 230 is the extrusion Z, and the owner comes from mActualBlockName, a 330
        /// handle or a 102 reactor block.
        /// </summary>
        private void LineModule(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            var layer = "";
            var blockName = mActualBlockName;
            double x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            double extrusionDirZ = 1;

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                switch (pGroupCode)
                {
                    case "8":
                        layer = pValue;
                        AddLayerToDatabase(layer);
                        break;
                    case "10":
                        x1 = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        y1 = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "11":
                        x2 = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "21":
                        y2 = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    // A 102 block is read up to its closing 102 pair. A 330 handle inside it that
                    // names a collected block or group becomes the owner, which is how entities
                    // join a GROUP's list.
                    case "102":
                        do
                        {
                            this.GetLineCouple(pReader, out pGroupCode, out pValue);

                            if (pGroupCode.Equals("330") && mElementsByGroupName.ContainsKey(pValue))
                            {
                                blockName = pValue;
                            }
                        }
                        while (!pGroupCode.Equals("102"));

                        break;
                    case "230":
                        extrusionDirZ = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "330":
                        this.GetOwnerHandler(pValue, ref blockName);
                        break;
                }
            }
            while (!pGroupCode.Equals("0"));

            // The line is dropped when its layer has no id, when both ends lie at the origin, or
            // when the scaled ends nearly coincide.
            if (mImport && mLayersWithIds.ContainsKey(layer))
            {
                Vect2 v1 = new Vect2(x1, y1) * mUnit;
                Vect2 v2 = new Vect2(x2, y2) * mUnit;

                if (ApproximateComparer.Default.IsZero(ref v1) && ApproximateComparer.Default.IsZero(ref v2))
                {
                    return;
                }

                if (BaseMath.NearZero(v1 - v2, 0.001) || v1.ApproximateEquals(v2))
                {
                    return;
                }

                // The ends were scaled by mUnit only for the checks above. CreateLine scales
                // again, so the unscaled values are passed.
                var pLine = this.CreateLine(v1 / mUnit, v2 / mUnit, layer, RootElement);

                if (pLine == null)
                {
                    return;
                }

                if (!ApproximateComparer.Default.Equals(1, extrusionDirZ))
                {
                    this.MirrorElement(pLine, extrusionDirZ);
                }

                // An owned line is kept only while scanning, in its owner's list. In the final
                // pass the same entity is skipped here and reaches the output through
                // AddBlockToDatabase when an INSERT places its block.
                if (string.IsNullOrEmpty(blockName))
                {
                    this.AddElement(pLine);
                }
                else
                {
                    if (mScanningBlocks)
                    {
                        this.mElementsByGroupName[blockName].Add(pLine);
                    }
                }
            }
        }

        /// <summary>
        /// Reads one LWPOLYLINE. Each code 20 completes a vertex with the latest code 10, and a 42
        /// bulge is keyed by the vertex read just before it, so the bulge belongs to the segment
        /// starting there. A repeated position keeps its first bulge. Code 70 is stored as read,
        /// and ImportPolyline treats only the value 1 as closed.
        /// </summary>
        private void LwPolylineModule(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            var layer = "";
            var blockName = mActualBlockName;
            double x = 0, y = 0;
            double extrusionDirZ = 1;
            var numOfElements = 0;
            var isClosed = 0;
            var bulge = 0.0;
            var vertices = new List<Vect2>();
            var bulges = new Dictionary<Vect2, double>();

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                switch (pGroupCode)
                {
                    case "8":
                        layer = pValue;
                        AddLayerToDatabase(layer);
                        break;
                    case "90":
                        var num = int.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "70":
                        isClosed = int.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "10":
                        x = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        y = double.Parse(pValue, CultureInfo.InvariantCulture);
                        vertices.Add(new Vect2(x, y));
                        numOfElements++;
                        break;
                    case "42":
                        bulge = double.Parse(pValue, CultureInfo.InvariantCulture);

                        if (!bulges.ContainsKey(new Vect2(x, y)))
                        {
                            bulges.Add(new Vect2(x, y), bulge);
                        }

                        break;
                    case "102":
                        do
                        {
                            this.GetLineCouple(pReader, out pGroupCode, out pValue);

                            if (pGroupCode.Equals("330") && mElementsByGroupName.ContainsKey(pValue))
                            {
                                blockName = pValue;
                            }
                        }
                        while (!pGroupCode.Equals("102"));

                        break;
                    case "230":
                        extrusionDirZ = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "330":
                        this.GetOwnerHandler(pValue, ref blockName);
                        break;
                }
            }
            while (!pGroupCode.Equals("0"));

            if (mImport)
            {
                // Owner, layer and extrusion handling match LineModule and happen inside
                // ImportPolyline.
                ImportPolyline(layer, vertices, bulges, isClosed, extrusionDirZ, blockName, true);
            }
        }

        /// <summary>
        /// Reads an old-style POLYLINE. Header pairs are read until the first VERTEX, then
        /// ReadPolygonVertices reads all vertices up to SEQEND and the header loop ends. The SEQEND
        /// pair is left in the out parameters, and the caller skips it.
        /// </summary>
        private void PolylineModule(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            var layer = "";
            var blockName = mActualBlockName;
            double x = 0, y = 0;
            double extrusionDirZ = 1;
            var isClosed = 0;
            var bulge = 0.0;
            var vertices = new List<Vect2>();
            var bulges = new Dictionary<Vect2, double>();

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                if (pGroupCode.Equals("0") && pValue.Equals("VERTEX"))
                {
                    // The returned list replaces vertices, so a point read from the header's own
                    // 10/20 pairs is not kept. Bulges from the vertices go into the same
                    // dictionary.
                    vertices = this.ReadPolygonVertices(pReader, out pGroupCode, out pValue, ref bulges);
                    break;
                }
                else
                {
                    switch (pGroupCode)
                    {
                        case "8":
                            layer = pValue;
                            AddLayerToDatabase(layer);
                            break;
                        case "70":
                            isClosed = int.Parse(pValue, CultureInfo.InvariantCulture);
                            break;
                        case "10":
                            x = double.Parse(pValue, CultureInfo.InvariantCulture);
                            break;
                        case "20":
                            y = double.Parse(pValue, CultureInfo.InvariantCulture);
                            vertices.Add(new Vect2(x, y));
                            break;
                        case "42":
                            bulge = double.Parse(pValue, CultureInfo.InvariantCulture);

                            if (!bulges.ContainsKey(new Vect2(x, y)))
                            {
                                bulges.Add(new Vect2(x, y), bulge);
                            }

                            break;
                        case "102":
                            do
                            {
                                this.GetLineCouple(pReader, out pGroupCode, out pValue);

                                if (pGroupCode.Equals("330") && mElementsByGroupName.ContainsKey(pValue))
                                {
                                    blockName = pValue;
                                }
                            }
                            while (!pGroupCode.Equals("102"));

                            break;
                        case "230":
                            extrusionDirZ = double.Parse(pValue, CultureInfo.InvariantCulture);
                            break;
                        case "330":
                            this.GetOwnerHandler(pValue, ref blockName);
                            break;
                    }
                }
            }
            while (!pGroupCode.Equals("0"));

            if (mImport)
            {
                ImportPolyline(layer, vertices, bulges, isClosed, extrusionDirZ, blockName, false);
            }
        }

        /// <summary>
        /// Each VERTEX's 10/20 pair becomes one point, and a 42 bulge is keyed by the latest point
        /// in the caller's dictionary. Reading stops at the SEQEND value. At end of stream the
        /// points read so far are returned.
        /// </summary>
        private List<Vect2> ReadPolygonVertices(StreamReader pReader, out string pGroupCode,
            out string pValue, ref Dictionary<Vect2, double> bulges)
        {
            double x = 0, y = 0;
            double bulge = 0;
            var vertices = new List<Vect2>();

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return vertices;
                }

                switch (pGroupCode)
                {
                    case "10":
                        x = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        y = double.Parse(pValue, CultureInfo.InvariantCulture);
                        vertices.Add(new Vect2(x, y));
                        break;
                    case "42":
                        bulge = double.Parse(pValue, CultureInfo.InvariantCulture);

                        if (!bulges.ContainsKey(new Vect2(x, y)))
                        {
                            bulges.Add(new Vect2(x, y), bulge);
                        }

                        break;
                }
            }
            while (!pValue.Equals("SEQEND"));

            return vertices;
        }

        /// <summary>
        /// Builds a VisualPolyCurve of lines or bulge arcs, and a second set of matching curves
        /// parented to a shape. Consecutive near-equal vertices are skipped. A closed polyline,
        /// flag 1, gets a closing segment on the polycurve, and the shape receives the curves as
        /// its main contour. Open polylines are emitted as the polycurve, closed ones as the shape,
        /// and owned ones are stored as the polycurve while scanning.
        /// </summary>
        private void ImportPolyline(string pLayer, List<Vect2> pVertices, Dictionary<Vect2, double> pBulges,
            int pIsClosed, double pExtrusionDirZ, string pGroupId, bool isLwPoly)
        {
            if (mLayersWithIds.ContainsKey(pLayer))
            {
                var contour = new List<VisualCurve>();

                VisualShape pShape = this.CreateShape(pLayer);
                VisualPolyCurve pPoly = this.CreatePoly(pLayer);

                // Example: closed vertices A, B, C give A→B and B→C. At i = 1, the last index, the
                // closing segment C→A is added to the polycurve only.
                for (var i = 0; i < pVertices.Count - 1; i++)
                {
                    if (pVertices[i].ApproximateEquals(pVertices[i + 1]))
                    {
                        continue;
                    }

                    if (!pBulges.ContainsKey(pVertices[i]))
                    {
                        var pLine = CreateLine(pVertices[i], pVertices[i + 1], pLayer, pPoly);

                        if (pLine != null)
                        {
                            pPoly.AddEndingCurve(pLine);
                            // The contour gets a second curve created with the shape as parent;
                            // the polycurve's curve keeps the poly as parent.
                            contour.Add(CreateLine(pVertices[i], pVertices[i + 1], pLayer, pShape));
                        }
                    }
                    else
                    {
                        var bzrCurve = CreateBulge(pVertices[i], pVertices[i + 1], pBulges[pVertices[i]], pLayer, pPoly);

                        if (bzrCurve != null)
                        {
                            pPoly.AddEndingCurve(bzrCurve);
                            contour.Add(CreateBulge(pVertices[i], pVertices[i + 1], pBulges[pVertices[i]], pLayer, pShape));
                        }
                    }

                    if (i == pVertices.Count - 2 && pIsClosed == 1)
                    {
                        VisualCurve line = null;

                        // cover look and see whether the poly is closed already:
                        if (pVertices[0].ApproximateEquals(pVertices[i + 1]))
                        {
                            if (!pBulges.ContainsKey(pVertices[i]))
                            {
                                line = this.CreateLine(pVertices[i], pVertices[i + 1], pLayer, pPoly);
                            }
                            else
                            {
                                line = this.CreateBulge(pVertices[i], pVertices[i + 1], pBulges[pVertices[i]], pLayer, pPoly);
                            }
                        }
                        else
                        {
                            // The closing segment uses the bulge stored for the last vertex, since
                            // a bulge belongs to the segment that starts at its vertex.
                            if (!pBulges.ContainsKey(pVertices[i + 1]))
                            {
                                line = this.CreateLine(pVertices[i + 1], pVertices[0], pLayer, pPoly);
                            }
                            else
                            {
                                line = this.CreateBulge(pVertices[i + 1], pVertices[0], pBulges[pVertices[i + 1]], pLayer, pPoly);
                            }
                        }

                        if (line != null)
                        {
                            pPoly.AddEndingCurve(line);
                        }
                    }
                }

                // Fewer than two distinct vertices leave the contour empty, and nothing is
                // emitted.
                if (contour.Count == 0)
                {
                    return;
                }

                // Only closed polylines are registered for the hatch comparison in
                // DeleteHatchPolylines, and only they give the shape a main contour.
                if (pIsClosed == 1 && !mPolylines.ContainsKey(pPoly) && contour.Count > 0)
                {
                    mPolylines.Add(pPoly, pVertices);

                    pShape.SetMainContour(contour);
                    this.mPolylineHatches.Add(pPoly.Id, pShape.Id);
                }

                if (!ApproximateComparer.Default.Equals(1, pExtrusionDirZ))
                {
                    this.MirrorElement(pPoly, pExtrusionDirZ);
                    this.MirrorElement(pShape, pExtrusionDirZ);
                }

                if (string.IsNullOrEmpty(pGroupId))
                {
                    if (pIsClosed != 1)
                    {
                        // Open polylines are added as curves, closed ones only as filled shapes,
                        // and both go through AddElement, which honours AddToDatabase.
                        this.AddElement(pPoly);
                    }
                    else
                    {
                        this.AddElement(pShape);
                    }
                }
                else
                {
                    // An owned polyline is stored as the polycurve even when closed, and only
                    // while blocks are being scanned.
                    if (mScanningBlocks)
                    {
                        this.mElementsByGroupName[pGroupId].Add(pPoly);
                    }
                }
            }
        }

        /// <summary>
        /// Reads one ARC: centre 10/20, radius 40 and angles 50/51 in degrees. The variable
        /// sweepAngle holds the code 51 end angle until it is converted below. Owner handling
        /// matches LineModule.
        /// </summary>
        private void ArcModule(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            var layer = "";
            var blockName = mActualBlockName;
            double x = 0, y = 0, r = 0, startAngle = 0, sweepAngle = 0;
            var extrusionDirZ = 1.0;

            do
            {
                this.GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                switch (pGroupCode)
                {
                    case "8":
                        layer = pValue;
                        AddLayerToDatabase(layer);
                        break;
                    case "10":
                        x = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        y = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "40":
                        r = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "50":
                        startAngle = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "51":
                        sweepAngle = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "102":
                        do
                        {
                            this.GetLineCouple(pReader, out pGroupCode, out pValue);

                            if (pGroupCode.Equals("330") && mElementsByGroupName.ContainsKey(pValue))
                            {
                                blockName = pValue;
                            }
                        }
                        while (!pGroupCode.Equals("102"));

                        break;
                    case "230":
                        extrusionDirZ = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "330":
                        this.GetOwnerHandler(pValue, ref blockName);
                        break;
                }
            }
            while (!pGroupCode.Equals("0"));

            if (mImport && mLayersWithIds.ContainsKey(layer))
            {
                // The radius is scaled to drawing units and made non-negative.
                r = Math.Abs(r * mUnit);

                // For a mirrored arc (Z < 0) the angles are reflected and swapped. Example: start
                // 300 and end 60 become 120 and 240.
                if (extrusionDirZ < 0)
                {
                    var mirroredStart = 180 - sweepAngle;
                    sweepAngle = 180 - startAngle;
                    startAngle = mirroredStart;
                }

                var startAngleDegree = startAngle;
                // Converts the end angle into a counterclockwise sweep and wraps negatives.
                // Example: start 300 and end 60 give -240, which becomes 120. Equal start and end
                // give a sweep of 0.
                var sweepAngleDegree = sweepAngle - startAngleDegree;

                if (sweepAngleDegree < 0)
                {
                    sweepAngleDegree += 360;
                }

                // The centre's x is multiplied by the extrusion Z, so a mirrored arc's centre
                // moves with its reflected angles.
                var center = new Vect2(x * extrusionDirZ * mUnit, y * mUnit);

                Vect2 start, end;

                // Sweeps here are never negative, so GetStartEndVertex returns true.
                // CreateSimpleArc receives that as its direction flag.
                var positive = this.GetStartEndVertex(r, startAngleDegree, sweepAngleDegree, center, out start, out end);

                // Points are divided back by mUnit because CreateSimpleArc applies mUnit itself.
                var pArc = this.CreateSimpleArc(layer, start / mUnit, end / mUnit, center / mUnit, positive);

                if (pArc == null)
                {
                    return;
                }

                if (string.IsNullOrEmpty(blockName))
                {
                    this.AddElement(pArc);
                }
                else
                {
                    if (mScanningBlocks)
                    {
                        this.mElementsByGroupName[blockName].Add(pArc);
                    }
                }
            }
        }

        /// <summary>
        /// Computes the end points of a circular arc about pCenter from angles in degrees. A
        /// negative sweep is turned into a positive one that starts at start plus sweep. The two
        /// points are then swapped so the result still begins at the requested start, and false is
        /// returned. Example: radius 2, start 0, sweep 90, centre (5,5) gives start (7,5) and end
        /// (5,7).
        /// </summary>
        private bool GetStartEndVertex(double pRadius, double pStartAngle, double pSweepAngle,
            Vect2 pCenter, out Vect2 pStart, out Vect2 pEnd)
        {
            var pNegativeSweep = pSweepAngle < 0;
            pStartAngle = pSweepAngle < 0 ? pStartAngle + pSweepAngle : pStartAngle;

            if (pStartAngle < 0)
            {
                pStartAngle += 360;
            }

            // ez megkérdőjelezhető:
            pSweepAngle = pNegativeSweep ? -pSweepAngle : pSweepAngle;

            var startAngle = BaseMath.Deg2Rad(pStartAngle);
            var sWeepAngle = BaseMath.Deg2Rad(pSweepAngle);

            if (sWeepAngle < 0)
            {
                sWeepAngle += 2 * Math.PI;
            }

            var a = pRadius;
            var b = pRadius;

            // Dividing both components by the same radius keeps the direction, so startVectAngle
            // is the start angle as normalised by Vect2.Angle. A value equal to 2π is treated as
            // 0.
            var startVect = new Vect2(Math.Cos(startAngle), Math.Sin(startAngle));
            startVect.x = startVect.x / a;
            startVect.y = startVect.y / b;

            var startVectAngle = startVect.Angle;

            if (ApproximateComparer.Default.Equals(startVectAngle, 2 * Math.PI))
            {
                startVectAngle = 0.0;
            }

            var endVect = new Vect2(Math.Cos(startAngle + sWeepAngle), Math.Sin(startAngle + sWeepAngle));
            endVect.x = endVect.x / a;
            endVect.y = endVect.y / b;

            var endVectAngle = endVect.Angle;

            // When 0 lies between the start and end angles, 2π is added to the end angle. A
            // difference above 2π is reduced by 2π, so the 0 to 90 degree example ends with a
            // sweep of π/2.
            if (ApproximateComparer.Default.InInterval(0.0, startVectAngle, endVectAngle))
            {
                endVectAngle += 2 * Math.PI;
            }

            var sweepAngle = endVectAngle - startVectAngle;

            if (sweepAngle > 2.0 * Math.PI)
            {
                sweepAngle -= 2.0 * Math.PI;
            }

            // The axes are the unit vectors, so this transform only moves the points by pCenter.
            var dxfToVisualdrawing = Matrix3x3
                .CreateTransform(new Vect2(1.0, .0), new Vect2(.0, 1.0),
                pCenter);

            var start = Vect2.Zero;

            if (!pNegativeSweep)
            {
                start = new Vect2(a * Math.Cos(startVectAngle), b * Math.Sin(startVectAngle));
            }
            else
            {
                var tempRadianAngle = startVectAngle + sweepAngle;
                start = new Vect2(a * Math.Cos(tempRadianAngle), b * Math.Sin(tempRadianAngle));
            }

            pStart = dxfToVisualdrawing.HomogeneTransform(start);

            var end = Vect2.Zero;

            if (!pNegativeSweep)
            {
                var tempRadianAngle = startVectAngle + sweepAngle;
                end = new Vect2(a * Math.Cos(tempRadianAngle), b * Math.Sin(tempRadianAngle));
            }
            else
            {
                end = new Vect2(a * Math.Cos(startVectAngle), b * Math.Sin(startVectAngle));
            }

            pEnd = dxfToVisualdrawing.HomogeneTransform(end);

            return !pNegativeSweep;
        }

        /// <summary>
        /// A circle becomes a simple arc sweeping 360 degrees from angle 0, so its start and end
        /// fall on the same point: centre (1,1) with radius 2 gives (3,1) for both, up to rounding.
        /// Centre and radius stay in file units because CreateSimpleArc applies mUnit. No extrusion
        /// code is read.
        /// </summary>
        private void CircleModule(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            var layer = "";
            var blockName = mActualBlockName;
            double x = 0, y = 0, r = 0;

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                switch (pGroupCode)
                {
                    case "8":
                        layer = pValue;
                        AddLayerToDatabase(layer);
                        break;
                    case "10":
                        x = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        y = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "40":
                        r = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "102":
                        do
                        {
                            this.GetLineCouple(pReader, out pGroupCode, out pValue);

                            if (pGroupCode.Equals("330") && mElementsByGroupName.ContainsKey(pValue))
                            {
                                blockName = pValue;
                            }
                        }
                        while (!pGroupCode.Equals("102"));

                        break;
                    case "330":
                        this.GetOwnerHandler(pValue, ref blockName);
                        break;
                }
            }
            while (!pGroupCode.Equals("0"));

            if (mImport && mLayersWithIds.ContainsKey(layer))
            {
                var center = new Vect2(x, y);
                Vect2 start, end;
                var positive = this.GetStartEndVertex(r, 0, 360, center, out start, out end);

                var pArc = CreateSimpleArc(layer, start, end, center, positive);

                if (pArc == null)
                {
                    return;
                }

                pArc.IsSelectable = false;

                if (string.IsNullOrEmpty(blockName))
                {
                    this.AddElement(pArc);
                }
                else
                {
                    if (mScanningBlocks)
                    {
                        this.mElementsByGroupName[blockName].Add(pArc);
                    }
                }
            }
        }

        /// <summary>
        /// Consumes a DIMENSION entity up to the next 0 pair and creates its layer on first use. A
        /// malformed coordinate throws FormatException, which ReadEntities reports.
        /// </summary>
        private void DimensionModule(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            var layer = "";
            var blockName = mActualBlockName;
            double x1 = 0, y1 = 0, x2 = 0, y2 = 0;

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                switch (pGroupCode)
                {
                    case "8":
                        layer = pValue;
                        AddLayerToDatabase(layer);
                        break;
                    case "13":
                        x1 = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "23":
                        y1 = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "14":
                        x2 = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "24":
                        y2 = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "102":
                        do
                        {
                            this.GetLineCouple(pReader, out pGroupCode, out pValue);

                            if (pGroupCode.Equals("330") && mElementsByGroupName.ContainsKey(pValue))
                            {
                                blockName = pValue;
                            }
                        }
                        while (!pGroupCode.Equals("102"));

                        break;
                }
            }
            while (!pGroupCode.Equals("0"));

            if (mImport && mLayersWithIds.ContainsKey(layer))
            {
                Vect2 v1 = new Vect2(x1, y1);
                Vect2 v2 = new Vect2(x2, y2);
            }
        }

        /// <summary>
        /// Consumes an MTEXT entity up to the next 0 pair, creating its layer on first use and
        /// following owner codes like the other modules. Number fields are parsed, so a malformed
        /// one raises FormatException.
        /// </summary>
        private void MTextModule(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            var layer = "";
            var blockName = mActualBlockName;
            var text = string.Empty;

            Vect3 insertPoint = new Vect3();

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                switch (pGroupCode)
                {
                    case "8":
                        layer = pValue;
                        AddLayerToDatabase(layer);
                        break;
                    case "10":
                        double startX = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        double startY = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "40":
                        double textHeight = double.Parse(pValue, CultureInfo.InvariantCulture) * mUnit;
                        break;
                    case "11":
                        // X coordinate in WCS
                        insertPoint.x = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "21":
                        // Y coordinate in WCS
                        insertPoint.y = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "31":
                        // Z coordinate in WCS
                        insertPoint.z = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "50":
                        // rotation angle, in degrees
                        double rotationAngle = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "102":
                        do
                        {
                            this.GetLineCouple(pReader, out pGroupCode, out pValue);

                            if (pGroupCode.Equals("330") && mElementsByGroupName.ContainsKey(pValue))
                            {
                                blockName = pValue;
                            }
                        }
                        while (!pGroupCode.Equals("102"));

                        break;
                    case "330":
                        this.GetOwnerHandler(pValue, ref blockName);
                        break;
                }
            }
            while (!pGroupCode.Equals("0"));
        }

        /// <summary>
        /// Consumes a TEXT entity up to the next 0 pair in the same way as MTextModule. The parses
        /// still raise FormatException on malformed numbers.
        /// </summary>
        private void TextModule(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            var layer = "";
            var blockName = mActualBlockName;
            var text = string.Empty;
            Vect3 insertPoint = new Vect3();

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                switch (pGroupCode)
                {
                    case "8":
                        layer = pValue;
                        AddLayerToDatabase(layer);
                        break;
                    // starting point
                    case "10":
                        double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    // starting point
                    case "20":
                        double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    // text height 
                    case "40":
                        double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;

                    case "72":
                        int.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "73":
                        int.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "11":
                        // X coordinate in WCS
                        insertPoint.x = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "21":
                        // Y coordinate in WCS
                        insertPoint.y = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "31":
                        // Z coordinate in WCS
                        insertPoint.z = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "102":
                        do
                        {
                            this.GetLineCouple(pReader, out pGroupCode, out pValue);

                            if (pGroupCode.Equals("330") && mElementsByGroupName.ContainsKey(pValue))
                            {
                                blockName = pValue;
                            }
                        }
                        while (!pGroupCode.Equals("102"));

                        break;
                    case "330":
                        this.GetOwnerHandler(pValue, ref blockName);
                        break;
                }
            }
            while (!pGroupCode.Equals("0"));
        }

        /// <summary>
        /// Reads one HATCH boundary into a vertex list and a map from vertex to arc edge. While the
        /// edge type is 1, points come from 10/20 pairs and line-edge ends from 11/21, and each
        /// point is added once. An arc edge, 72 = 2, is keyed at the last point read and filled
        /// from later codes. The first 72 pair of the entity is skipped.
        /// </summary>
        private void HatchModule(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            var layer = "";
            var blockName = mActualBlockName;
            double x = 0.0, y = 0.0;
            double extrusionDirZ = 1;
            bool isFirst = true;
            int edgeType = 1;
            Arc pArc = null;
            
            Dictionary<Vect2, Arc> bulges = new Dictionary<Vect2, Arc>();
            int counter = 0;
            int expectedVerticesCount = 1;
            int loopCount = 1;

            List<Vect2> vertices = new List<Vect2>();

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }

                switch (pGroupCode)
                {
                    case "8":
                        layer = pValue;
                        AddLayerToDatabase(layer);
                        break;
                    case "93":
                        expectedVerticesCount = int.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "92":
                        var boundaryPathType = int.Parse(pValue, CultureInfo.InvariantCulture);
                        break;

                    // boundary path data
                    // edge type
                    case "72":
                        if (!isFirst)
                        {
                            edgeType = int.Parse(pValue, CultureInfo.InvariantCulture);

                            if (edgeType == 2)
                            {
                                pArc = new Arc();

                                if (!bulges.ContainsKey(new Vect2(x, y)))
                                {
                                    bulges.Add(new Vect2(x, y), pArc);
                                }
                            }
                        }
                        else
                        {
                            isFirst = false;
                        }

                        break;

                    case "10":
                        if (edgeType == 1)
                        {
                            // continue inside the switch jumps to the loop condition of the
                            // do-while and skips this pair. Pairs of codes 10 and 20 are ignored
                            // until a code 93 count above 1 has been read.
                            if (expectedVerticesCount <= 1) continue;

                            x = double.Parse(pValue, CultureInfo.InvariantCulture);
                        }
                        else if (edgeType == 2)
                        {
                            pArc.CenterX = double.Parse(pValue, CultureInfo.InvariantCulture);
                        }

                        break;
                    case "20":
                        if (edgeType == 1)
                        {
                            if (expectedVerticesCount <= 1) continue;

                            // At most the code 93 count of points is taken. A duplicate point
                            // still counts toward the limit without being added. Example: 93 = 4
                            // with points A, B, A, C gives A, B, C.
                            if (counter < expectedVerticesCount)
                            {
                                y = double.Parse(pValue, CultureInfo.InvariantCulture);
                                if (!vertices.Contains(new Vect2(x, y)))
                                    vertices.Add(new Vect2(x, y));
                                counter++;
                            }
                        }
                        else if (edgeType == 2)
                        {
                            pArc.CenterY = double.Parse(pValue, CultureInfo.InvariantCulture);
                        }

                        break;
                    case "11":
                        // Codes 11 and 21 belong to line edges, so they are ignored while an arc
                        // edge is being read.
                        if (edgeType != 1) continue;

                        x = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "21":
                        if (edgeType != 1) continue;

                        y = double.Parse(pValue, CultureInfo.InvariantCulture);

                        if (expectedVerticesCount <= 1) continue;

                        if (counter < expectedVerticesCount)
                        {
                            if (!vertices.Contains(new Vect2(x, y)))
                                vertices.Add(new Vect2(x, y));
                            counter++;
                        }

                        break;
                    case "40":
                        // Codes 40, 50, 51 and 73 fill the most recent arc edge, and they are
                        // ignored before any arc edge exists.
                        if (pArc == null) continue;

                        pArc.Radius = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "50":
                        if (pArc == null) continue;

                        pArc.StartAngle = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "51":
                        if (pArc == null) continue;

                        pArc.EndAngle = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "73":
                        if (pArc == null) continue;

                        pArc.IsCounterClockwise = int.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "102":
                        do
                        {
                            this.GetLineCouple(pReader, out pGroupCode, out pValue);

                            if (pGroupCode.Equals("330") && mElementsByGroupName.ContainsKey(pValue))
                            {
                                blockName = pValue;
                            }
                        }
                        while (!pGroupCode.Equals("102"));

                        break;
                    case "230":
                        extrusionDirZ = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "330":
                        this.GetOwnerHandler(pValue, ref blockName);
                        break;
                }
            }
            while (!pGroupCode.Equals("0"));

            // Builds the contour like ImportPolyline: a line between consecutive vertices, or an
            // arc from CreateHatchArc where the start vertex has an arc edge. A closing line back
            // to the first vertex is added at the last index.
            if (mImport && mLayersWithIds.ContainsKey(layer))
            {
                var pShape = CreateShape(layer);
                var contour = new List<VisualCurve>();


                for (int i = 0; i < vertices.Count - 1; i++)
                {
                    if (vertices[i].ApproximateEquals(vertices[i + 1]))
                    {
                        continue;
                    }

                    if (!bulges.ContainsKey(vertices[i]))
                    {
                        var pLine = CreateLine(vertices[i], vertices[i + 1], layer, pShape);

                        if (pLine != null)
                        {
                            contour.Add(pLine);
                        }
                    }
                    else
                    {
                        var pArcCurve = this.CreateHatchArc(vertices[i], vertices[i + 1], bulges[vertices[i]], layer, pShape);

                        if (pArcCurve != null)
                        {
                            contour.Add(pArcCurve);
                        }
                    }

                    if (i == vertices.Count - 2 && loopCount == 1)
                    {
                        VisualCurve line;

                        if (vertices[0].ApproximateEquals(vertices[i + 1]))
                        {
                            line = this.CreateLine(vertices[i], vertices[i + 1], layer, pShape);
                        }
                        else
                        {
                            line = this.CreateLine(vertices[i + 1], vertices[0], layer, pShape);
                        }

                        if (line != null)
                        {
                            contour.Add(line);
                        }
                    }
                }

                if (contour.Count == 0)
                {
                    return;
                }

                pShape.SetMainContour(contour);

                if (!ApproximateComparer.Default.Equals(1, extrusionDirZ))
                {
                    this.MirrorElement(pShape, extrusionDirZ);
                }

                // The shape and its vertex list are recorded so DeleteHatchPolylines can remove
                // closed polylines with the same outline.
                if (!mHatches.ContainsKey(pShape))
                {
                    mHatches.Add(pShape, vertices);
                }

                // Owned hatches go into their block list only while scanning, like every other
                // module.
                if (string.IsNullOrEmpty(blockName))
                {
                    AddElement(pShape);
                }
                else
                {
                    if (mScanningBlocks)
                    {
                        this.mElementsByGroupName[blockName].Add(pShape);
                    }
                }
            }
        }

        /// <summary>
        /// Reads one INSERT: handle 5, point 10/20, scales 41/42, rotation 50 and extrusion Z 230.
        /// For R12 the block name is code 2 itself. Newer versions read forward after the
        /// AcDbBlockReference marker to the first code 2 pair and accept the name only if the scan
        /// collected it. An insert without a name places nothing.
        /// </summary>
        private void InsertModule(StreamReader pReader, string pBlockName, out string pGroupCode, out string pValue)
        {
            var blockName = "";
            var insertId = "";
            double x = 0, y = 0, rotation = 0;
            double xScale = 1, yScale = 1, zScale = 1;
            double extrusionDirZ = 1;

            do
            {
                this.GetLineCouple(pReader, out pGroupCode, out pValue);

                switch (pGroupCode)
                {
                    case "5":
                        insertId = pValue;
                        break;
                    case "10":
                        x = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        y = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "41":
                        xScale = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "42":
                        yScale = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "43":
                        zScale = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "230":
                        extrusionDirZ = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "100":
                        if ((this.mVersion == Version.AC2000 ||
                            this.mVersion == Version.AC2004 ||
                            this.mVersion == Version.AC2007 || 
                            this.mVersion == Version.AC2010) && pValue == "AcDbBlockReference")
                        {
                            do
                            {
                                GetLineCouple(pReader, out pGroupCode, out pValue);
                            } while (pGroupCode != "2");

                            if (pGroupCode == "2" && mElementsByGroupName.ContainsKey(pValue))
                            {
                                blockName = pValue;
                            }
                        }
                        break;
                    case "50":
                        rotation = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;

                    case "2":
                        if (this.mVersion == Version.R12)
                            blockName = pValue;
                        break;
                }
            }
            while (!pGroupCode.Equals("0"));

            if (string.IsNullOrEmpty(blockName))
            {
                return;
            }

            // Subtracting the base point puts the block's base at the insertion point. Example:
            // base (10, 0) inserted at (50, 20) moves the copy by (40, 20).
            if (mBlocks.ContainsKey(blockName))
            {
                x = x - mBlocks[blockName].basePointX;
                y = y - mBlocks[blockName].basePointY;
            }

            // Set just before AddBlockToDatabase reads it. Only the x and y scales are used.
            mScale = Matrix3x3.CreateScale(xScale, yScale);

            this.AddBlockToDatabase(insertId, blockName, pBlockName, x, y, rotation, extrusionDirZ);
        }

        /// <summary>
        /// Final-pass reader for one block definition of the newer versions. From AcDbBlockBegin it
        /// records code 2 as the name and mActualBlockName, takes the base point from 10/20, and
        /// hands the first entity pair to ReadBlockEntities, which in this pass places only nested
        /// INSERTs. The base point is stored in mBlocks, replacing any entry and leaving isGroup
        /// false.
        /// </summary>
        private void BlockModule(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            var layer = "";
            var blockName = "";
            double x = 0, y = 0;
            mActualBlockName = string.Empty;

            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }
                
                switch (pGroupCode)
                {
                    case "8":
                        layer = pValue;
                        AddLayerToDatabase(layer);
                        break;

                    case "100":

                        if (pValue.Equals("AcDbBlockBegin"))
                        {
                            do
                            {
                                switch (pGroupCode)
                                {
                                    case "2":
                                        blockName = pValue;
                                        mActualBlockName = pValue;
                                        break;
                                    case "10":
                                        x = double.Parse(pValue, CultureInfo.InvariantCulture);
                                        break;
                                    case "20":
                                        y = double.Parse(pValue, CultureInfo.InvariantCulture);
                                        break;
                                    case "0":
                                        // ReadBlockEntities leaves the AcDbBlockEnd pair in place,
                                        // so continue goes straight to the loop test, which ends
                                        // the loop.
                                        this.ReadBlockEntities(pReader, ref pGroupCode, ref pValue, blockName);
                                        continue;
                                }
                                GetLineCouple(pReader, out pGroupCode, out pValue);

                                // A code 2 name that no block record lists under a 331 handle ends
                                // the read early, and no base point is recorded.
                                if (pGroupCode.Equals("2") && !mBlockRefs.ContainsValue(pValue))
                                {
                                    return;
                                }
                            }
                            while (!pValue.Equals("AcDbBlockEnd"));
                        }
                        break;
                }
            }
            while (!pValue.Equals("AcDbBlockEnd"));

            if (!string.IsNullOrEmpty(blockName))
            {
                Block pBlock = new Block();
                pBlock.basePointX = x;
                pBlock.basePointY = y;

                if (!mBlocks.ContainsKey(blockName))
                {
                    this.mBlocks.Add(blockName, pBlock);
                }
                else
                {
                    this.mBlocks[blockName] = pBlock;
                }
            }
        }

        /// <summary>
        /// Reads a block's entities until AcDbBlockEnd. While scanning, each entity type goes to
        /// its module, which stores the result in the block's list through mActualBlockName.
        /// Outside the scan only INSERT is handled, with the enclosing block's name as parent.
        /// Every module leaves the next 0 pair for the following iteration.
        /// </summary>
        private void ReadBlockEntities(StreamReader pReader, ref string pGroupCode, ref string pValue, string pBlockName)
        {
            do
            {
                if (pGroupCode.Equals("0"))
                {
                    if (mScanningBlocks)
                    {
                        switch (pValue)
                        {
                            case "ARC":
                                this.ArcModule(pReader, out pGroupCode, out pValue);
                                break;
                            case "CIRCLE":
                                this.CircleModule(pReader, out pGroupCode, out pValue);
                                break;
                            case "HATCH":
                                this.HatchModule(pReader, out pGroupCode, out pValue);
                                break;
                            case "LINE":
                                this.LineModule(pReader, out pGroupCode, out pValue);
                                break;
                            case "LWPOLYLINE":
                                this.LwPolylineModule(pReader, out pGroupCode, out pValue);
                                break;
                            case "POLYLINE":
                                this.PolylineModule(pReader, out pGroupCode, out pValue);
                                break;
                            case "MTEXT":
                                this.MTextModule(pReader, out pGroupCode, out pValue);
                                break;
                            case "TEXT":
                                this.TextModule(pReader, out pGroupCode, out pValue);
                                break;
                            default:
                                this.GetLineCouple(pReader, out pGroupCode, out pValue);
                                break;
                        }
                    }
                    else if (pValue.Equals("INSERT"))
                    {
                        InsertModule(pReader, pBlockName, out pGroupCode, out pValue);
                    }
                    else
                    {
                        this.GetLineCouple(pReader, out pGroupCode, out pValue);
                    }
                }
                else
                {
                    this.GetLineCouple(pReader, out pGroupCode, out pValue);
                }
            }
            while (!pValue.Equals("AcDbBlockEnd"));
        }

        #endregion

        #region Dxf module methods of R12

        /// <summary>
        /// R12 block reader, used by the R12 scan and by ReadBlocks. Code 2 names the block,
        /// registers an empty list and sets mActualBlockName, and 10/20 give the base point. The
        /// first entity pair is passed to ReadBlockEntitiesR12, which reads up to ENDBLK. The base
        /// point is kept only for a name not yet in mBlocks.
        /// </summary>
        private void BlockModuleR12(StreamReader pReader, out string pGroupCode, out string pValue)
        {
            var layer = string.Empty;
            var blockName = string.Empty;
            double x = 0, y = 0;
            mActualBlockName = string.Empty;
            pGroupCode = pValue = pGroupCode = string.Empty;
            do
            {
                GetLineCouple(pReader, out pGroupCode, out pValue);

                if (pGroupCode == null || pValue == null)
                {
                    return;
                }
                
                switch (pGroupCode)
                {
                    case "8":
                        layer = pValue;
                        AddLayerToDatabase(layer);
                        break;
                    case "2":
                        blockName = pValue;
                        mActualBlockName = pValue;

                        if (!mElementsByGroupName.ContainsKey(blockName))
                        {
                            this.mElementsByGroupName.Add(blockName, new List<VisualDrawingElement>());
                        }
                        break;
                    case "10":
                        x = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        y = double.Parse(pValue, CultureInfo.InvariantCulture);
                        break;
                    case "0":
                        this.ReadBlockEntitiesR12(pReader, ref pGroupCode, ref pValue, blockName);
                        break;
                }
            }
            while (!pValue.Equals("ENDBLK"));

            if (!string.IsNullOrEmpty(blockName))
            {
                Block pBlock = new Block();
                pBlock.basePointX = x;
                pBlock.basePointY = y;

                if (!mBlocks.ContainsKey(blockName))
                {
                    this.mBlocks.Add(blockName, pBlock);
                }
            }
        }

        /// <summary>
        /// R12 entity dispatch. Entity modules run in both passes, but their output reaches the
        /// block list only while scanning. An INSERT met while scanning empties the block's list
        /// and switches to skipping: each later pair's code is forced to "1", so nothing else is
        /// dispatched before ENDBLK. Outside the scan an INSERT is placed with this block as
        /// parent.
        /// </summary>
        private void ReadBlockEntitiesR12(StreamReader pReader, ref string pGroupCode, ref string pValue, string pBlockName)
        {
            var readingInsert = false;
            do
            {
                if (pGroupCode.Equals("0") && pValue.Equals("LINE"))
                {
                    this.LineModule(pReader, out pGroupCode, out pValue);
                }
                else if (pGroupCode.Equals("0") && pValue.Equals("ARC"))
                {
                    this.ArcModule(pReader, out pGroupCode, out pValue);
                }
                else if (pGroupCode.Equals("0") && pValue.Equals("CIRCLE"))
                {
                    this.CircleModule(pReader, out pGroupCode, out pValue);
                }
                else if (pGroupCode.Equals("0") && pValue.Equals("TEXT"))
                {
                    this.TextModule(pReader, out pGroupCode, out pValue);
                }
                else if (pGroupCode.Equals("0") && pValue.Equals("LWPOLYLINE"))
                {
                    this.LwPolylineModule(pReader, out pGroupCode, out pValue);
                }
                else if (pGroupCode.Equals("0") && pValue.Equals("POLYLINE"))
                {
                    this.PolylineModule(pReader, out pGroupCode, out pValue);
                }
                else if (pGroupCode.Equals("0") && pValue.Equals("HATCH"))
                {
                    this.HatchModule(pReader, out pGroupCode, out pValue);
                }
                else if (pGroupCode.Equals("0") && pValue.Equals("INSERT"))
                {
                    if (mScanningBlocks)
                    {
                        this.mElementsByGroupName[pBlockName].Clear();
                        pValue = "";
                        readingInsert = true;
                    }
                    else
                    {
                        this.InsertModule(pReader, pBlockName, out pGroupCode, out pValue);
                    }
                }
                else
                {
                    // An ENDBLK pair already in hand is not read past, so the loop test and the
                    // caller both see it.
                    if (!pGroupCode.Equals("0") || !pValue.Equals("ENDBLK"))
                    {
                        this.GetLineCouple(pReader, out pGroupCode, out pValue);
                    }

                    if (readingInsert)
                    {
                        pGroupCode = "1";
                    }
                }
            }
            while (!pValue.Equals("ENDBLK"));
        }

        #endregion
    }
}
