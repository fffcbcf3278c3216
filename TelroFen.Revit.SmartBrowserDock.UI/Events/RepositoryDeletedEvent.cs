/*
 * Prism event carrying the storage path without its extension after that file is deleted.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using Prism.Events;

    public class RepositoryDeletedEvent : PubSubEvent<string> { }
}
