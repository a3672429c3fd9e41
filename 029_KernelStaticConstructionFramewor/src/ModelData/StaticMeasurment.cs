using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GlmSharp;
using Kernel.dotnet.SceneGraph;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.StaticConstruction.ModelData
{
    public delegate void MeasurmentButtonClickHandler(bool btnOK);

    /// <summary>
    /// A length of the statics model, shown as a dimension in the scene. While it is edited, a
    /// text box (and OK and cancel buttons) stand on the 3-D view at the dimension's middle; a new
    /// length stretches the model along the measured line.
    /// </summary>
    public abstract class StaticMeasurment
    {
        private readonly int _id;
        private readonly StaticMeasurmentType _type;
        private readonly Static3DFramework _framework;
        private readonly StaticNode _first;
        private readonly StaticNode _last;
        private readonly Vect3 _direction;
        private readonly float _offset;
        private Dimension _dimension;
        private Scene _scene;
        private TextBox _textBox;
        private Button _buttonOk;
        private Button _buttonCancel;

        /// <summary>
        /// The measurement of the line from the first node to the last, drawn at the offset along
        /// the direction.
        /// </summary>
        protected StaticMeasurment(int id, StaticMeasurmentType type, StaticNode first, StaticNode last, Static3DFramework framework, Vect3 direction, float offset)
        {
            _id = id;
            _type = type;
            _first = first;
            _last = last;
            _framework = framework;
            IsSelectable = true;
            Show = true;
            _direction = direction;
            _offset = offset;
        }

        public event MeasurmentButtonClickHandler MeasurmentButtonClick;

        public int ID { get { return _id; } }
        public StaticMeasurmentType Type { get { return _type; } }
        public bool IsSelectable { get; set; }

        /// <summary>The dimension that shows the measurement in the scene.</summary>
        public Dimension Dimension
        {
            get
            {
                if (_dimension == null)
                {
                    _dimension = new Dimension(new StaticMeasurmentDimension(_id), ToVec3(GetStart()), ToVec3(GetEnd()), ToVec3(_direction), _offset);
                }
                return _dimension;
            }
        }

        public bool Show { get; set; }
        public bool ShowTextbox { get; set; }
        public bool ShowButtons { get; set; }

        public TextBox TextBox
        {
            get
            {
                if (_textBox == null)
                {
                    _textBox = new TextBox();
                    _textBox.Width = 60;
                    _textBox.Visible = false;
                }
                return _textBox;
            }
        }

        private Vect3 GetStart()
        {
            return _first.GetPosition();
        }

        private Vect3 GetEnd()
        {
            return _last.GetPosition();
        }

        public double GetSize()
        {
            return (GetEnd() - GetStart()).Length;
        }

        /// <summary>The shortest length the measured line can be given.</summary>
        public virtual double GetMinimumSize()
        {
            return 1.0;
        }

        public void AttachScene(Scene scene)
        {
            _scene = scene;
        }

        /// <summary>Puts the text box and the buttons on the control of the 3-D view.</summary>
        public void AttachTextboxToControl(Control control)
        {
            if (_buttonOk == null)
            {
                _buttonOk = new Button { Text = "OK", Width = 30, Visible = false };
                _buttonCancel = new Button { Text = "X", Width = 30, Visible = false };
                _buttonOk.Click += (sender, e) => OnButtonClick(true);
                _buttonCancel.Click += (sender, e) => OnButtonClick(false);
            }
            foreach (Control child in new Control[] { TextBox, _buttonOk, _buttonCancel })
            {
                if (child.Parent != control)
                {
                    control.Controls.Add(child);
                }
            }
        }

        /// <summary>
        /// Shows the dimension, the text box and the buttons as set, and places the text box at
        /// the dimension's middle on the view.
        /// </summary>
        public void Refresh()
        {
            Dimension.Visible = Show || ShowTextbox;
            TextBox.Visible = ShowTextbox;
            if (_buttonOk != null)
            {
                _buttonOk.Visible = ShowButtons;
                _buttonCancel.Visible = ShowButtons;
            }
            if (_scene != null && _scene.Camera != null && ShowTextbox)
            {
                vec2 middle = _scene.Camera.ProjectToViewport(ToVec3((GetStart() + GetEnd()) * 0.5));
                TextBox.Left = (int)middle.x - TextBox.Width / 2;
                TextBox.Top = (int)middle.y - TextBox.Height / 2;
                if (_buttonOk != null)
                {
                    _buttonOk.Left = TextBox.Right;
                    _buttonOk.Top = TextBox.Top;
                    _buttonCancel.Left = _buttonOk.Right;
                    _buttonCancel.Top = TextBox.Top;
                }
            }
        }

        private void OnButtonClick(bool btnOK)
        {
            MeasurmentButtonClick?.Invoke(btnOK);
        }

        /// <summary>
        /// Lengthens the line from start to end by delta at its end: the end node moves along the
        /// line, and with moveFollowing every node (and point load) beyond the end with it.
        /// </summary>
        protected void Stretch(double delta, bool moveFollowing)
        {
            Vect3 start = GetStart();
            Vect3 end = GetEnd();
            Vect3 direction = Vect3.Normalize(end - start);
            double endPosition = end * direction;
            Vect3 offset = direction * delta;
            foreach (StaticNode node in _framework.Nodes)
            {
                Vect3 position = node.GetPosition();
                if (moveFollowing ? position * direction >= endPosition - 0.1 : (position - end).Length < 0.1)
                {
                    node.SetPosition(position + offset);
                }
            }
            foreach (StaticPointLoad load in _framework.PointLoads)
            {
                Vect3 position = load.GetPosition();
                if (moveFollowing ? position * direction >= endPosition - 0.1 : (position - end).Length < 0.1)
                {
                    load._savedPosition = position + offset;
                }
            }
        }

        private static vec3 ToVec3(Vect3 v)
        {
            return new vec3((float)v.x, (float)v.y, (float)v.z);
        }
    }
}
