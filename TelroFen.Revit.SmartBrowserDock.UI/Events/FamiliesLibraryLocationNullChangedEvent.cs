/*
 * Prism event with no payload, raised through the shared event aggregator.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using Prism.Events;

    public class FamiliesLibraryLocationNullChangedEvent : PubSubEvent { }
}
