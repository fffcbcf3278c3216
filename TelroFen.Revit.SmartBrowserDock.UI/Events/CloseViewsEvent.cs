/*
 * Payload-free Prism event for the close-views signal, shared through the event aggregator.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using Prism.Events;

    public class CloseViewsEvent : PubSubEvent { }
}
