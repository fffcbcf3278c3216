/*
 * Copies a FamilyModel's ID, name, PNG path and file path into a new FamilyDisplayModel and leaves
 * the source unchanged. A null model throws a NullReferenceException on the first property read.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Mapping.DisplayMapping
{
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Model.Data;
    using TelroFen.Revit.SmartBrowserDock.UI.Models.DisplayModels;

    public class FamilyModelDisplayMapper : IModelDisplayMapper<FamilyModel, FamilyDisplayModel>
    {
        public FamilyDisplayModel Map(FamilyModel model)
        {
            return new FamilyDisplayModel
            {
                ID = model.ID,
                FamilyName = model.FamilyName,
                PNGPath = model.PNGPath,
                Path = model.Path
            };
        }
    }
}
