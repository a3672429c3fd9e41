/*
 * Two-state image button. IsOn stores a flag and swaps in the matching on or off texture. doClick
 * reports the current state to the callback and then flips it. Both shown constructors start the
 * button off.
 */
using System;
using System.Runtime.InteropServices;

namespace Kernel.dotnet.SceneGraph
{
    public partial class TextureButton : ImageLabel
    {
        private bool isOn;
        private Action<bool> onClick;
        private Texture texOn;
        private Texture texOff;

        public bool IsOn
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                isOn = value;
                SetTexture(value ? texOn : texOff);
            }
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return isOn;
            }
        }
        public void doClick()
        {
            // The callback sees the state from before the click: an off button passes false, then
            // turns on and shows texOn.
            onClick(isOn);
            IsOn = !isOn;
        }
    public TextureButton(Texture texOn, Texture texOff, Action<bool> action) : this(texOn, texOff, action, false)
        {
        }
        /// <summary>
        /// The same texture serves both states, so toggling changes the flag but not the visible
        /// image.
        /// </summary>
        public TextureButton(Texture tex, Action<bool> action) : this(tex, tex, action, false)
        {
        }
}
}
