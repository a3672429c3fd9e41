/*
 * Flags with no zero member. AlreadyInRecentDocuments is 6, which is AlreadyMostRecent plus
 * TouchedIt.
 */
using System;

namespace Welnevan.Utils
{
    [Flags]
    public enum DocumentTouchResult
    {
        NotInRecentDocuments = 1 << 0,
        AlreadyMostRecent    = 1 << 1,
        TouchedIt            = 1 << 2,

        AlreadyInRecentDocuments = AlreadyMostRecent | TouchedIt
    }
}
