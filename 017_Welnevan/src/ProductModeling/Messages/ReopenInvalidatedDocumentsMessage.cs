/*
 * Message type with no members, marked obsolete.
 */
namespace Welnevan.ProductModeling.Messages
{
    [System.Obsolete("This class is ProductBuilder specific and should not be in FrameworkCore.")]
    public class ReopenInvalidatedDocumentsMessage
    {
    }
}
