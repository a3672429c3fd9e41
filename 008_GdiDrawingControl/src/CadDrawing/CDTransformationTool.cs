using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Commands;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing
{
	/// <summary>
	/// Provides the base functionality for transformations like translation and rotation.
	/// </summary>
	public abstract class CDTransformationTool : CDModifierTool
	{
		#region Fields
		protected List<VisualDrawingElement> _elements;
		protected List<VisualDrawingElement> _feedbackElements;

		protected bool _forceCopy;
		#endregion

		#region Properties
		/// <summary>
		/// The elements that should be transformed.
		/// </summary>
		protected List<VisualDrawingElement> Elements
		{
			get { return _elements; }
			set
			{
				// Both lists are copies, so later changes to the passed list don't affect the
				// tool.
				_elements = new List<VisualDrawingElement>(value);
				_feedbackElements = new List<VisualDrawingElement>(_elements.Count);
				foreach (VisualDrawingElement elem in _elements)
				{
					// Clones are used for preview only, so moving them never touches the real
					// elements.
					_feedbackElements.Add(elem.Clone());
				}
			}
		}

		protected List<VisualDrawingElement> FeedbackElements
		{
			get { return _feedbackElements; }
		}

		/// <summary>
		/// Indicates wether the elements to transform have to be copied
		/// </summary>
		protected bool CopyElements
		{
			// DisallowCopy wins over both ForceCopy and the Ctrl key.
			get { return !DisallowCopy && (_forceCopy || this.GdiDrawingControl.ControlKeyPressed); }
		}

		/// <summary>
		/// If set to true, the elemets to transform have to be copied
		/// </summary>
		public bool ForceCopy
		{
			get { return _forceCopy; }
			set { _forceCopy = value; }
		}

		/// <summary>
		/// If this is set to true, copying the elements is disabled (ForceCopy and Ctrl key are
		/// ignored).
		/// </summary>
		public bool DisallowCopy { get; set; }
		#endregion

		#region Constructors
		protected CDTransformationTool(ApplicationExecute appExec)
			: base(appExec)
		{ }
		#endregion
	}
}
