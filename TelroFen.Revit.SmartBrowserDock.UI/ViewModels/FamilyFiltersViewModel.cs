/*
 * Builds the family filter tree and publishes the families under the selected filter.
 * FamilyRepositoryChangedEvent and FilterFactoryChangedEvent both lead to FilterFamilies. That
 * method clears the search, loads and groups families on a worker thread and, unless a newer load
 * has started, installs the result. It then rebuilds Filters through the current searcher and
 * selects the first top-level filter. The PropertyChanged handler links the properties: a new
 * selection publishes FamilyCollectionChangedEvent, non-null search text reruns the search, and a
 * new Filters raises FiltersFound. CloseViewsEvent closes the view and clears IsViewOpened.
 */
using TelroFen.Repository.Data.Factory.Interfaces;
using TelroFen.Repository.Repositories.Interfaces;
using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Model.Data;
using TelroFen.Revit.SmartBrowserDock.Common.DataStructures;
using TelroFen.Revit.SmartBrowserDock.Common.DataStructures.Filtering.Collections;
using TelroFen.Revit.SmartBrowserDock.Common.DataStructures.Filtering.Trees;
using TelroFen.Revit.SmartBrowserDock.Common.Searching;
using TelroFen.Revit.SmartBrowserDock.UI.Base;
using TelroFen.Revit.SmartBrowserDock.UI.Events;
using TelroFen.Revit.SmartBrowserDock.UI.Views;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelroFen.Revit.SmartBrowserDock.UI.ViewModels
{
    public class FamilyFiltersViewModel : ViewModelBase
    {
        private string _searchCriteria;

        private bool _isViewOpened;
        private IEventAggregator _eventAggregator;
        private IRepositoryWithMaybe<FamilyModel> _familyRepository;
        /// <summary>
        /// Holds the path from the tree root to the chosen node, an empty sequence when a load
        /// yields no filters, or null when the selection is cleared.
        /// </summary>
        private IEnumerable<ITreeFilter<FamilyModel>> _selectedFilter;
        private IEnumerable<IFilterFactory<FamilyModel>> _filterFactories;
        private FilterFactoryListViewModel _filterFactoryListViewModel;
        /// <summary>
        /// Replaced by a new instance on each load. FilterFamilies compares references to tell
        /// whether its own load is still the latest.
        /// </summary>
        private FilterableCollection<FamilyModel> _filteredModels;
        /// <summary>
        /// Starts as an EmptySearcher and is rebuilt by ResetSearch and by the parameterless
        /// SearchTree.
        /// </summary>
        private ISearcher<FilterTree<FamilyModel>> _searcher;
        private IEnumerable<FilterTree<FamilyModel>> _filters;
        private IFactory<ISearcher<FilterTree<FamilyModel>>, string> _filterSearcherFactory;
        private Func<IEnumerable<IFilterFactory<FamilyModel>>> _initialFilterProvider;

        public FamilyFiltersViewModel(FilterFactoryListViewModel filterFactoryListViewModel, IEventAggregator eventAggregator, IEnumerable<IFilterFactory<FamilyModel>> defaultFilterFactories, IFactory<ISearcher<FilterTree<FamilyModel>>, string> filterSearcherFactory, Func<IEnumerable<IFilterFactory<FamilyModel>>> initialFilterProvider)
        {
            _eventAggregator = eventAggregator;
            // Overwritten in Initialize by _initialFilterProvider, so this argument is not used.
            _filterFactories = defaultFilterFactories;
            _filterFactoryListViewModel = filterFactoryListViewModel;
            _filterSearcherFactory = filterSearcherFactory;
            _initialFilterProvider = initialFilterProvider;
            Initialize();
        }

        public IEnumerable<ITreeFilter<FamilyModel>> SelectedFilters
        {
            get
            {
                return _selectedFilter;
            }
            set
            {
                _selectedFilter = value;
                OnPropertyChanged("SelectedFilters");
            }
        }

        public IEnumerable<FilterTree<FamilyModel>> Filters
        {
            get { return _filters; }
            set
            {
                _filters = value;
                OnPropertyChanged("Filters");
            }
        }

        /// <summary>
        /// True only when the collection has a non-null first element and Filters is empty. For
        /// example, if 12 families are loaded and the search text matches no tree, the result is
        /// true; before any load the collection is empty, so it is false.
        /// </summary>
        public bool FiltersFound
        {
            get
            {
                if (Filters == null || _filteredModels == null)
                    return false;

                return
                    Filters.FirstOrDefault() == null &&
                    _filteredModels.FirstOrDefault() != null;
            }
        }

        public string SearchCriteria
        {
            get { return _searchCriteria; }
            set
            {
                _searchCriteria = value;
                OnPropertyChanged("SearchCriteria");
            }
        }

        public bool IsViewOpened
        {
            get { return _isViewOpened; }
            set
            {
                _isViewOpened = value;
                OnPropertyChanged("IsViewOpened");
            }
        }

        public RelayCommand ShowFiltersFactoriesCommand { get; private set; }

        private void ExecuteShowFilterFactoriesCommand(object obj)
        {
            FilterFactoryListView view = new FilterFactoryListView(_filterFactoryListViewModel);
            view.ShowDialog();
        }

        public RelayCommand ChangeFilterCommand { get; private set; }

        private void ExecuteChangeFilterCommand(object selectedFilter)
        {
            // A null parameter clears the selection, and the handler then publishes an empty
            // array. A non-null parameter must be a FilterTree, or the cast throws. ToList fixes
            // the root-to-node path once so the handler's GetFiltered call works on a stable list.
            IEnumerable<ITreeFilter<FamilyModel>> filters = null;
            if (selectedFilter != null)
                filters = ((FilterTree<FamilyModel>)selectedFilter).GetFromRoot().ToList();
            SelectedFilters = filters;
        }

        public RelayCommand SearchFilterCommand { get; private set; }

        private void ExecuteSearchFilterCommand(object obj)
        {
            this.SearchTree();
        }

        private void ChangeRepository(IRepositoryWithMaybe<FamilyModel> familyRepository)
        {
            _familyRepository = familyRepository;
            // Reloads with the factories already stored, so a repository change keeps the current
            // grouping.
            FilterFamilies(_filterFactories);
        }

        private void ChangeFilterFactory(IEnumerable<IFilterFactory<FamilyModel>> filterFactories)
        {
            // Stored so that a later repository change reuses these factories.
            _filterFactories = filterFactories;
            FilterFamilies(filterFactories);
        }

        private async void FilterFamilies(IEnumerable<IFilterFactory<FamilyModel>> filterFactories)
        {
            // Sets SearchCriteria to null, which the handler skips. Because of that, no search
            // runs against the old collection.
            this.ResetSearch();
            // A fresh collection is assigned before the await, so readers on the UI thread see an
            // empty set while loading runs; the worker fills a collection of its own.
            _filteredModels = new FilterableCollection<FamilyModel>();
            FilterableCollection<FamilyModel> shown = _filteredModels, loaded = new FilterableCollection<FamilyModel>();
            // Every load publishes a start event, but only the load that is still current
            // publishes the finish. Three quick loads therefore give three starts and one finish.
            _eventAggregator.GetEvent<FamilyLoadingStartedEvent>().Publish();

            await Task.Run(() =>
            {
                // LoadFamilies runs on the worker thread and reads _familyRepository at that
                // moment.
                loaded.Filter(LoadFamilies(), filterFactories);
            });

            // A later load has started meanwhile, and it shows its own result.
            if (_filteredModels != shown)
                return;
            _filteredModels = loaded;
            _eventAggregator.GetEvent<FamilyLoadingFinishedEvent>().Publish();
            // The searcher was rebuilt from null criteria by ResetSearch. Filters is set before
            // SelectedFilters, so FiltersFound is raised first.
            this.Filters = this.SearchTree(_filteredModels, _searcher);
            // Takes the collection's own first filter, not the searched Filters. With filters [A,
            // B] the selection is [A]. With none it is an empty sequence, not null, so GetFiltered
            // still runs.
            this.SelectedFilters = _filteredModels.Filters.Take(1);
        }

        private IList<FamilyModel> LoadFamilies()
        {
            // Before any repository is announced, loading returns an empty list.
            if (_familyRepository == null)
                return new FamilyModel[] { };
            return _familyRepository.Get();
        }

        private IEnumerable<FilterTree<FamilyModel>> SearchTree(FilterableCollection<FamilyModel> collection, ISearcher<FilterTree<FamilyModel>> searcher)
        {
            return searcher.Search(collection);
        }

        private void SearchTree()
        {
            // Null criteria become an empty string here, while ResetSearch passes null through.
            _searcher = _filterSearcherFactory.Construct(SearchCriteria ?? "");
            // During a load this searches the empty placeholder collection, so the tree shows
            // nothing until the load finishes.
            Filters = SearchTree(_filteredModels, _searcher);
        }

        private void ResetSearch()
        {
            SearchCriteria = null;
            _searcher = _filterSearcherFactory.Construct(SearchCriteria);
        }

        private void CloseView()
        {
            // Calls the bool overload first, then raises IsViewOpened as false.
            CloseView(true);
            IsViewOpened = false;
        }

        private void Initialize()
        {
            // Sets the field directly, so no PropertyChanged fires before the handlers exist.
            _searchCriteria = string.Empty;
            _filteredModels = new FilterableCollection<FamilyModel>();
            _searcher = new EmptySearcher<FilterTree<FamilyModel>>();
            _filterFactories = _initialFilterProvider();
            InitializeCommands();
            InitializeHandlers();
            // Subscribes last, so commands, handlers and fields are ready before an event can call
            // ChangeRepository or ChangeFilterFactory.
            SubscribeEvents();
        }

        private void InitializeHandlers()
        {
            this.PropertyChanged += (s, e) =>
            {
                switch (e.PropertyName)
                {
                    case "SelectedFilters":
                        _eventAggregator.GetEvent<FamilyCollectionChangedEvent>().Publish(
                            SelectedFilters == null ? new FamilyModel[] { } : _filteredModels.GetFiltered(SelectedFilters));
                        break;

                    case "SearchCriteria":
                        // Null means ResetSearch is running, and it builds its own searcher.
                        if (SearchCriteria == null)
                            return;
                        this.SearchTree();
                        break;

                    case "Filters":
                        OnPropertyChanged("FiltersFound");
                        break;
                }
            };
        }

        private void SubscribeEvents()
        {
            _eventAggregator.GetEvent<FamilyRepositoryChangedEvent>().Subscribe(ChangeRepository);
            _eventAggregator.GetEvent<FilterFactoryChangedEvent>().Subscribe(ChangeFilterFactory);
            _eventAggregator.GetEvent<CloseViewsEvent>().Subscribe(CloseView);
        }

        private void InitializeCommands()
        {
            ShowFiltersFactoriesCommand = new RelayCommand(ExecuteShowFilterFactoriesCommand);
            ChangeFilterCommand = new RelayCommand(ExecuteChangeFilterCommand);
            SearchFilterCommand = new RelayCommand(ExecuteSearchFilterCommand);
        }
    }
}
