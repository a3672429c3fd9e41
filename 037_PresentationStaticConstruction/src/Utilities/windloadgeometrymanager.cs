/*
 * Keeps a wind-load settings string and a building geometry in step, in one of two modes chosen by
 * whether a ShapeModel is set. UpdateWindLoadSettings rewrites the string, a '$'-separated list of
 * 'key:value' sections, putting new width, height and depth values into the sections named by the
 * WindLoadResultSections keys, taken from the model or, with no model, from the two text boxes.
 * UpdateSettingsFromWindLoad goes the other way, filling the text boxes or the StaticWindLoadData
 * returned by GetStaticWindLoadData. _oldWidth and _oldHeight carry state between the two
 * directions.
 */
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Text;

namespace Presentation.StaticConstruction.Utilities
{
    public class WindLoadGeometryManager
    {
        /// <summary>
        /// Section keys recognised in the settings string; every other key is copied through
        /// untouched.
        /// </summary>
        static readonly string WIDTH = WindLoadResultSections.WIDTH;
        static readonly string HEIGHT = WindLoadResultSections.HEIGHT;
        static readonly string DEPTH = WindLoadResultSections.DEPTH;
        static readonly string ALTITUDE = WindLoadResultSections.ALTITUDE;

        const char SECTION_SEP = '$';
        const char PART_SEP = ':';
        const char DECSEP = '.';
        /// <summary>
        /// Text-box and model values are multiplied by this before rounding to an integer; the
        /// reverse direction multiplies by 1000.
        /// </summary>
        const double MM2M = 0.001;

        TextBox _tbWidth, _tbHeight;
        ShapeType _shape;
        ShapeModel _model;
        StaticWindLoadData _windLoadData;
        /// <summary>
        /// Last width and height written into the string, as the rounded value times 1000;
        /// UpdateToTextBoxes leaves a box alone when the incoming value matches, so a typed 12345
        /// stored as 12 is not replaced by 12000.
        /// </summary>
        int _oldWidth, _oldHeight;

        /// <summary>
        /// Text-box mode: the boxes must hold integers whenever the string is rewritten.
        /// </summary>
        public WindLoadGeometryManager( ShapeType shape, TextBox tbWidth, TextBox tbHeight)
            : this()
        {
            _tbWidth = tbWidth;
            _tbHeight = tbHeight;
            _model = null;
            _windLoadData = new StaticWindLoadData();
            _windLoadData.shape = shape;
            _shape = shape;
        }

        public WindLoadGeometryManager( ShapeType shape, ShapeModel model)
            : this()
        {
            _tbWidth = null;
            _tbHeight = null;
            _model = model;
            _windLoadData = new StaticWindLoadData();
            _windLoadData.shape = shape;
            _shape = shape;
        }

        /// <summary>
        /// Switching between null and non-null changes which path UpdateWindLoadSettings and
        /// UpdateSettingsFromWindLoad take on their next call.
        /// </summary>
        public void SetModel(ShapeModel model)
        {
            _model = model;
        }

        public WindLoadGeometryManager()
        {
            _oldWidth = 0;
            _oldHeight = 0;
        }

        public string UpdateWindLoadSettings(string windLoad)
        {
            if (_model == null)
            {
                return UpdateFromTextBoxes(windLoad);
            }
            else
            {
                return UpdateFromModel(windLoad);
            }
        }

        private string UpdateFromModel(string windLoad)
        {
            double Width, Height1, Height2, Depth1, Depth2;

            // When the shape is unsupported or the model has the wrong type for it, the string is
            // returned unchanged.
            if (!GetModelData(out Width, out Height1, out Height2, out Depth1, out Depth2))
            {
                return windLoad;
            }

            double HeightWindLoad, DepthWindLoad;

            // Only the two-pane shape sets Depth2, so for the others the depth is Depth1.
            DepthWindLoad = Math.Max(Depth1, Depth2);

            // One pane sets only Height1, so the maximum is that height; veranda and sloped-facade
            // shapes take Height2 on its own.
            if (_shape == ShapeType.TwoInclinedPanes || _shape == ShapeType.OnePane)
            {
                HeightWindLoad = Math.Max(Height1, Height2);
            }
            else
            {
                HeightWindLoad = Height2;
            }

            StringBuilder work = new StringBuilder();
            string[] sections = windLoad.Split(SECTION_SEP);
            string[] parts;
            string e;
            // Each replaced value adds its old length minus the new digits and the '.' written in
            // its place, so work.Length plus correction stays the matching position in windLoad.
            int correction = 0;
            bool gw = false, gh = false, gd = false;

            foreach (string section in sections)
            {
                parts = section.Split(PART_SEP);

                if (parts.Count() != 2)
                {
                    work.Append(section);
                    work.Append(SECTION_SEP);
                }
                else
                {
                    work.Append(parts[0]);
                    work.Append(PART_SEP);

                    if (parts[0] == WIDTH)
                    {
                        // The new value is a rounded integer followed by '.': a width of 12345
                        // gives 12.345, which rounds to 12 and is written as "12.".
                        e = ((int)Math.Round(Width * MM2M)).ToString();
                        work.Append(e);
                        work.Append(DECSEP);
                        // Example: an old value "4.25" replaced by "4." adds 4 - 1 - 1 = 2, since
                        // the original is two characters longer at this point.
                        correction += parts[1].Length - e.Length - 1;
                        gw = true;
                    }
                    else if (parts[0] == HEIGHT)
                    {
                        e = ((int)Math.Round(HeightWindLoad * MM2M)).ToString();
                        work.Append(e);
                        work.Append(DECSEP);
                        correction += parts[1].Length - e.Length - 1;
                        gh = true;
                    }
                    else if (parts[0] == DEPTH)
                    {
                        e = ((int)Math.Round(DepthWindLoad * MM2M)).ToString();
                        work.Append(e);
                        work.Append(DECSEP);
                        correction += parts[1].Length - e.Length - 1;
                        gd = true;
                    }
                    else
                    {
                        work.Append(parts[1]);
                    }

                    // Once all three keys are replaced, the rest of windLoad, from the '$' after
                    // the last replaced value, is copied in one piece and the loop stops.
                    if (gw & gh & gd)
                    {
                        work.Append(windLoad.Substring(work.Length + correction, windLoad.Length - work.Length - correction));
                        break;
                    }

                    work.Append(SECTION_SEP);
                }
            }

            return work.ToString();
        }

        /// <summary>
        /// Returns whether the model matches the current shape; all outputs are zeroed first, so a
        /// dimension the shape lacks, and every dimension on a false return, reads as 0.
        /// </summary>
        private bool GetModelData(out double Width, out double Height1, out double Height2, out double Depth1, out double Depth2)
        {
            Width = 0.0;
            Height1 = 0.0;
            Height2 = 0.0;
            Depth1 = 0.0;
            Depth2 = 0.0;

            switch(_shape)
            {
                case ShapeType.Veranda:
                    if (!(_model is VerandaModel)) 
                        return false;
                    else
                    {
                        VerandaModel model = _model as VerandaModel;
                        Width = model.Length;
                        Height1 = model.H1;
                        Height2 = model.H2;
                        Depth1 = model.B;
                    }
                    break;

                case ShapeType.OnePane:
                    if (!(_model is OnePaneModel))
                        return false;
                    else
                    {
                        OnePaneModel model = _model as OnePaneModel;
                        Width = model.Length;
                        Height1 = model.Height;
                        Depth1 = model.B;
                    }
                    break;

                case ShapeType.TwoInclinedPanes:
                    if (!(_model is TwoPanesModel))
                        return false;
                    else
                    {
                        TwoPanesModel model = _model as TwoPanesModel;
                        Width = model.Length;
                        Height1 = model.H1;
                        Height2 = model.H2;
                        Depth1 = model.B1;
                        Depth2 = model.B2;
                    }
                    break;

                case ShapeType.SloppedFrontPlane:
                    if (!(_model is SloppedFacadeModel))
                        return false;
                    else
                    {
                        SloppedFacadeModel model = _model as SloppedFacadeModel;
                        Width = model.Length;
                        Height1 = model.H1;
                        Height2 = model.H2;
                        Depth1 = model.B;
                    }
                    break;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Text-box counterpart of UpdateFromModel, with the same copy, replace and correction
        /// steps; a null or empty string is returned as is.
        /// </summary>
        private string UpdateFromTextBoxes(string windLoad)
        {            
            if (string.IsNullOrEmpty(windLoad))
            {
                return windLoad;
            }

            StringBuilder work = new StringBuilder();
            string[] sections = windLoad.Split(SECTION_SEP);
            int width = 0;
            string[] parts;
            int correction = 0;
            bool gw = false, gh = false, gd = false;

            foreach (string section in sections)
            {
                parts = section.Split(PART_SEP);

                if (parts.Count() != 2)
                {
                    work.Append(section);
                    work.Append(SECTION_SEP);
                }
                else
                {
                    work.Append(parts[0]);
                    work.Append(PART_SEP);

                    if (parts[0] == WIDTH)
                    {
                        // Control.Invoke runs the read on the thread that owns the box and blocks
                        // until it is done; int.Parse throws unless the box holds an integer.
                        _tbWidth.Invoke(new MethodInvoker(delegate { width = int.Parse(_tbWidth.Text); }));
                        width = (int)Math.Round(width * MM2M);
                        _oldWidth = width * 1000;                        
                        work.Append(width.ToString());
                        work.Append(DECSEP);
                        correction += parts[1].Length - width.ToString().Length - 1;
                        gw = true;
                    }
                    else if (parts[0] == HEIGHT)
                    {
                        _tbHeight.Invoke(new MethodInvoker(delegate { width = int.Parse(_tbHeight.Text); }));
                        width = (int)Math.Round(width * MM2M);
                        _oldHeight = width * 1000;
                        work.Append(width.ToString());
                        work.Append(DECSEP);
                        correction += parts[1].Length - width.ToString().Length - 1;
                        gh = true;
                    }
                    else if (parts[0] == DEPTH)
                    {
                        // Depth is taken from the height text box, as UpdateToTextBoxes reads it
                        // back equal to the height, and _oldHeight is not updated here.
                        _tbHeight.Invoke(new MethodInvoker(delegate { width = int.Parse(_tbHeight.Text); }));
                        width = (int)Math.Round(width * MM2M);
                        work.Append(width.ToString());
                        work.Append(DECSEP);
                        correction += parts[1].Length - width.ToString().Length - 1;
                        gd = true;
                    }
                    else
                    {
                        work.Append(parts[1]);
                    }

                    if (gw & gh & gd)
                    {
                        work.Append(windLoad.Substring(work.Length + correction, windLoad.Length - work.Length - correction));
                        break;
                    }

                    work.Append(SECTION_SEP);
                }
            }

            return work.ToString();
        }

        /// <summary>
        /// With no model, the string's width and height go to the text boxes; with a model, the
        /// string is ignored and the model's dimensions are stored.
        /// </summary>
        public void UpdateSettingsFromWindLoad(string windLoad)
        {
            if (_model == null)
            {
                UpdateToTextBoxes(windLoad);
            }
            else
            {
                UpdateStaticWindLoadData();
            }
        }

        private void UpdateStaticWindLoadData()
        {
            // The outputs write straight into the data fields, so on a shape or model mismatch
            // every dimension there becomes 0.
            GetModelData(out _windLoadData.length, out _windLoadData.height1, out _windLoadData.height2, 
                            out _windLoadData.depth1, out _windLoadData.depth2);
        }

        private void UpdateToTextBoxes(string windLoad)
        {
            if(string.IsNullOrEmpty(windLoad))
            {
                return;
            }

            // The width and height read from the string are multiplied by 1000 to match the scale
            // of the text boxes.
            HWindLoadResultManage whandler = new HWindLoadResultManage(windLoad);
            _windLoadData.length = whandler.GetWidthBuilding() * 1000.0;

            // For the Sandwitch shape the data is still updated but the text boxes are not
            // written.
            if(_shape != ShapeType.Sandwitch)
            {
                int width = (int)_windLoadData.length;

                // The cast above truncates; the box is left untouched when the string still
                // carries the value this instance last wrote.
                if (width != _oldWidth)
                {
                    _tbWidth.Invoke(new MethodInvoker(delegate { _tbWidth.Text = width.ToString(); }));
                }
            }


            _windLoadData.height1 = whandler.GetHeightBuilding() * 1000.0;
            // height2 and depth2 keep their previous values here.
            _windLoadData.depth1 = _windLoadData.height1;

            if (_shape != ShapeType.Sandwitch)
            {
                int height = (int)_windLoadData.height1;

                if (height != _oldHeight)
                {
                    _tbHeight.Invoke(new MethodInvoker(delegate { _tbHeight.Text = height.ToString(); }));
                }
            }
        }

        /// <summary>
        /// Zones are only stored in _windLoadData for whoever reads it through
        /// GetStaticWindLoadData.
        /// </summary>
        public void SetWindZone(int zone)
        {
            _windLoadData.zoneWind = zone;
        }

        public void SetSnowZone(int zone)
        {
            _windLoadData.zoneSnow = zone;
        }

        public StaticWindLoadData GetStaticWindLoadData() { return _windLoadData; }

    }
}
