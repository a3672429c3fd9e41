using System;
using System.Runtime.InteropServices;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ImportExport.Sketchup
{
    public static partial class Slapi
    {
        #region SketchupImportExport.cpp

        [DllImport("SketchUpAPI.dll")]
        internal static extern void SUInitialize();
		[DllImport("SketchUpAPI.dll")]
		internal static extern void SUTerminate();

		#endregion

		#region SketchupModel.cpp

        /// <summary>
        /// Pointer overload of the out-Ref version below, for callers that already hold a Ref* in
        /// unsafe code.
        /// </summary>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal unsafe static extern Slapi.SUResult SUModelCreate(Slapi.Ref* model);
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern Slapi.SUResult SUModelCreate(out Slapi.Ref model);
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal unsafe static extern Slapi.SUResult SUModelRelease(Slapi.Ref* model);
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern Slapi.SUResult SUModelRelease(ref Slapi.Ref model);
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern Slapi.SUResult SUModelSaveToFile(Slapi.Ref model, [MarshalAs(UnmanagedType.LPStr)] string file_path);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUModelSaveToFileWithVersion(Slapi.Ref model, [MarshalAs(UnmanagedType.LPStr)] string file_path, Slapi.SUModelVersion version);

        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern Slapi.SUResult SUModelGetEntities(Slapi.Ref model, Slapi.Ref* entities);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUModelGetEntities(Slapi.Ref model, out Slapi.Ref entities);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern Slapi.SUResult SUModelCreateFromFile(Slapi.Ref* model, string file_path);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUModelGetUnits(Slapi.Ref model, out Slapi.SUModelUnits unit);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUModelGetNumGroupDefinitions(Slapi.Ref model, out UIntPtr count);
        /// <summary>
        /// The returned definitions will have a retain count of one, relative to this API.
        /// </summary>
        /// <param name="model">model from which to get group definitions</param>
        /// <param name="len">size of provided array</param>
        /// <param name="definitions">array of definitions provided by caller</param>
        /// <param name="count">number of definitions that were written to the array</param>
        /// <returns></returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern Slapi.SUResult SUModelGetGroupDefinitions(Slapi.Ref model, UIntPtr len, Slapi.Ref* definitions, out UIntPtr count);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUModelGetNumComponentDefinitions(Slapi.Ref model, out UIntPtr count);
        /// <summary>
        /// The returned definitions will have a retain count of one, relative to this API.
        /// </summary>
        /// <param name="model">model from which to get group definitions</param>
        /// <param name="len">size of provided array</param>
        /// <param name="definitions">array of definitions provided by caller</param>
        /// <param name="count">number of definitions that were written to the array</param>
        /// <returns></returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern Slapi.SUResult SUModelGetComponentDefinitions(Slapi.Ref model, UIntPtr len, Slapi.Ref* definitions, out UIntPtr count);
        /// <summary>
        /// Gets or creates an attribute dictionary of the specified name on the model.
        /// </summary>
        /// <param name="dictionary">The returned attribute dictionary.</param>
        /// <param name="model">The model on which the attribute dictionary is set.</param>
        /// <param name="name">name of the attribute dictionary.</param>
        /// <returns>
        /// SU_ERROR_NONE 
        /// SU_ERROR_INVALID_INPUT if model is not a valid model.
        /// SU_ERROR_INVALID_OUTPUT if pointer to received attribute dictionary is invalid.
        /// SU_ERROR_OVERWRITE_VALID if dictionary already references a valid attribute dictionary.
        /// SU_ERROR_NO_DATA if could not find or create a dictionary for name.
        /// SU_ERROR_MODEL_INVALID if model is corrupt or invalid.
        /// SU_ERROR_LAYER_LOCKED if layer is locked.
        /// </returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUModelGetAttributeDictionary(Ref model, [MarshalAs(UnmanagedType.LPStr)] string name, Ref* dictionary);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUModelMergeCoplanarFaces(Ref model);

		#endregion

		#region SketckupEntity.cpp
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUEntityGetID(Slapi.Ref entity, out int id);

        #endregion

        #region SketchupFace.cpp
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern Slapi.SUResult SUFaceCreate(Slapi.Ref* face, Vect3[] vertices3d, Slapi.Ref* outer_loop);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUFaceCreate(out Slapi.Ref face, Vect3[] vertices3d, ref Slapi.Ref outer_loop);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUFaceCreateSimple(out Slapi.Ref face, Vect3[] vertices3d, UIntPtr len);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUFaceGetNumEdges(Slapi.Ref face, out UIntPtr count);
        /// <summary>
        /// array ownership is with the caller
        /// </summary>
        /// <param name="face">face from which to get the edges</param>
        /// <param name="len">size of provided array</param>
        /// <param name="edges">array provided by caller</param>
        /// <param name="count">number of edges written to array</param>
        /// <returns></returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern Slapi.SUResult SUFaceGetEdges(Slapi.Ref face, UIntPtr len, Slapi.Ref* edges, out UIntPtr count);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUFaceGetNormal(Slapi.Ref face, out Vect3 normal);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUFaceGetOuterLoop(Slapi.Ref face, out Slapi.Ref loop);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUFaceGetNumInnerLoops(Slapi.Ref face, out UIntPtr count);
        /// <summary>
        /// array ownership is with the caller
        /// </summary>
        /// <param name="face">face from which to get the loops</param>
        /// <param name="len">size of provided array</param>
        /// <param name="loops">array provided by caller</param>
        /// <param name="count">number of loops written to array</param>
        /// <returns></returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern Slapi.SUResult SUFaceGetInnerLoops(Slapi.Ref face, UIntPtr len, Slapi.Ref* loops, out UIntPtr count);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUFaceGetNumVertices(Slapi.Ref face, out UIntPtr count);

        /// <summary>
        /// The ordering of the returned vertices defines the front face.
        /// </summary>
        /// <param name="face">The face.</param>
        /// <param name="len">The size of provided vertices array</param>
        /// <param name="vertices">(optional) pointer to an array. If not <code>null</code> the array is filled with 
        /// references to vertices of the face. If <code>null</code> the size of the array (based on max number of) is
        ///  returned by the <code>count</code> parameter.</param>
        /// <param name="count">The number of elements written to the <code>vertices</code> array.</param>
        /// <returns>
        /// SU_ERROR_NONE
        /// SU_ERROR_INVALID_INPUT if face is invalid.
        /// SU_ERROR_NULL_POINTER_OUTPUT if count is NULL.
        /// SU_ERROR_INVALID_OUTPUT if vertices is non-null but invalid.
        /// SU_ERROR_MODEL_INVALID if model that the face belongs to is invalid.
        /// SU_ERROR_INSUFFICIENT_SIZE if the len does not have space for ALL of the data to be written.
        /// </returns>
        /// <since>6.0</since>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern Slapi.SUResult SUFaceGetVertices(Slapi.Ref face, UIntPtr len, Slapi.Ref* vertices, out UIntPtr count);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUFaceGetFrontMaterial(Slapi.Ref face, out Slapi.Ref material);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUFaceGetBackMaterial(Slapi.Ref face, out Slapi.Ref material);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUFaceGetNumOpenings(Slapi.Ref face, out UIntPtr count);
        /// <summary>
        /// There is currently now way to get a face from an opening except by comparing back to openings.
        /// </summary>
        /// <param name="face">face from which to get openings</param>
        /// <param name="len">size of provided array</param>
        /// <param name="vertices">array provided by caller</param>
        /// <param name="count">number of openings written to the array</param>
        /// <returns></returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern Slapi.SUResult SUFaceGetOpenings(Slapi.Ref face, UIntPtr len, Slapi.Ref* vertices, out UIntPtr count);
        #endregion

        #region SketchupLoop.cpp
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern Slapi.SUResult SULoopGetVertices(Slapi.Ref loop, UIntPtr len, Slapi.Ref* vertices, out UIntPtr count);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SULoopGetNumVertices(Slapi.Ref loop, out UIntPtr count);
        /// <summary>
        /// array ownership is with the caller
        /// </summary>
        /// <param name="loop">loop from which to get the edges</param>
        /// <param name="len">size of provided array</param>
        /// <param name="edges">array provided by caller</param>
        /// <param name="count">number of edges written to array</param>
        /// <returns></returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern Slapi.SUResult SULoopGetEdges(Slapi.Ref loop, UIntPtr len, Slapi.Ref* edges, out UIntPtr count);
        #endregion

        #region SketchupEdge.cpp
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUEdgeGetStartVertex(Slapi.Ref edge, out Slapi.Ref vertex);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUEdgeGetEndVertex(Slapi.Ref edge, out Slapi.Ref vertex);
        #endregion

        #region SketchupVertex.cpp
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUVertexGetPosition(Slapi.Ref vertex, out Vect3 position);
        #endregion

        #region SketchupAttributeDictionary.cpp
        /// <summary>
        /// Sets an attribute to the value contained in a value object, or removes
        /// the key from the dictionary if the value object is empty.
        /// </summary>
        /// <param name="dictionary">The dictionary on which to set an attribute.</param>
        /// <param name="key">The unique key on which to store the attribute. If no attribute exists
        ///    for the given key, a new one will be claimed.</param>
        /// <param name="value_in">The value for the key. If SU_ERROR_NO_DATA is returned from 
        ///    SUTypedValueGetType(), the key is removed from the attribute dictionary rather
        ///    than set to the attribute's value. This allows you to remove a value from
        ///    an attribute dictionary.</param>
        /// <returns>
        /// SU_ERROR_NONE
        /// SU_ERROR_INVALID_INPUT if name could not be converted to valid utf8.
        /// SU_ERROR_INVALID_OUTPUT if there was an error setting value to attribute.
        /// SU_ERROR_MODEL_INVALID if model is corrupt or invalid.
        /// SU_ERROR_LAYER_LOCKED if layer is locked.
        /// </returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUAttributeDictionarySetValue(Ref dictionary, [MarshalAs(UnmanagedType.LPStr)] string key, Ref value_in);
        #endregion

        #region SketchupTypedValue.cpp
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUTypedValueSetInt32(Ref typed_value, Int32 int32_value);
        /// <summary>
        /// Sets the given string utf8 value.
        /// </summary>
        /// <param name="typed_value">SUTypedValueRef to be sets.</param>
        /// <param name="string_value">Null-terminated utf8 string</param>
        /// <returns>
        /// SU_ERROR_NONE
        /// SU_ERROR_INVALID_INPUT if string_value can not be converted to utf8 string
        /// </returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUTypedValueSetString(Ref typed_value, [MarshalAs(UnmanagedType.LPStr)] string string_value);
        /// <summary>
        /// Creates a value object. The object is initially empty.
        /// </summary>
        /// <param name="typed_value">The typed value object to be set to point to
        /// the newly created object. If the typed value is already set to a valid object, that
        /// object's reference count is decremented and the typed value set to point to
        /// the newly created object. It is the caller's responsibility to release this object.</param>
        /// <returns>
        /// SU_ERROR_NONE  
        /// SU_ERROR_NULL_POINTER_OUTPUT if typed_value argument is null.
        /// SU_ERROR_INVALID_INPUT if typed_value does not point to valid SUTypedValue.
        /// </returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUTypedValueCreate(Ref* typed_value);
        /// <summary>
        /// Releases the reference count of the object associated with the value object. If
        /// the reference count drops to 0, the object will be deleted. If the object 
        /// has the source data, the original data will not be changed. 
        /// </summary>
        /// <param name="typed_value">The typed value to be released.</param>
        /// <returns>
        /// SU_ERROR_NONE 
        /// SU_ERROR_INVALID_INPUT if typed_value does not point to valid SUTypedValue.
        /// </returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUTypedValueRelease(Ref* typed_value);

        #endregion

        #region SketchupEntities.cpp
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUEntitiesGetNumFaces(Ref entities, out UIntPtr count);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUEntitiesGetFaces(Ref entities, UIntPtr len, Ref* faces, out UIntPtr count);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUEntitiesGetNumGroups(Ref entities, out UIntPtr count);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUEntitiesGetGroups(Ref entities, UIntPtr len, Ref* groups, out UIntPtr count);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUEntitiesGetNumInstances(Ref entities, out UIntPtr count);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUEntitiesGetInstances(Ref entities, UIntPtr len, Ref* instances, out UIntPtr count);

        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUEntitiesAddFaces(Ref entities, UIntPtr len, Ref* faces);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUEntitiesAddFaces(Ref entities, UIntPtr len, Ref[] faces);

        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUEntitiesAddGroup(Ref entities, Ref group);

        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUEntitiesFill(Ref entities, Ref geom_input, bool weld_vertices);

        #endregion

        #region SketchupEntity.cpp

        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUEntityGetAttributeDictionary(Ref entity, [MarshalAs(UnmanagedType.LPStr)] string name, Ref* dictionary);
        #endregion

        #region SketchupGeometryInput.cpp

        /// <summary>
		/// Constructs a new empty GeometryInput object. The "geom_input" argument
		/// will be set to reference the new object if this function returns with a
		/// return status of SU_ERROR_NONE. It is the responsibility of the caller
		/// to call SUGeometryInputRelease() on the object after use to release the
		/// allocated resources. After a successful call, all fields of the object
		/// will be blank so that the caller can populate it, either directly with
		/// the appropriate set function and then calling
		/// SUEntitiesFill() using the GeometryInput object.
		/// </summary>
		/// <param name="geom_input">SUGeometryInputRef to be created.</param>
		/// <returns>
		/// SU_ERROR_NONE or
		/// SU_ERROR_NULL_POINTER_OUTPUT - if geom_input argument is NULL
		/// SU_ERROR_OVERWRITE_VALID - if geom_input argument is a valid SUGeometryInputRef
		/// </returns>
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Slapi.SUResult SUGeometryInputCreate(out Slapi.Ref geom_input);
        
        /// <summary>
        /// This function is used to set input vertices for geom_input object when building
        /// geometry for the current context.  It is expected that this function will be
        /// called before vertices are needed as a parameter for any other functions
        /// invoked after this object has been created.  Calling this function after
        /// calling SUGeometryInputAddFace() will result in an error.
        /// </summary>
        /// <param name="geom_input">SUGeometryInputRef to be set with specified array of vertices.</param>
        /// <param name="numVertices">number of vertices in the array</param>
        /// <param name="points">array of geometry vertices in 3D units dependent on the model</param>
        /// <returns>
        /// SU_ERROR_NONE
        /// SU_ERROR_INVALID_INPUT if geom_input argument does not point to a
        /// valid SUGeometryInputRef.
        /// SU_ERROR_INVALID_ARGUMENT if the number of points added to
        /// the geometry object are already in there
        /// </returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUGeometryInputSetVertices(Ref geom_input, UIntPtr numVertices, Vect3[] points);

        /// <summary>
		/// Returns GeometryInput with new face created by giving outer loop that contains the information
		/// about each edge and the corresponding vertex. 
		/// </summary>
		/// <param name="geom_input">SUGeometryInput object</param>
		/// <param name="outer_loop">loop describes the face</param>
		/// <param name="added_face_index">(optional) Can be <code>NULL</code>. Otherwise, when the function 
		/// returns successfully the value of this argument will contain the zero based index of the added face.</param>
		/// <returns> 
		/// SU_ERROR_NONE  
		/// SU_ERROR_INVALID_INPUT  if geom_input does not point to a valid SUGeometryInputRef.
		/// SU_ERROR_INVALID_INPUT if loop does not point to a valid SULoopInputRef.
		/// </returns>
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUGeometryInputAddFace(Ref geom_input, ref Ref outer_loop, out UIntPtr added_face_index);

        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUGeometryInputFaceAddInnerLoop(Ref geom_input, UIntPtr faceIndex, ref Ref loop_input);

        #endregion GeometryInput Functions

        #region SketchupLoopInput.cpp

        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SULoopInputCreate(Ref* loop);

        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SULoopInputCreate(out Ref loop);

        /// <summary>
        /// Adds a vertex index specifying a Loop to the LoopInput object. The indices
        /// used when repeatedly calling this function must range from 0 to the
        /// number of vertices in the Loop - 1.  In order to refer to interpret
        /// these indices as hole references, the enclosing Face must be passed in
        /// as a parameter.
        /// </summary>
        /// <param name="loop_input">SULoopInputRef</param>
        /// <param name="vertex_index">Zero based vertex reference.</param>
        /// <returns>
        /// SU_ERROR_NONE  
        /// SU_ERROR_INVALID_INPUT if loop_input does not point to a valid SULoopInputRef.
        /// SU_ERROR_INVALID_INPUT if vertex_index is bigger than the maximum index of vertex specified with SUGeometryInputSetVertices().
        /// </returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SULoopInputAddVertexIndex(Ref loop_input, UIntPtr vertex_index);

        /// <summary>
        /// Sets the hidden flag of a specified edge.
        /// </summary>
        /// <param name="loop_input">SULoopInputRef on which the edge is specified.</param>
        /// <param name="edge_index">A zero based index specifying the edge.</param>
        /// <param name="hidden">boolean value to hide the edge which is true when hidden</param>
        /// <returns>
        /// SU_ERROR_NONE
        /// SU_ERROR_INVALID_INPUT if loop_input does not point to a valid SULoopInputRef.
        /// SU_ERROR_INVALID_INPUT if edge_index is bigger than the maximum index of the edges specified.
        /// </returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SULoopInputEdgeSetHidden(Ref loop_input, UIntPtr edge_index, bool hidden);
        /// <summary>
        /// Sets the soft flag of a specified edge.
        /// </summary>
        /// <param name="loop_input">SULoopInputRef on which the edge is specified.</param>
        /// <param name="edge_index">A zero based index specifying the edge.</param>
        /// <param name="soft">boolean value of the soft flag</param>
        /// <returns>
        /// SU_ERROR_NONE
        /// SU_ERROR_INVALID_INPUT if loop_input does not point to a valid SULoopInputRef.
        /// SU_ERROR_INVALID_INPUT if edge_index is bigger than the maximum index of the edges specified.
        /// </returns>
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SULoopInputEdgeSetSoft(Ref loop_input, UIntPtr edge_index, bool soft);
        /// <summary>
        /// Sets the smooth flag of a specified edge.
        /// </summary>
        /// <param name="loop_input">SULoopInputRef on which the edge is specified.</param>
        /// <param name="edge_index">A zero based index specifying the edge.</param>
        /// <param name="smooth">boolean value of the smooth flag</param>
        /// <returns>
        /// SU_ERROR_NONE
        /// SU_ERROR_INVALID_INPUT if loop_input does not point to a valid SULoopInputRef.
        /// SU_ERROR_INVALID_INPUT if edge_index is bigger than the maximum index of the edges specified.
        /// </returns>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SULoopInputEdgeSetSmooth(Ref loop_input, UIntPtr edge_index, bool smooth);

        #endregion

        #region SketchupGroup.cpp
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUGroupCreate(Ref* group);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUGroupCreate(out Ref group);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUGroupSetName(Ref group, [MarshalAs(UnmanagedType.LPStr)] string name);

        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUGroupGetEntities(Ref group, Ref* entities);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUGroupGetEntities(Ref group, out Ref entities);

        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUGroupGetTransform(Ref group, out Matrix4x4 transform);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUGroupSetTransform(Ref group, Matrix4x4* transform);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUGroupSetTransform(Ref group, ref Matrix4x4 transform);


        #endregion

        #region SketchupComponentDefinition.cpp
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern SUResult SUComponentDefinitionGetEntities(Ref component, Ref* entities);
        #endregion

        #region SketchupComponentInstance.cpp
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUComponentInstanceGetTransform(Ref componentInstance, out Matrix4x4 transform);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUComponentInstanceGetDefinition(Ref componentInstance, out Ref componentDefinition);
        #endregion


		#region SketchupMaterial.cpp
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern SUResult SUMaterialCreate(out Ref materialRef);
        /// <summary>
        /// Sets the name of the material. This value represents the current texture
        /// name, if the material has a texture (see Textured Materials) or the default
        /// value if the material does not contain a texture.
        /// </summary>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern SUResult SUMaterialSetName(Ref materialRef, [MarshalAs(UnmanagedType.LPStr)] string name);
        /// <summary>
        /// Sets the color of a specific material. The method will convert the whole
        /// color value into the default value if the material is containing a texture.
        /// (see Textured Materials).
        /// </summary>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern SUResult SUMaterialSetColor(Ref material, ref SUColor color);
        /// <summary>
        /// Sets the opacity value of given material. This value determines possible
        /// transparency of the material depending on if it is set to be active (see SUMaterialSetUseOpacity())
        /// </summary>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern SUResult SUMaterialSetOpacity(Ref material, Double alpha);
        /// <summary>
        /// Sets whether the opacity defined value for the material should be used or
        /// not. If the value of the boolean is FALSE the material will not be transparent
        /// even if the opacity is set to a different value, unless it has a semi-transparent texture
        /// mapping assigned.
        /// </summary>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern SUResult SUMaterialSetUseOpacity(Ref material, bool use_opacity);
        /// <summary>
        /// Sets the type of the material. A material can be colored or containing
        /// a texture as its background. Texture materials also containa an optional color,
        /// which will be mixed into the texure itself.
        /// </summary>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern SUResult SUMaterialSetType(Ref material, SUMaterialType type);
        /// <summary>
        /// Sets the texture of the material. The material obtains ownership of the texture.
        /// Clients who wish to maintain ownership of the texture after the call should use the
        /// SURetainTexture API, to maintain an extra reference to the SUTextureRef obtained.
        /// The old texture of the material (if any) is released. This method sets the type of the material
        /// to SUMaterialType_Textured or SUMaterialType_ColorizedTexture, depending on the previous state of the
        /// material, using as default SUMaterialType_Textured.
        /// </summary>
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern SUResult SUMaterialSetTexture(Ref material, Ref texture);
		#endregion

		#region SketchupTexture.cpp
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal unsafe static extern SUResult SUTextureCreateFromImageData(Ref* texture, UIntPtr width, UIntPtr height, UIntPtr bits_per_pixel, byte[] pixel_data);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal unsafe static extern SUResult SUTextureCreateFromFile(Ref* texture, [MarshalAs(UnmanagedType.LPStr)] string file_path, Double s_scale, Double t_scale);
		#endregion

		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern SUResult SUMaterialGetColor(Ref material, out SUColor color);
        [DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern SUResult SUMaterialGetType(Ref material, out SUMaterialType type);

		#region SketchupModelUnit.cpp
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal unsafe static extern SUResult SUModelGetUnits(Ref model, SUModelUnits* units);

		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal unsafe static extern SUResult SUModelGetOptionsManager(Ref model, Ref* options_manager);

		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal unsafe static extern SUResult SUOptionsManagerGetOptionsProviderByName(Ref options_manager, [MarshalAs(UnmanagedType.LPStr)] string name, Ref* options_provider);

		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal unsafe static extern SUResult SUOptionsProviderSetValue(Ref options_provider, [MarshalAs(UnmanagedType.LPStr)] string key, Ref typed_value);

		#endregion
		#region SketchupString.cpp

		/// <summary>
		/// Converts an SUStringRef into a UTF-8 encoded string. The caller must ensure that <paramref name="charArray"/>
		/// is at least as large as the string, including room for a terminating NULL. The function serves double duty,
		/// in that callers can determine the size of a <paramref name="charArray"/> to allocate by passing in NULL for
		/// <paramref name="charArray"/>. If you pass in NULL for <paramref name="charArray"/>, the size of the array
		/// needed to hold the string will be written into <paramref name="count"/>.
		/// </summary>
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern SUResult SUStringGetUTF8Length(Ref stringRef, out UIntPtr count);

		/// <summary>
		/// Converts an SUStringRef into a UTF-8 encoded string. The caller must ensure that <paramref name="charArray"/>
		/// is at least as large as the string, including room for a terminating NULL. The function serves double duty,
		/// in that callers can determine the size of a <paramref name="charArray"/> to allocate by passing in NULL for
		/// <paramref name="charArray"/>. If you pass in NULL for <paramref name="charArray"/>, the size of the array
		/// needed to hold the string will be written into <paramref name="count"/>.
		/// </summary>
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal unsafe static extern SUResult SUStringGetUTF8(Ref stringRef, UIntPtr len, char* charArray, out UIntPtr count);

		/// <summary>
		/// Converts an SUStringRef into a UTF-16 encoded string. The caller must ensure that <paramref name="charArray"/>
		/// is at least as large as the string, including room for a terminating NULL. The function serves double duty,
		/// in that callers can determine the size of a <paramref name="charArray"/> to allocate by passing in NULL for
		/// <paramref name="charArray"/>. If you pass in NULL for <paramref name="charArray"/>, the size of the array
		/// needed to hold the string will be written into <paramref name="count"/>.
		/// 
		/// Note that SketchUp stores strings internally (and generates them for API functions) in UTF-8 format, so using
		/// this API is less efficient. You should use this only when you need UTF-16 for interfacing with other libraries.
		/// </summary>
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern SUResult SUStringGetUTF16Length(Ref stringRef, out UIntPtr count);

		/// <summary>
		/// Converts an SUStringRef into a UTF-16 encoded string. The caller must ensure that <paramref name="charArray"/>
		/// is at least as large as the string, including room for a terminating NULL. The function serves double duty,
		/// in that callers can determine the size of a <paramref name="charArray"/> to allocate by passing in NULL for
		/// <paramref name="charArray"/>. If you pass in NULL for <paramref name="charArray"/>, the size of the array
		/// needed to hold the string will be written into <paramref name="count"/>.
		/// 
		/// Note that SketchUp stores strings internally (and generates them for API functions) in UTF-8 format, so using
		/// this API is less efficient. You should use this only when you need UTF-16 for interfacing with other libraries.
		/// </summary>
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal unsafe static extern SUResult SUStringGetUTF16(Ref stringRef, UIntPtr len, char* charArray, out UIntPtr count);

		/// <summary>
		/// Initializes a string. This function sets the string to empty when the function succeeds. The resulutant
		/// string must be freed with a call to SUStringRelease when it is no longer needed.
		/// </summary>
		[DllImport("SketchUpAPI.dll", CallingConvention = CallingConvention.Cdecl)]
		internal extern static SUResult SUStringCreate(out Ref stringRef);

		#endregion


		
		internal unsafe struct UVCoords
		{
			/// <summary>
			/// The struct is pinned at 64 bytes so it matches the native fixed array of four u-v
			/// pairs: 4 pairs × 2 doubles × 8 bytes = 64. Only the first double is declared, and
			/// the remaining 56 bytes are reached through a pointer, so changing Size changes the
			/// marshalled layout.
			/// </summary>
			[StructLayout(LayoutKind.Sequential, Size = 64)] // we take 4 u-v pairs = 8 doubles = 8*8 bytes = 64 bytes
			public unsafe struct UVCoordsList
			{
				/// <summary>
				/// This field only marks the start of the 64-byte block. The constructor writes
				/// past it through a pointer, so it must stay the first and only field.
				/// </summary>
				public double FixedElementField;
			}

			public System.UIntPtr num_uv_coords;
			public UVCoordsList uv_coords;

			/// <summary>
			/// Takes at most four u-v pairs, stored as x then y. An input of length 0 gives
			/// num_uv_coords = 0 and an all-zero buffer.
			/// </summary>
			public UVCoords(Vect2[] uvCoords)
			{
				// Clearing the whole struct first zeroes the slots that are not written, so three
				// coords leave doubles 6 and 7 at zero.
				this = default(UVCoords);
				// More than four pairs would write past the 64-byte buffer, so larger input is
				// rejected before anything is written.
				if (uvCoords.Length > 4)
				{
					throw new InvalidOperationException("UVCoords constructor: at most 4 coords could be specified for a face!");
				}
				// The count is set from the input length, and the native side reads only this many
				// pairs from the buffer.
				this.num_uv_coords = (System.UIntPtr) uvCoords.Length;
				// The buffer lives inside this struct, so it is pinned and indexed as a flat
				// double array. Pair i goes to slots 2i and 2i+1, for example pair 3 goes to slots
				// 6 and 7.
				fixed (double* localUV = &uv_coords.FixedElementField)
				{
					for (int i = 0; i < uvCoords.Length; i++)
					{
						localUV[i*2] = uvCoords[i].x;
						localUV[i*2+1] = uvCoords[i].y;
					}
				}
			}
		}

		/// <summary>
		/// This function set the front material of an Face in a GeometryInput object.
		/// </summary>
		/// <param name="geom_input">SUGeometryInputRef object on which the face is specified.</param>
		/// <param name="face_index">A zero based index specifying the face.</param>
		/// <param name="material_input">SUMaterialInputRef which contains the material used for the front of the face.</param>
		/// <returns></returns>
		internal static SUResult SUGeometryInputFaceSetFrontMaterial(Ref geom_input, UIntPtr face_index, ref ISUMaterialInput material_input)
        {
            // SUMaterialInput has a different layout in 32-bit and 64-bit processes, so the call
            // is routed by pointer size to the matching declaration. Passing the wrong layout
            // would corrupt the native call.
            switch (IntPtr.Size)
            {
                case 4:
	                // The cast needs material_input to actually hold the 32-bit struct. Any other
	                // boxed type throws InvalidCastException here.
	                Slapi32.SUMaterialInput mat_input_32 = (Slapi32.SUMaterialInput) material_input;
	                return Slapi32.SUGeometryInputFaceSetFrontMaterial(geom_input, face_index, ref mat_input_32);
                case 8:
	                // The cast needs material_input to actually hold the 64-bit struct. Any other
	                // boxed type throws InvalidCastException here.
	                Slapi64.SUMaterialInput mat_input_64 = (Slapi64.SUMaterialInput) material_input;
	                return Slapi64.SUGeometryInputFaceSetFrontMaterial(geom_input, face_index, ref mat_input_64);
                default:
                    // Only 4-byte and 8-byte pointers have a matching struct layout. Any other
                    // pointer size stops here instead of calling native code.
                    throw new NotSupportedException(string.Format(
                        "Supported CPU types are 32 bit and 64 bit. Your CPU appears to be {0} bit.", IntPtr.Size*8));
            }
        }

        
        /// <summary>
        /// Sets the back material of face face_index in a GeometryInput object. It picks the 32-bit
        /// or 64-bit material layout the same way as the front-material call.
        /// </summary>
        internal static SUResult SUGeometryInputFaceSetBackMaterial(Ref geom_input, UIntPtr face_index, ref ISUMaterialInput material_input)
        {
            // The struct layout depends on pointer size, so the process bitness decides which
            // native declaration is called.
            switch (IntPtr.Size)
            {
                case 4:
	                // The cast needs material_input to hold the 32-bit struct. Any other boxed
	                // type throws InvalidCastException here.
	                Slapi32.SUMaterialInput mat_input_32 = (Slapi32.SUMaterialInput) material_input;
	                return Slapi32.SUGeometryInputFaceSetBackMaterial(geom_input, face_index, ref mat_input_32);
                case 8:
	                // The cast needs material_input to hold the 64-bit struct. Any other boxed
	                // type throws InvalidCastException here.
	                Slapi64.SUMaterialInput mat_input_64 = (Slapi64.SUMaterialInput) material_input;
	                return Slapi64.SUGeometryInputFaceSetBackMaterial(geom_input, face_index, ref mat_input_64);
                default:
                    // Only 4-byte and 8-byte pointers have a matching struct layout.
                    throw new NotSupportedException(string.Format(
                        "Supported CPU types are 32 bit and 64 bit. Your CPU appears to be {0} bit.", IntPtr.Size*8));
            }
        }

		// C++ typedef is `typedef void* SU*Ref`.
		[StructLayout(LayoutKind.Sequential)]
		public struct Ref
		{
			/// <summary>
			/// This is the only field, so a Ref has the size of a native pointer and can be passed
			/// by value wherever the C API expects an SU*Ref.
			/// </summary>
			public IntPtr Ptr;
			/// <summary>
			/// Native create calls expect an output Ref whose pointer is zero. A non-zero Ref can
			/// be answered with SU_ERROR_OVERWRITE_VALID.
			/// </summary>
			public static Ref NullRef => new Ref { Ptr = IntPtr.Zero };
		};

		/// <summary>
		/// The values follow the native enumeration by position, starting at 0. Inserting or
		/// reordering a member shifts every later code.
		/// </summary>
		public enum SUResult
		{
			SU_ERROR_NONE = 0,
			SU_ERROR_NULL_POINTER_INPUT,
			SU_ERROR_INVALID_INPUT,
			SU_ERROR_NULL_POINTER_OUTPUT,
			SU_ERROR_INVALID_OUTPUT,
			SU_ERROR_OVERWRITE_VALID,
			SU_ERROR_GENERIC,
			SU_ERROR_SERIALIZATION,
			SU_ERROR_OUT_OF_RANGE,
			SU_ERROR_NO_DATA,
			SU_ERROR_INSUFFICIENT_SIZE,
			SU_ERROR_UNKNOWN_EXCEPTION,
			SU_ERROR_MODEL_INVALID,  // API usage error, not an internal error
			SU_ERROR_MODEL_VERSION, // Model version not supported
			SU_ERROR_LAYER_LOCKED, // Attempt to modify a locked entity
		};

		/// <summary>
		/// The members are numbered from 0 by position, and that number is passed straight to
		/// SUModelSaveToFileWithVersion. Their order must match the native enumeration.
		/// </summary>
		public enum SUModelVersion
		{
			/// Represents SketchUp version 3 compatibility. Feature accuracy yet to be determined.
			SUModelVersion_SU3,
			/// Represents SketchUp version 4 compatibility. Feature accuracy yet to be determined.
			SUModelVersion_SU4,
			/// Represents SketchUp version 5 compatibility. Feature accuracy yet to be determined.
			SUModelVersion_SU5,
			/// Represents SketchUp version 6 compatibility. Exact feature accuracy yet to be determined.
			SUModelVersion_SU6,
			/// Represents SketchUp version 7 compatibility. Exact feature accuracy yet to be determined.
			SUModelVersion_SU7,
			/// Represents SketchUp version 8 compatibility. Exact feature accuracy yet to be determined.
			SUModelVersion_SU8,
			/// Represents SketchUp version 2013 compatibility. Exact feature accuracy yet to be determined.
			SUModelVersion_SU2013,
			/// Represents SketchUp version 2014 compatibility. Exact feature accuracy yet to be determined.
			SUModelVersion_SU2014,
			/// Represents SketchUp version 2015 compatibility. Exact feature accuracy yet to be determined.
			SUModelVersion_SU2015,
			/// Represents SketchUp version 2016 compatibility. Exact feature accuracy yet to be determined.
			SUModelVersion_SU2016
        };

		/// <summary>
		/// The four bytes are laid out in red, green, blue, alpha order to match the native color
		/// struct passed by ref and out.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SUColor
		{
			public byte red;
			public byte green;
			public byte blue;
			public byte alpha;

			public SUColor(byte r, byte g, byte b, byte a)
			{
				this.red = r;
				this.green = g;
				this.blue = b;
				this.alpha = a;
			}
			/// <summary>
			/// Each component is scaled from 0..1 to 0..255, for example 0.5 becomes 127.5, and
			/// Convert.ToByte rounds half to even, giving 128. A component outside 0..1 makes
			/// Convert.ToByte throw OverflowException.
			/// </summary>
			public SUColor(ref Welnevan.MathF.LinearAlgebra.Vect4F v) : this(Convert.ToByte(v.x * 255f), Convert.ToByte(v.y * 255f), Convert.ToByte(v.z * 255f), Convert.ToByte(v.w * 255f))
			{}

            public static SUColor Default()
            {
                // Fully opaque (alpha 0xFF) fixed color used as the fallback.
                return new SUColor(0xD1, 0xBF, 0x95, 0xFF);
            }
		}

		internal enum LengthUnit
		{
			Inches = 0, /**< Inches*/
			Feet, /**< Feet*/
			Millimeter, /**< Millimeter */
			Centimeter, /**< Centimeter*/
			Meter /**< Meter*/
		};

		internal enum LengthFormat
		{
			Decimal = 0, /**< Decimal format */
			Architectural, /**< Specify architectural format:
						  Example: length_unit 	= SUModelUnit_Feet;
						  length_format = SUModelFormat_Architectural_Feet_and_Fractional_Inches;
						  0.5 inches will be printed as 0'-0 1/2"
						  0.75 will be printed as 0'-1*/

			Engineering,

			Fractional
		};

		/// <summary>
		/// These numeric values are what SUModelGetUnits writes. They must keep these exact numbers
		/// to decode the native result.
		/// </summary>
		internal enum SUModelUnits
		{
			SUModelUnits_Inches = 0,
			SUModelUnits_Feet = 1,
			SUModelUnits_Millimeters = 2,
			SUModelUnits_Centimeters = 3,
			SUModelUnits_Meters = 4,
		};

		/// <summary>
		/// These values are passed to and read from SUMaterialSetType and SUMaterialGetType, so
		/// they must keep these exact numbers.
		/// </summary>
		internal enum SUMaterialType
		{
			SUMaterialType_Colored = 0,              ///< Color only
			SUMaterialType_Textured = 1,             ///< Texture only
			SUMaterialType_ColorizedTexture = 2,     ///< Texture that has a color blended in
		};
	}
}
