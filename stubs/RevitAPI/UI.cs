// Stand-in for Revit's UI API (Autodesk.Revit.UI): the handles Revit gives an add-in.
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        public UIControlledApplication(ControlledApplication controlledApplication) { ControlledApplication = controlledApplication; }
        public ControlledApplication ControlledApplication { get; }
    }

    public class UIApplication
    {
        public UIApplication(Application application) { Application = application; }
        public Application Application { get; }

        /// <summary>The document open in the active window; the stand-in lets the caller set it.</summary>
        public UIDocument ActiveUIDocument { get; set; }
    }
}

namespace Autodesk.Revit.UI
{
    using Autodesk.Revit.DB;

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
        public Selection.Selection Selection { get; } = new Selection.Selection();
        /// <summary>
        /// Does nothing here, whereas Revit redraws the active view.
        /// </summary>
        public void RefreshActiveView() { }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    using System.Collections.Generic;
    using Autodesk.Revit.DB;

    public class Selection
    {
        private List<ElementId> _ids = new List<ElementId>();
        public ICollection<ElementId> GetElementIds() => new List<ElementId>(_ids);
        /// <summary>
        /// Only stores the ids, whereas Revit also selects the elements in its window.
        /// </summary>
        public void SetElementIds(ICollection<ElementId> elementIds) { _ids = new List<ElementId>(elementIds); }
    }
}
