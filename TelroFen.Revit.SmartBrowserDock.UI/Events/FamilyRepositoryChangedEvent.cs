/*
 * Prism event that gives subscribers a FamilyModel repository, typed as
 * IRepositoryWithMaybe<FamilyModel>.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using TelroFen.Repository.Repositories.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Model.Data;
    using Prism.Events;

    public class FamilyRepositoryChangedEvent : PubSubEvent<IRepositoryWithMaybe<FamilyModel>> { }
}
