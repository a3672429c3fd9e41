/*
 * Declares the camera's preset views and a click-handler signature.
 */
using System;

namespace FwkEditor3D
{
    public enum CameraDefaultView
    {
        Unknow = 0,
        /// <summary>
        /// Undefined is an alias of Unknow, so both names compare equal and both are the default
        /// value.
        /// </summary>
        Undefined = Unknow,
        Perspective = 1,
        PerspectiveInversed = 2,
        Front = 3,
        Back = 4,
        Left = 5,
        Right = 6,
        Top = 7,
        Bottom = 8
    }

    public delegate void ClickDelegate(object sender, EventArgs e);

}
