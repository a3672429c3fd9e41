/*
 * Contract for a retouch control: enabled state, pen size, change and cancel/save events, and
 * layout suspension.
 */
using System;

namespace RenviRen.Common.Controls.PhotoMatch {
    public interface IRetouchControl {
        bool IsEnabled { get; set; }
        int PenSize { get; }

        event Action<bool> OnPaintModeChanged;
        event Action<int> OnPenSizeChanged;
        event Action<int> OnAlphaChanged;
        event Action OnRetouchCancelled;
        event Action OnImageSave;

        void SuspendLayout();
        void ResumeLayout();
    }
}
