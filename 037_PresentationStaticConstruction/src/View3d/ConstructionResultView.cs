using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GlmSharp;
using Kernel.dotnet.SceneGraph;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Presentation.StaticConstruction.Controller;
using Welnevan.Math.LinearAlgebra;

namespace Presentation.StaticConstruction.View3d
{
    /// <summary>
    /// Makes the labels of the statics view (texts in the scene, facing the camera).
    /// </summary>
    public class TextViewManager
    {
        private readonly StaticMaterialContext _materials;

        public TextViewManager(StaticMaterialContext materials)
        {
            _materials = materials;
        }

        /// <summary>A label with the text at the position.</summary>
        public GraphElement CreateText(string text, vec3 position)
        {
            Label label = new Label(text);
            label.SetPosition(position);
            label.Pickable = false;
            return label;
        }
    }

    /// <summary>
    /// The calculated deformation of the beams: each beam's deformed line through its segments,
    /// coloured by how far it moved, and (in ValuesGroup) the greatest displacement of each beam.
    /// The deformation is drawn exaggerated to a tenth of the construction's size. It is made
    /// (Calculate) on a worker thread and can be cancelled.
    /// </summary>
    public class ConstructionResultView : StaticGraphElement, CancelRequestHandle
    {
        private List<StaticBeamResult> _beams = new List<StaticBeamResult>();
        private StaticMaterialContext _materials;
        private volatile bool _cancelRequested;
        private volatile bool _generated;

        public ConstructionResultView()
        {
            MainGroup = new StaticGraphElement();
            ValuesGroup = new StaticGraphElement();
            Add(MainGroup);
            Add(ValuesGroup);
        }

        /// <summary>The deformed beams.</summary>
        public StaticGraphElement MainGroup { get; private set; }

        /// <summary>The displacement values.</summary>
        public StaticGraphElement ValuesGroup { get; private set; }

        /// <summary>The view was made (and can be shown).</summary>
        public bool IsViewGenerated
        {
            get { return _generated; }
        }

        public bool ShowValues
        {
            get { return ValuesGroup.IsVisible; }
            set { ValuesGroup.IsVisible = value; }
        }

        public bool CancelRequested
        {
            get { return _cancelRequested; }
        }

        /// <summary>Takes the beams' results (none: an empty view); the view is to be made again.</summary>
        public void Initialize(List<StaticBeamResult> beams, StaticMaterialContext materials)
        {
            _beams = beams ?? new List<StaticBeamResult>();
            _materials = materials;
            _cancelRequested = false;
            _generated = false;
            MainGroup.Clear();
            ValuesGroup.Clear();
        }

        public void RequestCancel()
        {
            _cancelRequested = true;
        }

        /// <summary>The making failed: nothing is shown.</summary>
        public void SetTerminated()
        {
            _generated = false;
        }

        /// <summary>
        /// Makes the view: the deformed lines scaled so the greatest displacement is a tenth of
        /// the construction's size, and the values; progress goes from 0 to 100.
        /// </summary>
        public void Calculate(float constructionSize, TextViewManager texts, CancelRequestHandle cancelHandle, Action<int> progress)
        {
            double greatest = _beams.SelectMany(b => b.Segments).Select(s => s.Dislocation.Length).DefaultIfEmpty(0.0).Max();
            double scale = greatest > 0 ? constructionSize / 10.0 / greatest : 0.0;
            for (int i = 0; i < _beams.Count; i++)
            {
                if (_cancelRequested || (cancelHandle != null && cancelHandle.CancelRequested))
                    return;
                StaticBeamResult beam = _beams[i];
                Vect3 along = beam.End - beam.Begin;
                double length = along.Length;
                Vect3 previous = Vect3.NaN;
                double beamGreatest = 0.0;
                Vect3 greatestAt = beam.Begin;
                foreach (StaticBeamResultSegment segment in beam.Segments)
                {
                    Vect3 onBeam = length > 0 ? beam.Begin + along * (segment.Position / length) : beam.Begin;
                    Vect3 point = onBeam + segment.Dislocation * scale;
                    if (!Vect3.IsNaN(previous))
                    {
                        Line line = new Line(SConv.Vect(previous), SConv.Vect(point));
                        line.SetMaterial(ColourOf(greatest > 0 ? segment.Dislocation.Length / greatest : 0.0));
                        MainGroup.Add(line);
                    }
                    if (segment.Dislocation.Length >= beamGreatest)
                    {
                        beamGreatest = segment.Dislocation.Length;
                        greatestAt = point;
                    }
                    previous = point;
                }
                if (texts != null && beamGreatest > 0)
                    ValuesGroup.Add(texts.CreateText(beamGreatest.ToString("0.0", CultureInfo.CurrentCulture) + " mm", SConv.Vect(greatestAt)));
                progress?.Invoke((i + 1) * 100 / _beams.Count);
            }
            progress?.Invoke(100);
            _generated = true;
        }

        /// <summary>Blue for no displacement through green to red for the greatest.</summary>
        private Material ColourOf(double ratio)
        {
            float r = (float)Math.Min(1.0, Math.Max(0.0, 2.0 * ratio - 1.0));
            float b = (float)Math.Min(1.0, Math.Max(0.0, 1.0 - 2.0 * ratio));
            vec3 colour = new vec3(r, 1f - r - b, b);
            Material material;
            if (_materials == null)
                return new Material(colour, 1f);
            lock (_materials.ResultView)
            {
                if (!_materials.ResultView.TryGetValue(colour, out material))
                    _materials.ResultView[colour] = material = new Material(colour, 1f);
            }
            return material;
        }
    }
}
