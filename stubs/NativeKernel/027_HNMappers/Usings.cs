// Native-kernel stand-in (stubs/NativeKernel/027_HNMappers, not the project's code): the names under which the
// mappers reach the kernel's accessors: PermanentExtension from namespace HN_Mappers, and H, Module1's other name.
global using PermanentExtension = HMerge.PermanentExtension;
global using H = Module1;
