/*
 * Gathers new parameters in the order AddNewParam receives them, along with one technique.
 * NewParams exposes the list itself as an IList, so callers can also edit it. Technique stays null
 * until SetTechnique is called, and each later call replaces the earlier value.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// profile_COMMON: the surface and sampler parameters and the technique.
    /// </summary>
    class ProfileCommon
    {
        private readonly List<NewParam> mNewParams = new List<NewParam>();

        public IList<NewParam> NewParams
        {
            get { return mNewParams; }
        }

        public Technique Technique { get; private set; }

        public void AddNewParam(NewParam pNewParam)
        {
            mNewParams.Add(pNewParam);
        }

        public void SetTechnique(Technique pTechnique)
        {
            Technique = pTechnique;
        }
    }
}
