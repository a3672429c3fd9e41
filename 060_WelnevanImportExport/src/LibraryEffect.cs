/*
 * Holds one effect with its ID fixed at construction, a settable name and the common profiles
 * added to it. ProfileCommon returns the list itself, in the order AddProfile received the
 * profiles. Null or repeated profiles are kept as given.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// A Collada effect with its common profiles.
    /// </summary>
    class LibraryEffect
    {
        private readonly List<ProfileCommon> mProfiles = new List<ProfileCommon>();

        public LibraryEffect(string pID)
        {
            ID = pID;
        }

        public string ID { get; }

        public string Name { get; set; }

        public IEnumerable<ProfileCommon> ProfileCommon
        {
            get { return mProfiles; }
        }

        public void AddProfile(ProfileCommon pProfile)
        {
            mProfiles.Add(pProfile);
        }
    }
}
