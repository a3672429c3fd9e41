using System;

namespace Kernel.dotnet.SceneGraph
{
    public partial class TextureButton
    {
        /// <summary>
        /// A button showing texOn while on and texOff while off; action gets the state before a
        /// click.
        /// </summary>
        public unsafe TextureButton(Texture texOn, Texture texOff, Action<bool> action, bool isOn)
            : base(Module1.ImageLabel_New())
        {
            this.texOn = texOn;
            this.texOff = texOff;
            this.onClick = action;
            IsOn = isOn;
        }
    }
}
