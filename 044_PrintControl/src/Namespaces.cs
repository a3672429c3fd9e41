// Namespaces that files of this part import but that hold none of the types they use.
namespace VisualDrawing.Devices { }
namespace VisualDrawing.Geom { }
namespace VisualDrawing.Predefined.PrimitiveElements { }
namespace VisualDrawing.Textline { }
namespace PrintControl.Primitives { }
