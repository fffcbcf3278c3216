/*
 * Hosts the four options sub-view models and drives the options dialog through the event
 * aggregator. OptionViewOpenEvent shows a new modal dialog and OptionViewCloseEvent is passed to
 * CloseView. When Close is raised, the storage settings are saved. If the storage location
 * changed, a repository for the new location is built and published as RepositoryChangedEvent.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.ViewModels
{
    using TelroFen.Repository.Data.Factory.Interfaces;
    using TelroFen.Repository.Repositories.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using TelroFen.Revit.SmartBrowserDock.UI.Base;
    using TelroFen.Revit.SmartBrowserDock.UI.Events;
    using TelroFen.Revit.SmartBrowserDock.UI.Views;
    using Prism.Events;
    using System;

    public class OptionsMainViewModel : ViewModelBase
    {
        /// <summary>
        /// Settings store that the Close handler saves the storage tab's settings model into.
        /// </summary>
        private IRepositoryWithMaybe<BrowseSettings> _settingsRepository;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Builds the string repository that is published when the storage location changes.
        /// </summary>
        private IFactory<IRepositoryWithMaybe<string>, string> _repositoryFactory;

        public OptionsMainViewModel(
          StorageLocationViewModel storageLocationViewModel,
          FamilyCreationViewModel familyCreationViewModel,
          FamilyFilesLocationViewModel familyFilesLocationViewModel,
          SynchronizationViewModel synchronizationViewModel,
          IRepositoryWithMaybe<BrowseSettings> settingsRepository,
          IFactory<IRepositoryWithMaybe<string>, string> repositoryFactory,
          IEventAggregator eventAggregator)
        {
            this.StorageLocationViewModel = storageLocationViewModel;
            this.FamilyCreationViewModel = familyCreationViewModel;
            this.FamilyFilesLocationViewModel = familyFilesLocationViewModel;
            this.SynchronizationViewModel = synchronizationViewModel;
            this._settingsRepository = settingsRepository;
            this._eventAggregator = eventAggregator;
            this._repositoryFactory = repositoryFactory;

            // Initialize runs last in the constructor, after every dependency field is set,
            // because its handlers and subscriptions use them.
            Initialize();
        }

        public StorageLocationViewModel StorageLocationViewModel { get; private set; }

        public FamilyCreationViewModel FamilyCreationViewModel { get; private set; }

        public FamilyFilesLocationViewModel FamilyFilesLocationViewModel { get; private set; }

        public SynchronizationViewModel SynchronizationViewModel { get; private set; }

        public RelayCommand CloseCommand { get; private set; }

        /// <summary>
        /// Close button path, where CloseView receives true, the same value synchronization sends
        /// through OptionViewCloseEvent.
        /// </summary>
        private void ExecuteCloseCommand(object obj)
        {
            CloseView(true);
        }

        private void OpenView()
        {
            // Each open makes a new view around this same view model, and ShowDialog blocks until
            // that dialog closes.
            var optionsMainView = new OptionsMainView(this);
            optionsMainView.ShowDialog();
        }

        public void Initialize()
        {
            InitializeCommands();
            InitializeHandlers();
            SubscribeEvents();
        }

        public void InitializeHandlers()
        {
            // Save comes first, then the changed-location check, then AcceptChanges, so
            // IsStorageLocationChanged is read before AcceptChanges runs.
            this.Close += (b) =>
            {
                _settingsRepository.Save(this.StorageLocationViewModel.Settings.Model);

                if (this.StorageLocationViewModel.Settings.IsStorageLocationChanged)
                {
                    // Only the folder in StorageLocation goes to the factory, not StorageName, so
                    // the published repository is built from the directory.
                    _eventAggregator
                        .GetEvent<RepositoryChangedEvent>()
                        .Publish(_repositoryFactory.Construct(
                            this.StorageLocationViewModel.Settings.StorageLocation));
                }

                this.StorageLocationViewModel.Settings.AcceptChanges();
            };
        }

        private void InitializeCommands()
        {
            CloseCommand = new RelayCommand(ExecuteCloseCommand);
        }

        /// <summary>
        /// These subscriptions let synchronization close the dialog and reopen it afterwards
        /// without holding a reference to this view model.
        /// </summary>
        private void SubscribeEvents()
        {
            _eventAggregator.GetEvent<OptionViewCloseEvent>().Subscribe(CloseView);
            _eventAggregator.GetEvent<OptionViewOpenEvent>().Subscribe(OpenView);
        }
    }
}
