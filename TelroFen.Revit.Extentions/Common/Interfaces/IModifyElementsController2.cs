using TelroFen.Revit.Extentions.Common.Controls;

namespace TelroFen.Revit.Extentions.Common.Interfaces
{
    /// <summary>Controls what an element browser lists.</summary>
    public interface IModifyElementsController2
    {
        void InitController(ref ElementBrowserModify2 browser);
    }
}
