/*
 * Modifier key flags on separate bits, so Control with Shift is 6.
 */
using System;
namespace Welnevan.VisualModeler3.Tools
{
  [Flags]
  enum AuxKeys
  {
    None = 0,
    Alt = 1,
    Control = 2,
    Shift = 4
  }
}
