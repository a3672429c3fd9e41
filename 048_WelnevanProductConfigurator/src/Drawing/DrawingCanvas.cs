/*
 * Acts as the root group of a drawing and also owns its layers by name. GetLayer returns the
 * existing layer for a name or creates and registers a new one, so each name maps to a single
 * DrawingLayer instance per canvas.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.Geometry;
using VisualDrawing.Elements;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using Welnevan.RubyScripting;

namespace Welnevan.ProductConfigurator.Drawing
{
    public class DrawingCanvas : DrawingElementGroup
    {
        public String Name { get; private set; }
        private Dictionary<string, DrawingLayer> _layers = new Dictionary<string, DrawingLayer>();

        public DrawingCanvas(string name = null)
        {
            Name = name;
        }

        public DrawingLayer GetLayer(string name)
        {
            DrawingLayer layer;

            if (!_layers.TryGetValue(name, out layer))
            {
                layer = new DrawingLayer(name);
                _layers.Add(name, layer);
            }

            return layer;
        }

        /// <summary>
        /// The canvas prints as its name, which is null when it was built with the default
        /// argument.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
