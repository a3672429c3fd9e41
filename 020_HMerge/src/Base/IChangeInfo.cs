/*
 * Read-only record of a change: who made it, when, and remarks.
 */
using System;

namespace HMerge.Base
{
    public interface IChangeInfo
    {
        String Who { get; }
        DateTime When { get; }
        String Comments { get; }
    }
}
