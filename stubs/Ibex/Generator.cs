// Replacement for the XSL-FO to PDF library's licensing class (xmlpdf.licensing.Generator).
// The key call is accepted and unlocks nothing: this replacement has no licensed features.
namespace xmlpdf.licensing
{
    public static class Generator
    {
        public static void setRuntimeKey(string key)
        {
        }
    }
}
