/*
 * Prism event carrying the string that FileManager.MakeCopy returns after a successful backup.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using Prism.Events;

    public class RepositoryCreatedEvent : PubSubEvent<string> { }
}
