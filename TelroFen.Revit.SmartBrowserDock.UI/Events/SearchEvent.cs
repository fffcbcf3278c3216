/*
 * Generic Prism event whose payload is a SearchData<T> for the chosen item type.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Searching.DTOs;
    using Prism.Events;

    public class SearchEvent<T> : PubSubEvent<SearchData<T>> { }
}
