namespace FwkEditor3D.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FwkEditor3D.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap Delete_32 {
            get {
                object obj = ResourceManager.GetObject("Delete_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Depth_24 {
            get {
                object obj = ResourceManager.GetObject("Depth_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Depth_24_Ortho {
            get {
                object obj = ResourceManager.GetObject("Depth_24_Ortho", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EdgesColinearSelection_30 {
            get {
                object obj = ResourceManager.GetObject("EdgesColinearSelection_30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EdgesSelection_30 {
            get {
                object obj = ResourceManager.GetObject("EdgesSelection_30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Edit_File_24 {
            get {
                object obj = ResourceManager.GetObject("Edit_File_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Edit_File_g_24 {
            get {
                object obj = ResourceManager.GetObject("Edit_File_g_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EndEdgeNumbers {
            get {
                object obj = ResourceManager.GetObject("EndEdgeNumbers", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Error_32 {
            get {
                object obj = ResourceManager.GetObject("Error_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Exclamation_Mark_24 {
            get {
                object obj = ResourceManager.GetObject("Exclamation_Mark_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap GlazingHeightWindow_32 {
            get {
                object obj = ResourceManager.GetObject("GlazingHeightWindow_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap GlazingWidthWindow_32 {
            get {
                object obj = ResourceManager.GetObject("GlazingWidthWindow_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Grid_24 {
            get {
                object obj = ResourceManager.GetObject("Grid_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LockRotation_20 {
            get {
                object obj = ResourceManager.GetObject("LockRotation_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Next_HD_32 {
            get {
                object obj = ResourceManager.GetObject("Next_HD_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Ok_24 {
            get {
                object obj = ResourceManager.GetObject("Ok_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Ok_24_g {
            get {
                object obj = ResourceManager.GetObject("Ok_24_g", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Orthogonal_Views_24 {
            get {
                object obj = ResourceManager.GetObject("Orthogonal_Views_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Orthogonal_Views_24_front {
            get {
                object obj = ResourceManager.GetObject("Orthogonal_Views_24_front", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Orthogonal_Views_24_right {
            get {
                object obj = ResourceManager.GetObject("Orthogonal_Views_24_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Orthogonal_Views_24_up {
            get {
                object obj = ResourceManager.GetObject("Orthogonal_Views_24_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Redo_32 {
            get {
                object obj = ResourceManager.GetObject("Redo_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SashResize_32 {
            get {
                object obj = ResourceManager.GetObject("SashResize_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Select_All_32_Blue {
            get {
                object obj = ResourceManager.GetObject("Select_All_32_Blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Trash_24 {
            get {
                object obj = ResourceManager.GetObject("Trash_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Trash_32 {
            get {
                object obj = ResourceManager.GetObject("Trash_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Trash_g_24 {
            get {
                object obj = ResourceManager.GetObject("Trash_g_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap WireframeHeightWindow_32 {
            get {
                object obj = ResourceManager.GetObject("WireframeHeightWindow_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap WireframeWidthWindow_32 {
            get {
                object obj = ResourceManager.GetObject("WireframeWidthWindow_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _3d_20 {
            get {
                object obj = ResourceManager.GetObject("_3d_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap bt_slope {
            get {
                object obj = ResourceManager.GetObject("bt_slope", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap defaultInfill {
            get {
                object obj = ResourceManager.GetObject("defaultInfill", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap down {
            get {
                object obj = ResourceManager.GetObject("down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap h_inside {
            get {
                object obj = ResourceManager.GetObject("h_inside", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap h_outside {
            get {
                object obj = ResourceManager.GetObject("h_outside", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icons8_collapse_arrow_16 {
            get {
                object obj = ResourceManager.GetObject("icons8_collapse_arrow_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icons8_expand_arrow_16 {
            get {
                object obj = ResourceManager.GetObject("icons8_expand_arrow_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icons8_informatics_32 {
            get {
                object obj = ResourceManager.GetObject("icons8_informatics_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icons8_link_16 {
            get {
                object obj = ResourceManager.GetObject("icons8_link_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icons8_rotate_right_32 {
            get {
                object obj = ResourceManager.GetObject("icons8_rotate_right_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap infillComposition_16 {
            get {
                object obj = ResourceManager.GetObject("infillComposition_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap infillNoInfo_16 {
            get {
                object obj = ResourceManager.GetObject("infillNoInfo_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap infillThickness_16 {
            get {
                object obj = ResourceManager.GetObject("infillThickness_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap left {
            get {
                object obj = ResourceManager.GetObject("left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap lock_grey {
            get {
                object obj = ResourceManager.GetObject("lock_grey", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap nodesAlignement_32 {
            get {
                object obj = ResourceManager.GetObject("nodesAlignement_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap padlock_grey {
            get {
                object obj = ResourceManager.GetObject("padlock_grey", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap right {
            get {
                object obj = ResourceManager.GetObject("right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap slideCamera {
            get {
                object obj = ResourceManager.GetObject("slideCamera", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap standardCamera {
            get {
                object obj = ResourceManager.GetObject("standardCamera", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap up {
            get {
                object obj = ResourceManager.GetObject("up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap v_inside {
            get {
                object obj = ResourceManager.GetObject("v_inside", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap v_outside {
            get {
                object obj = ResourceManager.GetObject("v_outside", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
