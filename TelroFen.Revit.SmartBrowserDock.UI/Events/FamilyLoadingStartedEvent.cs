/*
 * Prism event without a payload, published and subscribed through the event aggregator.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using Prism.Events;

    public class FamilyLoadingStartedEvent : PubSubEvent { }
}
