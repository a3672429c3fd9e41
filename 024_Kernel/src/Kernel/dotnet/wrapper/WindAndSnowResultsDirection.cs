/*
 * Wraps one native wind and snow result direction. The base DirectionResultBase holds the pointer,
 * and the ID is read from it through Module1 on each access.
 */
#pragma warning disable 1591
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using Translator;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 831, DefaultLabel = "Wind And Snow Results Direction")]
    public class WindAndSnowResultsDirection : Kernel.dotnet.DirectionResultBase
    {
        public unsafe WindAndSnowResultsDirection(H_WindAndSnowResultsDirection* t) : base(t)
        {
        }

        private List<WindAndSnowResultsZone> _zones;

        [ContextProperty(TranslateID = 129, DefaultLabel = "ID")]
        public int ID
        {
            get
            {
                unsafe
                {
                    // Nothing is cached, so each read returns the current native ID.
                    return Module1.tzu(pointer);
                }
            }
        }
    }
}
