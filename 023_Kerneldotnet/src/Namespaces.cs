// Namespaces that files of this part import but that hold none of the types they use.
namespace Kernel.dotnet.color { }
namespace Kernel.dotnet.MBC { }
namespace Kernel.dotnet.Interfaces { }
namespace VisualModeler3.Utils { }
namespace Welnevan.SerializationBase { }
namespace Welnevan.Generator.ObjectModel.BaseModels { }
namespace Welnevan.VisualModeler.Base { }
namespace Welnevan.VisualModeler.Kernel { }
namespace Welnevan.Math.Analysis { }
