/*
 * Exposes one settable untyped data object.
 */
using System;

namespace FwkEditor3D.VisualObjects
{
    public interface IBindedObject
    {
        Object Data { get; set; }
    }
}
