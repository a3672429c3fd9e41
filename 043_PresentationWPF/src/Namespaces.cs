// Namespaces that files of this part import but that hold none of the types they use.
namespace Presentation.WPF.Buildings { }
namespace Kernel.Enumerations { }
namespace Kernel.Structural.Building.Sts.Nodes { }
namespace Data.Structural.Building.Sts { }
namespace Hexagon { }
namespace Kernel.dotnet.Email.ViewModel.Base { }
namespace Kernel.dotnet.Progress { }
