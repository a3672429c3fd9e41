/*
 * Presents a native layer to data-bound UI as a view model that raises change notifications. State
 * is kept in managed fields: Selected and Visible also push changes to the native layer when one
 * is attached, while ReadOnly, Color and ExportName live only on the managed side. Changes are
 * raised through a single event whose add and remove are synchronized, and handlers receive the
 * layer itself as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Layer
{
    public class HN_Layer : INotifyPropertyChanged, IDisposable
    {
        public unsafe HGM_Layer* GetHGMLayer()
        {
            return this._layer;
        }

        public unsafe IntPtr GetHGMLayerAsIntPtr()
        {
            // Exposes the same native pointer as an IntPtr for callers that cannot use unsafe
            // pointer types.
            return (IntPtr)((void*)this._layer);
        }

        public unsafe bool Selected
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._selected;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Setting the current value again neither calls native code nor raises the event,
                // so repeated assignments are silent.
                if (this._selected != value)
                {
                    this._selected = value;
                    HGM_Layer* layer = this._layer;
                    // With no native layer attached, the managed flag and the notification still
                    // update.
                    if (layer != null)
                    {
                        NativeKernel.Layer_SetSelected(layer, value);
                    }
                    string propertyName = "Selected";
                    this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public bool ReadOnly
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._readOnly;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Only the managed flag changes; the change is announced under its own name.
                if (this._readOnly != value)
                {
                    this._readOnly = value;
                    string propertyName = "ReadOnly";
                    this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public unsafe bool Visible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._visible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (this._visible != value)
                {
                    this._visible = value;
                    HGM_Layer* layer = this._layer;
                    if (layer != null)
                    {
                        NativeKernel.Layer_SetVisible(layer, value);
                    }
                    string propertyName = "Visible";
                    this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
        }

        public string ExportName
        {
            get
            {
                return this._exportName;
            }
            set
            {
                // Unlike the other setters this raises no PropertyChanged, so listeners are not
                // told of the new export name.
                this._exportName = value;
            }
        }

        public ValueType Color
        {
            get
            {
                return this._color;
            }
            set
            {
                // Color raises PropertyChanged on every assignment, even an unchanged one; stored
                // as a boxed ValueType, it can hold any struct.
                this._color = value;
                this.raise_PropertyChanged(this, new PropertyChangedEventArgs("Color"));
            }
        }

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks the instance while handlers are combined or removed, so
            // concurrent subscriptions cannot overwrite each other.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this.propertyChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this.propertyChanged, value);
            }
        }

        [SpecialName]
        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChanged;
            if (propertyChangedEventHandler != null)
            {
                propertyChangedEventHandler(value0, value1);
            }
        }

        /// <summary>
        /// Lets outside code raise a change notification for any property name, with this layer as
        /// sender.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private string _name;

        private string _exportName;

        private Image _lightBulb;

        private bool _visible;

        private unsafe HGM_Layer* _layer;

        private bool _selected;

        private bool _readOnly;

        private ValueType _color;

        private PropertyChangedEventHandler propertyChanged;
    }
}
