/*
 * Deserializes an exported structure document, links its global-variable parameters to the job's
 * variables, then serializes the structure into a memory buffer and loads the framework from it.
 * Import drives the flow: variable linking runs first, then the structure is written twice, first
 * into a sizer to measure the byte count and then into a buffer of exactly that size. The
 * remaining helpers read dimension values from the blocks in the framework's chains and collect
 * the wireframe edges that a block's dimensions refer to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kernel.dotnet;

using RenviRen.Structure;


using Kernel.dotnet.Framework;
using Kernel.dotnet.MemoryBuffer;
using Framework3D.VirtualDatabase;
using Welnevan.ParametricBlocks;


using Framework3D.Export;
using Framework3D.Geometry;
using Framework3D.Geometry.Blocks;
using Welnevan.Math.Geometry;
using ExportAmadeus = Framework3D.Export.ExportSyrotec;

namespace Framework3D
{
	public class RenviRenImport
	{
        /// <summary>
        /// Must be set before import is called: job variable names are resolved through its
        /// CFramework, the filled buffer is handed to that CFramework, and the load runs on it.
        /// </summary>
        public VirtualDatabase.Framework Framework3D;

        /// <summary>
        /// Takes in a structure exported from RenviRen (its data.xml, with the types already named
        /// as the 3-D framework's): links its global variables to the job's, writes the structure
        /// into the framework's buffer and loads the framework from it. False when the document
        /// holds no structure or the load fails.
        /// </summary>
        public bool import(System.Xml.XmlDocument xmlDoc)
        {
            var context = new global::Framework3D.Tools.Serialization.HydroDeserializationContext(xmlDoc);
            // The result and its Structure are both checked for null before any other use.
            ExportAmadeus exportAmadeus = context.Deserialize<ExportAmadeus>();
            if (exportAmadeus == null || exportAmadeus.Structure == null)
            {
                return false;
            }
            // Rewrites the export's edge and infill type parameter lists in place before the
            // structure is written.
            SetAmadeusVariables(exportAmadeus, exportAmadeus.ExportGlobalVariables);

            Structure structure = exportAmadeus.Structure;
            ((HydroWireframeModel)structure.Wireframe).OrganizeDataStructure();
            // This first pass writes only into a sizer to count bytes, so the real buffer below
            // can be allocated at exactly the needed size.
            IHN_MemoryWriter sizer = new HN_MemorySizer();
            sizer.writeByte(1, "version");
            StructureSerializationUtility.Write(structure, sizer);
            IHN_MemoryWriter buffer = new HN_MemoryBufferWriter(((HN_MemorySizer)sizer).getSize());
            // The version byte and the structure are written again in the same order; both passes
            // must stay identical or the byte count will not match the buffer.
            buffer.writeByte(1, "version");
            StructureSerializationUtility.Write(structure, buffer);
            Framework3D.CFramework.SetWriter(buffer);

            // A fresh error object is passed and never read here, so only the boolean result
            // reaches the caller.
            return Framework3D.LoadWireframeFromAmadeus(new M_Error());
        }

        #region Amadeus Variable Connection

        /// <summary>
        /// Maps each exported global variable to a connection holding the job-side variable name,
        /// adds bound clones to the edge types, then strips the original global-variable
        /// parameters. An empty list returns at once, so the global-variable parameters are then
        /// left in place.
        /// </summary>
        private void SetAmadeusVariables(ExportAmadeus exportAmadeus, List<ExportParameter> alist)
        {
            if (alist.Count == 0)
            {
                return;
            }

            Dictionary<ExportParameter, AmadeusVariableConnection> amadeusVariables = new Dictionary<ExportParameter, AmadeusVariableConnection>();

            foreach (ExportParameter parameter in alist)
            {
                AmadeusVariableConnection avc = new AmadeusVariableConnection();
                avc.Name = Kernel.dotnet.Framework.InheritedInterface.GetAmadeusJobItemVariableName(Framework3D.CFramework, parameter.Name);
                avc.type = 0;

                amadeusVariables[parameter] = avc;
            }

            updateAttributes(exportAmadeus, amadeusVariables);

            removeAttributes(exportAmadeus);
        }
        private void updateAttributes(ExportAmadeus exportAmadeus, Dictionary<ExportParameter, AmadeusVariableConnection> amadeusVariables)
        {
            updateAttributes(exportAmadeus.ExportEdgeTypes, amadeusVariables);
            updateAttributes(exportAmadeus.ExportInfillTypes, amadeusVariables);
        }
        private void updateAttributes(ExportEdgeTypesList exportEdgeTypesList, Dictionary<ExportParameter, AmadeusVariableConnection> amadeusVariables)
        {
            foreach (ExportEdgeType exportEdgeType in exportEdgeTypesList.ExportEdgeTypes)
            {
                updateAttributes(exportEdgeType, amadeusVariables);
            }
        }
        /// <summary>
        /// For each global-variable parameter, finds the exported global whose Name equals the
        /// parameter's Value, clones that global, binds the clone to the job variable name and
        /// gives it the parameter's own name. Example: a parameter named Width with Value H1 and a
        /// global named H1 yields a clone of H1 named Width, bound to H1's job variable.
        /// </summary>
        private void updateAttributes(ExportEdgeType exportEdgeType, Dictionary<ExportParameter, AmadeusVariableConnection> amadeusVariables)
        {
            List<ExportParameter> newParameters = new List<ExportParameter>();

            foreach (ExportParameter exportParameter in exportEdgeType.ExportParameters)
            {
                var globalParameter = exportParameter as ExportGlobalVariableParameter;
                if (globalParameter == null)
                {
                    continue;
                }
                ExportParameter key = null;
                // The scan never breaks, so when several globals share a name, the last one in
                // enumeration order wins.
                foreach (KeyValuePair<ExportParameter, AmadeusVariableConnection> pair in amadeusVariables)
                {
                    if (pair.Key.Name == globalParameter.Value)
                    {
                        key = pair.Key;
                    }
                }

                // A parameter whose Value matches no global produces no clone and disappears later
                // in removeAttributes.
                if (key != null)
                {
                    AmadeusVariableConnection variable = amadeusVariables[key];
                    var clone = key.Clone();
                    clone.setVariable(variable.Name);
                    clone.Name = globalParameter.Name;
                    newParameters.Add(clone);
                }
            }
            // Clones are added after the loop because adding to the list while the foreach
            // enumerates it would throw InvalidOperationException.
            foreach (ExportParameter item in newParameters)
            {
                exportEdgeType.ExportParameters.Add(item);
            }
        }
        /// <summary>
        /// Visits each infill type with the same variable map.
        /// </summary>
        private void updateAttributes(ExportInfillTypesList exportInfillTypesList, Dictionary<ExportParameter, AmadeusVariableConnection> amadeusVariables)
        {
            foreach (ExportInfillType exportInfillType in exportInfillTypesList.ExportInfillTypes)
            {
                updateAttributes(exportInfillType, amadeusVariables);
            }
        }

        private void updateAttributes(ExportInfillType exportInfillType, Dictionary<ExportParameter, AmadeusVariableConnection> amadeusVariables)
        {
            foreach (ExportGlobalVariableParameter p in exportInfillType.ExportParameters.OfType<ExportGlobalVariableParameter>())
            {

            }

        }
        /// <summary>
        /// Must run after updateAttributes, which reads these global-variable parameters to build
        /// the clones; removing them first would leave nothing to match.
        /// </summary>
        private void removeAttributes(ExportAmadeus exportAmadeus)
        {
            removeAttributes(exportAmadeus.ExportEdgeTypes);
            removeAttributes(exportAmadeus.ExportInfillTypes);
        }
        private void removeAttributes(ExportEdgeTypesList exportEdgeTypesList)
        {
            foreach (ExportEdgeType exportEdgeType in exportEdgeTypesList.ExportEdgeTypes)
            {
                exportEdgeType.ExportParameters.RemoveAll(
                    exportParameter => exportParameter is ExportGlobalVariableParameter);
            }
        }
        private void removeAttributes(ExportInfillTypesList exportInfillTypes)
        {

            foreach (ExportInfillType exportInfillType in exportInfillTypes.ExportInfillTypes)
            {
                exportInfillType.ExportParameters.RemoveAll(
                    exportParameter => exportParameter is ExportGlobalVariableParameter);
            }

        }
        /// <summary>
        /// Walks every item of every chain in the framework's structure, skips items that are not
        /// blocks, and records each block's current value for every dimension key, read through
        /// GetParameter. The result maps each block to its own dimension-to-value dictionary.
        /// </summary>
        private Dictionary<IHydroBlock, Dictionary<ObjectParameter, object>> GetDimensionsValues()
        {
            Dictionary<IHydroBlock, Dictionary<ObjectParameter, object>> retVal = new Dictionary<IHydroBlock, Dictionary<ObjectParameter, object>>();

            foreach (var chain in Framework3D.structure.Blocks.Chains)
            {
                foreach (var item in chain)
                {
                    IHydroBlock blueprintedStructure = item as IHydroBlock;
                    if (blueprintedStructure == null) continue;

                    var dimensions = blueprintedStructure.BlockDimensions;
                    var values = new Dictionary<ObjectParameter, object>();
                    foreach (var dimension in dimensions)
                    {

                        var buildingBlock = blueprintedStructure as BuildingBlock;
                        values.Add(dimension.Key, buildingBlock.GetParameter(dimension.Key));
                    }

                    // Indexer assignment means a block met more than once keeps only the values
                    // from its last visit.
                    retVal[blueprintedStructure] = values;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Collects the distinct wireframe edges referenced by a block's dimensions. For each
        /// dimension, the left side uses the entry keyed by Left and falls back to the LUndefined
        /// entry when Left is absent; the right side does the same with Right and RUndefined. Edges
        /// the finder returns as null are skipped, and the Contains checks keep the list free of
        /// duplicates in first-seen order.
        /// </summary>
        private List<HydroWireframeEdge> Find(BuildingBlock block)
        {
            global::Framework3D.Geometry.Blocks.ResourceFinder finder = new global::Framework3D.Geometry.Blocks.ResourceFinder(block);
            List<HydroWireframeEdge> retVal = new List<HydroWireframeEdge>();
            IHydroBlock hydroBlock = block as IHydroBlock;

            foreach (var item in hydroBlock.BlockDimensions)
            {
                var blockDimension = item.Value;
                HydroWireframeEdge edge = null;

                // Example: a dimension whose map holds only LUndefined and Right contributes the
                // LUndefined edge and then the Right edge.
                if (blockDimension.BlockDimentionCotationType.Keys.Contains(blockDimension.Left))
                {
                    edge = finder.findEdge(blockDimension.BlockDimentionCotationType[blockDimension.Left]);
                    if (edge != null && !retVal.Contains(edge))
                    {
                        retVal.Add(edge);
                    }
                }
                else if (blockDimension.BlockDimentionCotationType.Keys.Contains(eBlockDimentionCotationType.LUndefined))
                {
                    edge = finder.findEdge(blockDimension.BlockDimentionCotationType[eBlockDimentionCotationType.LUndefined]);
                    if (edge != null && !retVal.Contains(edge))
                    {
                        retVal.Add(edge);
                    }
                }
                if (blockDimension.BlockDimentionCotationType.Keys.Contains(blockDimension.Right))
                {
                    edge = finder.findEdge(blockDimension.BlockDimentionCotationType[blockDimension.Right]);
                    if (edge != null && !retVal.Contains(edge))
                    {
                        retVal.Add(edge);
                    }
                }
                else if (blockDimension.BlockDimentionCotationType.Keys.Contains(eBlockDimentionCotationType.RUndefined))
                {
                    edge = finder.findEdge(blockDimension.BlockDimentionCotationType[eBlockDimentionCotationType.RUndefined]);
                    if (edge != null && !retVal.Contains(edge))
                    {
                        retVal.Add(edge);
                    }
                }
            }

            return retVal;
        }

        #endregion
    }

    /// <summary>
    /// Pairs a job-side variable name, resolved in SetAmadeusVariables, with a type code that is
    /// set to 0 there.
    /// </summary>
    public class AmadeusVariableConnection
    {
        public string Name;
        public int type;
    }
}
