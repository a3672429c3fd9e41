/*
 * Reads a native length-article zone for reports. Every property except Index first checks the
 * object returned by sza(pointer); when it is null, the property returns a neutral default (empty
 * string, 0 or false) instead of calling further native code. Nothing is cached, so each access
 * calls native code again.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using static NativeMethods;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 404, DefaultLabel = "Length Article Zone")]
    public partial class LengthArticleZone : LengthArticleZoneBase 
    {
        public unsafe LengthArticleZone(H_LengthArticleZone* t) : base(t)
        {
        }


        [ContextProperty(TranslateID = 405, DefaultLabel = "Article Parts")]
        public unsafe string ArticleParts {
            get {

                // Checking first keeps szh from receiving a null, so an absent article yields an
                // empty string rather than a failed native call.
                if(sza(pointer) == null)
                {
                    return String.Empty;
                }

                return new string(sku(szh(sza(pointer))));
            }
        }

        [ContextProperty(TranslateID = 406, DefaultLabel = "Article Subtype")]
        public unsafe string ArticleSubtype {
            get {
                if (sza(pointer) == null)
                {
                    return String.Empty;
                }


                return new string(sku(szg(sza(pointer))));
            }
        }

        [ContextProperty(TranslateID = 407, DefaultLabel = "Index")]
        public unsafe int Index {
            get {
                // No null check here: the index comes straight from the zone pointer, whether or
                // not sza yields an object.
                return syy(pointer);
            }
        }

        [ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
        public unsafe int Quantity {
            get {
                if (sza(pointer) == null)
                {
                    return 0;
                }

                return szf(sza(pointer));
            }
        }

        [ContextProperty(TranslateID = 408, DefaultLabel = "Is overlapping right?")]
        public unsafe bool IsOverlappingRight {
            [return: MarshalAs(UnmanagedType.U1)]
            get {

                if (sza(pointer) == null)
                {
                    return false;
                }

                // The check tests sza, but the flag itself comes from syx on the zone pointer. sse
                // must return exactly 1 for true, so 2 or -1 both give false.
                return sse(syx(pointer)) == 1;
            }
        }

        [ContextProperty(TranslateID = 409, DefaultLabel = "Is overlapping left?")]
        public unsafe bool IsOverlappingLeft {
            [return: MarshalAs(UnmanagedType.U1)]
            get {

                if (sza(pointer) == null)
                {
                    return false;
                }

                // Mirrors IsOverlappingRight but uses syw for the left side.
                return sse(syw(pointer)) == 1;
            }
        }

        [ContextProperty(TranslateID = 410, DefaultLabel = "Perimeter")]
        public unsafe int Perimeter {
            get {

                if (sza(pointer) == null)
                {
                    return  0;
                }

                return sze(sza(pointer));
            }
        }

        [ContextProperty(TranslateID = 411, DefaultLabel = "Perimeter (Mechanical)")]
        public unsafe int PerimeterMechanical {
            get {

                if (sza(pointer) == null)
                {
                    return 0;
                }

                return szd(sza(pointer));
            }
        }

        [ContextProperty(TranslateID = 412, DefaultLabel = "Is aluminium?")]
        public unsafe bool IsAluminium {
            [return: MarshalAs(UnmanagedType.U1)]
            get {

                if (sza(pointer) == null)
                {
                    return false;
                }

                // Applies the same exact-1 test as the overlap flags, here to the szc value of the
                // article object.
                return sse(szc(sza(pointer))) == 1;
            }
        }
    }
}
