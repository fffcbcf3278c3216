/*
 * Prism event carrying a string repository, published when the options close with a changed
 * storage location.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using TelroFen.Repository.Repositories.Interfaces;
    using Prism.Events;

    public class RepositoryChangedEvent : PubSubEvent<IRepositoryWithMaybe<string>> { }
}
