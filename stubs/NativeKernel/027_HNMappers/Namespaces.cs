// Native-kernel stand-in (stubs/NativeKernel/027_HNMappers, not the project's code): the C++ namespaces that the
// decompiled mappers import. The native kernel held them; the mappers use none of their members.
namespace Common { }
namespace GenericHost { }
namespace HNLib { }
namespace Kernel { }
namespace Object { }
namespace unvol { }
namespace HMerge.Controller { }
