/*
 * Prism event that delivers the published FamiliesLibraryLocation to each subscriber.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using Prism.Events;

    public class FamiliesLibraryLocationCreatedEvent : PubSubEvent<FamiliesLibraryLocation> { }
}
