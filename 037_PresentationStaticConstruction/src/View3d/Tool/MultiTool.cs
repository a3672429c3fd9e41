using System;
using System.Collections.Concurrent;
using System.Linq;
using Presentation.Winforms.GraphicPanel;
using Kernel.Event;
using Presentation.StaticConstruction.Dialog.Control;
using Presentation.StaticConstruction.Controller;
using Kernel.Glm;
using Kernel.dotnet.SceneGraph;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;

namespace Presentation.StaticConstruction.View3d.Tool
{
    /// <summary>
    /// class that implements the basic Tool - functions for a the 3d panel
    /// </summary>
    public abstract class MultiToolElement
    {
        /// <summary>
        /// Shared with every other element registered in the same multitool.
        /// </summary>
        protected MultiTool _multitool;

        /// <summary>
        /// gets and sets whether the tool is enabled or not.
        /// a tool has to implement what it has to do at enabling /
        /// disabling differently, it can call the base methods though
        /// </summary>
        public virtual bool Enabled
        {
            set
            {
                // Setting the current value again does not call OnEnabledChanged.
                if (enabled == value)
                {
                    return;
                }
                enabled = value;
                OnEnabledChanged(value);
            }
            get
            {
                return enabled;
            }
        }

        public MultiToolElementType Type { get; protected set; }

        /// <summary>
        /// the scene of the multitool
        /// </summary>
        protected virtual Scene Scene
        {
            get
            {
                return _multitool.GetScene();
            }
        }

        /// <summary>
        /// the control of the multitool
        /// </summary>
        protected virtual StaticCalculation3DControl Control
        {
            get
            {
                return _multitool.GetControl();
            }
        }

        /// <summary>
        /// Tools start enabled, so a new element receives events as soon as it is registered.
        /// </summary>
        protected bool enabled = true;

        /// <summary>
        /// a tool has the opportunity to react if it gets enabled/disabled
        /// </summary>
        /// <param name="enabled">true if the tool just got enabled, otherwise false</param>
        protected abstract void OnEnabledChanged(bool enabled);

        public MultiToolElement(MultiToolElementType type, MultiTool multitool)
        {
            Type = type;
            _multitool = multitool;
        }

        /// <summary>
        /// commits changes to the ui
        /// </summary>
        public void CommitChanges()
        {
            _multitool.CommitChanges();
        }
        /// <summary>
        /// returns the position on the screen of the specified point in the 3d scene
        /// </summary>
        /// <param name="positionOnStructure">the point on the structure</param>
        /// <returns>the 2d position on the screen of the structure</returns>
        public Vect2 GetPositionOnScreen(Vect3 positionOnStructure)
        {
            // Converts the vector type before the multitool computes the screen position.
            return _multitool.GetPositionOnScreen(SConv.Vect(positionOnStructure));
        }

        /// <summary>
        /// search the intersection point of a given line and a point
        /// </summary>
        /// <param name="linePoint">a point on the line</param>
        /// <param name="lineDirection">the direction of the line</param>
        /// <param name="pointToIntersect">the point that shall be intersected with the intersection point</param>
        /// <returns>the intersection point</returns>
        public Welnevan.MathF.LinearAlgebra.Vect2F GetIntersectionPointOfLineAndPoint(Welnevan.MathF.LinearAlgebra.Vect2F linePoint, Welnevan.MathF.LinearAlgebra.Vect2F lineDirection, Welnevan.MathF.LinearAlgebra.Vect2F pointToIntersect)
        {
            return ViewTool.GetIntersectionPointOfLineAndPoint(linePoint, lineDirection, pointToIntersect);
        }

        /// <summary>
        /// gets a point on a line specified by its start and end point at the specified distance
        /// </summary>
        /// <param name="start">start position of the line</param>
        /// <param name="end">end position of the line</param>
        /// <param name="distance">distance at which the point shall lay on the line from the start point</param>
        /// <returns>the point on the line</returns>
        public Welnevan.Math.LinearAlgebra.Vect3 GetPointOnLine(Vect3 start, Vect3 end, double distance)
        {
            return ViewTool.GetPointOnLine(start, end, distance);
        }

        /// <summary>
        /// this method gets called if the tool gets initialized
        /// </summary>
        public virtual void OnToolStart()
        {
        }

        /// <summary>
        /// this method gets called if the tool gets disposed
        /// </summary>
        public virtual void OnToolStop()
        {
        }

        /// <summary>
        /// this method gets called if a left up click on the screen
        /// has been made (if the mouse wasn't moved since the button
        /// was pressed!)
        /// </summary>
        /// <param name="pMousepos">the position on the screen where the 
        /// mouse was</param>
        public virtual void OnLeftButtonUp(Welnevan.MathF.LinearAlgebra.Vect2F pMousepos)
        {
        }

        /// <summary>
        /// method that gets called if the mouse was moved on the 3d panel
        /// </summary>
        /// <param name="mousepos">the current position of the mouse</param>
        /// <param name="buttons">the currently pressed mouse buttons</param>
        public virtual void OnMouseMove(Welnevan.MathF.LinearAlgebra.Vect2F mousepos, MouseButtons buttons)
        {
        }

        /// <summary>
        /// method that gets called if the leftbottom of the mouse was pressed on the 3d panel
        /// </summary>
        /// <param name="mousepos">the current position of the mouse</param>
        public virtual void OnLeftButtonDown(Welnevan.MathF.LinearAlgebra.Vect2F mousepos)
        {
        }

        /// <summary>
        /// method that gets called if a key is pressed
        /// </summary>
        /// <param name="e">infos about which key was pressed</param>
        public virtual void OnKeyDown(KeyEventArgs e)
        {
        }
        /// <summary>
        /// method that gets called if a key is released
        /// </summary>
        /// <param name="e">infos about which key was released</param>
        public virtual void OnKeyUp(KeyEventArgs e)
        {
        }

        public virtual void OnKeyPress(KeyPressEventArgs e)
        {
        }

        public virtual void OnDoubleClick(Welnevan.MathF.LinearAlgebra.Vect2F mousepos)
        {
        }

        public virtual void OnMouseWheel(int delta)
        {
        }
    }
    /// <summary>
    /// this tool is a multitool that allows several tools to be used instead of a single
    /// tool
    /// </summary>
    public class MultiTool : ViewTool
    {
        private StaticCalculation3DControl _control;
        /// <summary>
        /// the tools that this multitool controls
        /// </summary>
        public ConcurrentDictionary<MultiToolElementType, MultiToolElement> Tools { get; private set; }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="scene">the scene</param>
        /// <param name="control">the control that has this scene</param>
        public MultiTool(Scene scene, StaticCalculation3DControl control) : base(scene, control)
        {
            // Events are sent to the tools in the dictionary's enumeration order, which is not the
            // order of registration.
            Tools = new ConcurrentDictionary<MultiToolElementType, MultiToolElement>();
            _control = control;
        }

        public StaticCalculation3DControl GetControl()
        {
            return _control;
        }

        public Scene GetScene()
        {
            return this.Scene;
        }

        #region ViewToolOverrides

        public override void OnToolStart()
        {
            foreach (var tool in Tools.Values)
            {
                tool.OnToolStart();
            }
        }

        public override void OnToolStop()
        {
            foreach (var tool in Tools.Values)
            {
                tool.OnToolStop();
            }
        }

        public override bool OnLeftButtonUp(Welnevan.MathF.LinearAlgebra.Vect2F mousepos)
        {
            //allow the sub tool to handle this message
            foreach (var tool in Tools.Values)
            {
                if (tool.Enabled)
                {
                    // Every enabled tool receives the event; none can stop it reaching the others.
                    tool.OnLeftButtonUp(mousepos);
                }
            }
            // The base tool runs after all sub tools and supplies the return value.
            return base.OnLeftButtonUp(mousepos);
        }

        public override bool OnLeftButtonDown(Welnevan.MathF.LinearAlgebra.Vect2F mousepos)
        {
            //allow the sub tool to handle this message
            foreach (var tool in Tools.Values)
            {
                if (tool.Enabled)
                {
                    tool.OnLeftButtonDown(mousepos);
                }
            }
            return base.OnLeftButtonDown(mousepos);
        }
        public override bool OnMouseMove(Welnevan.MathF.LinearAlgebra.Vect2F mousepos, MouseButtons buttons)
        {
            //allow the sub tool to handle this message
            foreach (var tool in Tools.Values)
            {
                if (tool.Enabled)
                {
                    tool.OnMouseMove(mousepos, buttons);
                }
            }
            return base.OnMouseMove(mousepos, buttons);
        }


        public override bool OnKeyDown(KeyEventArgs e)
        {
            foreach (var tool in Tools.Values)
            {
                if (tool.Enabled)
                {
                    tool.OnKeyDown(e);
                }
            }
            return base.OnKeyDown(e);
        }

        public override bool OnKeyUp(KeyEventArgs e)
        {
            foreach (var tool in Tools.Values)
            {
                if (tool.Enabled)
                {
                    tool.OnKeyUp(e);
                }
            }
            return base.OnKeyUp(e);
        }

        public override bool OnKeyPress(KeyPressEventArgs e)
        {
            foreach (var tool in Tools.Values)
            {
                if (tool.Enabled)
                {
                    tool.OnKeyPress(e);
                }
            }
            return base.OnKeyPress(e);
        }

        public override bool OnDoubleClick(Welnevan.MathF.LinearAlgebra.Vect2F mousepos)
        {
            foreach (var tool in Tools.Values)
            {
                if (tool.Enabled)
                {
                    tool.OnDoubleClick(mousepos);
                }
            }
            return base.OnDoubleClick(mousepos);
        }

        public override bool OnMouseWheel(int delta)
        {
            foreach (var tool in Tools.Values)
            {
                if (tool.Enabled)
                {
                    tool.OnMouseWheel(delta);
                }
            }
            return base.OnMouseWheel(delta);
        } 
     #endregion
    }
}
