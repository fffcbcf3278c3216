/*
 * Prism event with no payload, so subscribers receive only the notification.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using Prism.Events;

    public class FamilyLoadingFinishedEvent : PubSubEvent { }
}
