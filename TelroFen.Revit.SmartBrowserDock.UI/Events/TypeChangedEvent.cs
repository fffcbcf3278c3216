/*
 * Prism event that passes a TypeModelWrapper to each subscriber.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using TelroFen.Revit.SmartBrowserDock.UI.Wrappers;
    using Prism.Events;

    public class TypeChangedEvent : PubSubEvent<TypeModelWrapper> { }
}
