using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace TelroFen.Revit.Extentions.Utilities
{
    public class GuiControlUtils
    {
        /// <summary>The width, in pixels, of the widest text in that font.</summary>
        public static int GetBiggestWidthFromList(List<string> texts, Graphics graphics, Font font)
        {
            return texts.Select(t => (int)Math.Ceiling(graphics.MeasureString(t ?? "", font).Width)).DefaultIfEmpty(0).Max();
        }
    }
}
