/*
 * Payload-free Prism event that OptionsMainViewModel answers each time by showing a new options
 * dialog.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using Prism.Events;

    public class OptionViewOpenEvent : PubSubEvent { }
}
