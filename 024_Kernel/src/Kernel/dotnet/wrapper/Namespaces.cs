// Namespaces that files of this part import but that hold none of the types they use.
namespace Kernel.dotnet.context { }
namespace Kernel.dotnet.contract { }
namespace Kernel.dotnet.hn { }
namespace Translator { }
