/*
 * Temporarily makes the manager's selection tool the control's active tool and, on Dispose, puts
 * back the tool that was active before, which suits a using block.
 */
using MathF = Welnevan.MathF.LinearAlgebra;
using System;

namespace Welnevan.CustomGeometry
{
    public class CGSelectionToolActivator : IDisposable
    {
        #region fields & properties...

        readonly CustomGeometryManager _mgr;
        readonly VisualModeler3.Tools.GraphicsControlTool _currentTool;
        readonly bool _activationNeeded;
        #endregion


        #region ctor...

        public CGSelectionToolActivator(CustomGeometryManager mgr)
        {
            
            _mgr = mgr;
            _currentTool = _mgr.Control.UserTool;
            // If the selection tool is already active, neither the constructor nor Dispose changes
            // the tool.
            _activationNeeded = _currentTool != _mgr.SelectionTool;
            if (_activationNeeded)
            {
                _mgr.SetSelectionTool();
            }
        }

        #endregion


        #region IDisposable implementation...

        public void Dispose()
        {
            if (_activationNeeded)
            {
                _mgr.Control.UserTool = _currentTool;
            }
        }

        #endregion

    }
}
