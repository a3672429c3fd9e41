// Namespaces that files of this part import but that hold none of the types they use.
namespace Presentation.Winforms.Core { }
namespace Presentation.Winforms.Core.Ribbon { }
namespace Presentation.Winforms.RMF { }
namespace Presentation.Winforms.ReportGenerator.EditObjects { }
namespace Kernel.ReportGenerator { }
namespace Kernel.dotnet.cli.ReportGenerator { }
