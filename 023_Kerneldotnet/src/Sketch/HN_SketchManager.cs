using System;
using System.Collections.Generic;

namespace Kernel.dotnet.Sketch
{
    /// <summary>
    /// The sketches of a job's bars: each bar cut to length (a length part) gets a drawing of its
    /// profile and cuts under a title head, that is previewed, printed or saved as DXF.
    /// </summary>
    public unsafe class HN_SketchManager
    {
        private readonly IntPtr _job;
        private readonly HN_Scene _preview = new HN_Scene();

        public HN_SketchManager(IntPtr job)
        {
            _job = job;
            SketchLengthPartList = new List<HN_SketchLengthPart>();
            if (job != IntPtr.Zero)
            {
                foreach (IntPtr part in Module1.Sketch_LengthParts((H_Job*)job.ToPointer()))
                    SketchLengthPartList.Add(new HN_SketchLengthPart(part));
            }
        }

        /// <summary>The job's length parts that have a sketch.</summary>
        public List<HN_SketchLengthPart> SketchLengthPartList { get; private set; }

        /// <summary>The scene the profile of the selected part is previewed in.</summary>
        public HN_Scene GetSceneWithProfilePreview()
        {
            return _preview;
        }

        /// <summary>Shows the profile of the part in the preview scene.</summary>
        public void DrawProfilePreviewFrom(HN_SketchLengthPart part)
        {
            Module1.Sketch_DrawProfile(part.Pointer, _preview);
        }

        /// <summary>Reads the DXF template of the title head the part's drawing is put under.</summary>
        public void LoadHeadDxf(HN_SketchLengthPart part, string templatePath)
        {
            fixed (char* path = templatePath)
            {
                Module1.Sketch_LoadHead(part.Pointer, path);
            }
        }

        /// <summary>Makes the drawing of the part's profile and cuts.</summary>
        public void MakeDrawingForSave(HN_SketchLengthPart part)
        {
            Module1.Sketch_MakeDrawing(part.Pointer);
        }

        /// <summary>Puts the part's drawing under the title head, filled with the job's data.</summary>
        public void MakeDrawingWithHead(HN_SketchLengthPart part)
        {
            Module1.Sketch_MakeDrawingWithHead(part.Pointer, (H_Job*)_job.ToPointer());
        }

        /// <summary>Writes the part's drawing as a DXF file.</summary>
        public void SaveSketch(HN_SketchLengthPart part, string fileName)
        {
            fixed (char* path = fileName)
            {
                Module1.Sketch_Save(part.Pointer, path);
            }
        }

        /// <summary>The part's drawing as a PNG picture of the size, or null when it has none.</summary>
        public byte[] GetDrawing(HN_SketchLengthPart part, double height, double width)
        {
            return Module1.Sketch_Picture(part.Pointer, (int)width, (int)height);
        }
    }

    /// <summary>
    /// A bar of the job cut to length, as the sketch list shows it.
    /// </summary>
    public unsafe class HN_SketchLengthPart
    {
        public HN_SketchLengthPart(IntPtr part)
        {
            Pointer = (H_LengthPart*)part.ToPointer();
            Id = Module1.Sketch_Text(Pointer, "Id");
            Job_Name = Module1.Sketch_Text(Pointer, "JobName");
            Length = Module1.Sketch_Text(Pointer, "Length");
            Angle = Module1.Sketch_Text(Pointer, "Angle");
            Works = Module1.Sketch_Text(Pointer, "Works");
            sBarName = Module1.Sketch_Text(Pointer, "BarName");
        }

        internal H_LengthPart* Pointer { get; private set; }

        public string Id { get; private set; }
        public string Job_Name { get; private set; }
        /// <summary>The cut length, as the list shows it.</summary>
        public string Length { get; private set; }
        /// <summary>The cut angles, as the list shows them.</summary>
        public string Angle { get; private set; }
        /// <summary>The number of machining works on the bar.</summary>
        public string Works { get; private set; }
        /// <summary>The name of the bar's article.</summary>
        public string sBarName { get; private set; }
        /// <summary>Set once the drawing was made.</summary>
        public bool? drawingLoaded { get; set; } = false;
    }
}
