/*
 * An internal check that accepts or rejects a Version.
 */
using System;

namespace Welnevan.Serialization
{
    internal interface IVersionChecker
    {
        bool Check(Version v);
    }
}
