/*
 * Bit-flag positions that combine, for example Left | Top giving 10.
 */
using System;

namespace TelroFen.Geometry
{
  [Flags]
  public enum Position { Undefined = 0, Right = 1, Left = 2, Bottom = 4, Top = 8, Center = 16}
}
