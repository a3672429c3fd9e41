/*
 * Callback signature that passes a list of project elements.
 */
using Welnevan.AppFwExt.ProjectFramework;
using System.Collections.Generic;

namespace FwkEditor3D.Tools
{
    public delegate void ElementSelectionDelegate(List<ProjectElement> pElement);
}
