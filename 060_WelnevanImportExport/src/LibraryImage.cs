/*
 * Pairs an image ID with its source; both are fixed at construction and never checked.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    class LibraryImage
    {
        public LibraryImage(string pID, string pImageSource)
        {
            ID = pID;
            ImageSource = pImageSource;
        }

        public string ID { get; }

        public string ImageSource { get; }
    }
}
