/*
 * Collects images in the order AddImage receives them. Unlike the other libraries, Images exposes
 * the List itself, so callers can also add or remove entries directly.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    class LibraryImages
    {
        private readonly List<LibraryImage> mImages = new List<LibraryImage>();

        public List<LibraryImage> Images
        {
            get { return mImages; }
        }

        public void AddImage(LibraryImage pImage)
        {
            mImages.Add(pImage);
        }
    }
}
