/*
 * Prism event whose payload is the FamilyModel given to Publish.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Model.Data;
    using Prism.Events;

    public class OpenFamilyEvent : PubSubEvent<FamilyModel> { }
}
