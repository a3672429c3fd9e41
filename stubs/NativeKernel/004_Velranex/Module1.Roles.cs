// Native-kernel stand-in (not the project's code): where the kernel keeps the user rights that
// the role editor saves through the permission management: the file UserRights.perm in the
// working directory (as the language texts in TranslateTxt.txt).
internal static partial class Module1
{
    internal static string UserRights_File() => System.IO.Path.Combine(System.Environment.CurrentDirectory, "UserRights.perm");
}
