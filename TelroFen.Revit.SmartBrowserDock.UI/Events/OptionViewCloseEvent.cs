/*
 * Prism event with a bool payload that OptionsMainViewModel passes to CloseView; synchronization
 * publishes true.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using Prism.Events;

    public class OptionViewCloseEvent : PubSubEvent<bool> { }
}
