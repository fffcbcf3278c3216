/*
 * Offers a fixed list of filter factories, each with a Use flag that the view toggles.
 * ApplyCommand publishes the factories whose flag is set through the event aggregator, then closes
 * the view with true.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.ViewModels
{
    using TelroFen.Revit.SmartBrowserDock.UI.Base;
    using TelroFen.Revit.SmartBrowserDock.UI.Events;
    using TelroFen.Revit.SmartBrowserDock.UI.Models.DisplayModels;
    using Prism.Events;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Lists the filters the user can switch on or off; applying sends the ones in use.
    /// </summary>
    public class FilterFactoryListViewModel : ViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;

        public FilterFactoryListViewModel(IEventAggregator eventAggregator, IEnumerable<FilterFactoryDisplayModel> filterFactories)
        {
            _eventAggregator = eventAggregator;
            // Copied once into a list, so the view binds to and Apply reads the same items.
            FilterFactories = filterFactories.ToList();
            ApplyCommand = new RelayCommand(ExecuteApplyCommand);
        }

        public List<FilterFactoryDisplayModel> FilterFactories { get; private set; }

        public RelayCommand ApplyCommand { get; private set; }

        private void ExecuteApplyCommand(object obj)
        {
            // Published even when nothing is checked, so subscribers then get an empty list.
            _eventAggregator.GetEvent<FilterFactoryChangedEvent>()
                .Publish(FilterFactories.Where(f => f.Use).Select(f => f.Factory).ToList());
            CloseView(true);
        }
    }
}
