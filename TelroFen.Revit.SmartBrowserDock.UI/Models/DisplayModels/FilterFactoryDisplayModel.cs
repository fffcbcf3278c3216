/*
 * Holds a FamilyModel filter factory together with a display name and a settable Use flag.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Models.DisplayModels
{
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Model.Data;
    using TelroFen.Revit.SmartBrowserDock.Common.DataStructures;

    public class FilterFactoryDisplayModel
    {
        public bool Use { get; set; }

        public string Name { get; set; }

        public IFilterFactory<FamilyModel> Factory { get; set; }
    }
}
