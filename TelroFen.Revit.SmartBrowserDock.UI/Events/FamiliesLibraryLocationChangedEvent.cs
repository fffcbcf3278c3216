/*
 * Prism event that hands subscribers a FamiliesLibraryLocation whenever one is published.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using Prism.Events;

    public class FamiliesLibraryLocationChangedEvent : PubSubEvent<FamiliesLibraryLocation> { }
}
