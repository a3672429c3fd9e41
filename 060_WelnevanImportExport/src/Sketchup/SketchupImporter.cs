/*
 * Loads a SketchUp file into a SketchupModel tree through the native API. ReadFromFile opens the
 * file, loads the top-level faces, then recursively loads groups and component instances; each
 * owner gets its faces before its children. A finally block releases the native model and
 * terminates the API. Component definitions are cached by entity id for the duration of one read,
 * so a definition used by many instances is loaded once and shared.
 */
using System;
using System.Collections.Generic;
using static Welnevan.ImportExport.Sketchup.Slapi;

namespace Welnevan.ImportExport.Sketchup
{
    public class SketchupImporter : ISketchupImporter
    {
        /// <summary>
        /// Native model handle, valid only between OpenFile and CloseFile within a single
        /// ReadFromFile call.
        /// </summary>
        private Ref _nativeModel;
        /// <summary>
        /// Definitions imported during the current read, keyed by native entity id. The dictionary
        /// is cleared at the start of each read so ids from an earlier file cannot match.
        /// </summary>
        private readonly Dictionary<int, SketchupComponentDefinition> _componentDefinitions = new Dictionary<int, SketchupComponentDefinition>();
        private readonly SketchupImportSettings _sketchupImportSettings;

        public SketchupModel Model { get; private set; }

        public SketchupImporter(SketchupImportSettings sketchupImportSettings)
        {
            _sketchupImportSettings = sketchupImportSettings;
        }

        /// <summary>
        /// Returns true on success; failures surface as exceptions after CloseFile has run. Model
        /// is replaced only after the file has opened and its entities were fetched, so a failure
        /// before that leaves the previous Model in place.
        /// </summary>
        public unsafe bool ReadFromFile(string path)
        {
            try
            {
                OpenFile(path);
                Ref entities;
                var resultCode = Slapi.SUModelGetEntities(_nativeModel, &entities);
                SlapiUtil.Check("SUModelGetEntities", resultCode);

                Model = new SketchupModel();
                _componentDefinitions.Clear();

                SketchupImportUtils.LoadFacesInto(entities, Model, _sketchupImportSettings.SketchupMaterial);

                //visit children
                VisitChildren(entities, Model);
            }
            finally
            {
                // Runs whether or not loading threw, releasing the native model and matching the
                // SUInitialize call in OpenFile with SUTerminate.
                CloseFile();
            }

            return true;
        }

        private unsafe void CloseFile()
        {
            fixed (Ref* model = &_nativeModel)
            {
                // The field's address is passed so the API can release the model through it.
                Slapi.SUModelRelease(model);
            }
            Slapi.SUTerminate();
        }

        private unsafe void OpenFile(string filePath)
        {
            Init();
            // Load the model from a file
            SUResult result;
            fixed (Ref* model = &_nativeModel)
            {
                result = Slapi.SUModelCreateFromFile(model, filePath);

                // The version error becomes a NotSupportedException naming the supported range.
                // Every other result goes to SlapiUtil.Check.
                if (result == SUResult.SU_ERROR_MODEL_VERSION) // attempt to guess error: "wrong version"
                {
                    throw new NotSupportedException(
                        $"The specified file version is not supported. Supported SketchUp versions are: {SUModelVersion.SUModelVersion_SU3} to {SUModelVersion.SUModelVersion_SU2016}");
                }
                SlapiUtil.Check("SUModelCreateFromFile", result);
            }

            // Merging happens before any entity is read, so all later queries see the merged
            // faces.
            if (_sketchupImportSettings.MergeCoplanarFaces)
            {
                result = Slapi.SUModelMergeCoplanarFaces(_nativeModel);
                SlapiUtil.Check("SUModelMergeCoplanarFaces", result);
            }
        }

        private static void Init()
        {
            // Must initialize the API before using it
            Slapi.SUInitialize();
        }

        /// <summary>
        /// Handles both kinds of nested owner for one entity collection. The caller has already
        /// loaded that collection's faces.
        /// </summary>
        private void VisitChildren(Ref entities, SketchupEntityOwner parent)
        {
            VisitAllGroups(entities, parent);
            VisitAllComponentInstances(entities, parent);
        }

        /// <summary>
        /// Uses the count to size the handle array, and the count the API reports as written to
        /// bound the loop. Each group is added to its parent before its own contents are loaded
        /// recursively.
        /// </summary>
        private void VisitAllGroups(Ref entities, SketchupEntityOwner parent)
        {
            UIntPtr num_sub_groups;
            var result = Slapi.SUEntitiesGetNumGroups(entities, out num_sub_groups);
            SlapiUtil.Check("SUEntitiesGetNumGroups", result);

            if (num_sub_groups.ToUInt32() == 0)
            {
                return;
            }

            UIntPtr sub_group_count;
            var groups = new Ref[num_sub_groups.ToUInt32()];
            unsafe
            {
                fixed (Ref* g = &groups[0])
                {
                    result = Slapi.SUEntitiesGetGroups(entities, num_sub_groups, g, out sub_group_count);
                    SlapiUtil.Check("SUEntitiesGetGroups", result);
                }
            }

            var count = Convert.ToInt32(sub_group_count.ToUInt32());
            for (var i = 0; i < count; i++)
            {
                var group = SketchupImportUtils.LoadGroup(groups[i]);
                parent.AddGroup(group);
                VisitGroup(groups[i], group);
            }
        }

        /// <summary>
        /// Recurses into one group: first its faces, then its nested groups and instances, all
        /// attached to importedGroup.
        /// </summary>
        private unsafe void VisitGroup(Ref group, SketchupGroup importedGroup)
        {
            Ref group_entities;
            var result = Slapi.SUGroupGetEntities(group, &group_entities);
            SlapiUtil.Check("SUGroupGetEntities", result);

            SketchupImportUtils.LoadFacesInto(group_entities, importedGroup, _sketchupImportSettings.SketchupMaterial);
            VisitChildren(group_entities, importedGroup);
        }

        /// <summary>
        /// Every instance is added to parent, but a definition's contents are loaded only the first
        /// time its id appears. For example, three instances of a definition with id 7 give three
        /// SketchupComponentInstance objects sharing one definition. Its faces are read once and
        /// later visited three times, each with a different transform.
        /// </summary>
        private void VisitAllComponentInstances(Ref entities, SketchupEntityOwner parent)
        {
            UIntPtr numberOfInstances;
            var result = Slapi.SUEntitiesGetNumInstances(entities, out numberOfInstances);
            SlapiUtil.Check("SUEntitiesGetNumInstances", result);

            if (numberOfInstances.ToUInt32() == 0)
            {
                return;
            }

            UIntPtr numberOfLoadedInstances;
            var componentInstances = new Ref[numberOfInstances.ToUInt32()];
            unsafe
            {
                fixed (Ref* s = &componentInstances[0])
                {
                    result = Slapi.SUEntitiesGetInstances(entities, numberOfInstances, s, out numberOfLoadedInstances);
                    SlapiUtil.Check("SUEntitiesGetInstances", result);
                }
            }

            var count = Convert.ToInt32(numberOfLoadedInstances.ToUInt32());
            for (var i = 0; i < count; i++)
            {
                Ref nativeComponentDefinition;
                result = Slapi.SUComponentInstanceGetDefinition(componentInstances[i], out nativeComponentDefinition);
                SlapiUtil.Check("SUComponentInstanceGetDefinition", result);

                bool wasAlreadyImported;
                var compDef = GetComponentDefinition(nativeComponentDefinition, out wasAlreadyImported);
                var componentInstance = SketchupImportUtils.LoadComponentInstance(componentInstances[i], compDef);

                parent.AddComponent(componentInstance);

                if (!wasAlreadyImported)
                {
                    VisitComponentDefinition(nativeComponentDefinition, compDef);
                }
            }
        }

        /// <summary>
        /// Fills a newly created definition with its faces and its nested groups and instances.
        /// </summary>
        private unsafe void VisitComponentDefinition(Ref nativeDef, SketchupComponentDefinition importedCompDef)
        {
            Ref compDefEntities;
            var resultCode = Slapi.SUComponentDefinitionGetEntities(nativeDef, &compDefEntities);
            SlapiUtil.Check("SUComponentDefinitionGetEntities", resultCode);

            SketchupImportUtils.LoadFacesInto(compDefEntities, importedCompDef, _sketchupImportSettings.SketchupMaterial);
            VisitChildren(compDefEntities, importedCompDef);
        }

        /// <summary>
        /// Looks up the definition by native entity id and creates and registers it on a miss. The
        /// out flag tells the caller whether the contents still need loading; registration happens
        /// before they are loaded.
        /// </summary>
        private SketchupComponentDefinition GetComponentDefinition(Ref nativeDef, out bool wasAlreadyImported)
        {
            int nativeId = SketchupImportUtils.GetId(nativeDef);
            wasAlreadyImported = true;
            SketchupComponentDefinition result;
            if (!_componentDefinitions.TryGetValue(nativeId, out result))
            {
                result = SketchupImportUtils.LoadComponentDefinition(nativeDef, nativeId);
                _componentDefinitions.Add(nativeId, result);
                wasAlreadyImported = false;
            }
            return result;
        }
    }
}
