/*
 * Prism event that passes a single FamilyModel to its subscribers.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Model.Data;
    using Prism.Events;

    public class FamilyChangedEvent : PubSubEvent<FamilyModel> { }
}
