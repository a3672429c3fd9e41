global using PermanentExtension = HMerge.PermanentExtension;
global using H = Module1;
