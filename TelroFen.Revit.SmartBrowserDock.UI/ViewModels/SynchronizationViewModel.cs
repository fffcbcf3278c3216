/*
 * Runs family synchronization for the stored BrowseSettings. The command closes the options dialog
 * through OptionViewCloseEvent and then hands a job to the async executor. That job builds a
 * FamilyReader from the settings model and the UIApplication it is given, synchronizes, and
 * publishes OptionViewOpenEvent so a new options dialog opens. Settings is this view model's own
 * wrapper around the first stored settings, loaded once at construction.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.ViewModels
{
    using TelroFen.Repository.Data.Factory.Interfaces;
    using TelroFen.Repository.Repositories.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using TelroFen.Revit.SmartBrowserDock.Common.Executer;
    using TelroFen.Revit.SmartBrowserDock.UI.Base;
    using TelroFen.Revit.SmartBrowserDock.UI.Events;
    using TelroFen.Revit.SmartBrowserDock.UI.Wrappers;
    using TelroFen.Revit.SmartBrowser.ParameterUtils;
    using Prism.Events;
    using System;
    using System.Linq;
    using Autodesk.Revit.UI;

    public class SynchronizationViewModel : ViewModelBase
    {
        private IRepositoryWithMaybe<BrowseSettings> _settingsRepository;
        private BrowseSettingsWrapper _browseSettings;
        /// <summary>
        /// Produces a new FamilyReader for each synchronization from the settings model and the
        /// Revit UIApplication.
        /// </summary>
        private IFactory<FamilyReader, Tuple<BrowseSettings, UIApplication>> _familyReaderFactory;
        private IAsyncExecutor _asyncExecutor;
        private IEventAggregator _eventAggregator;

        public SynchronizationViewModel(
          IEventAggregator eventAggregator,
          IRepositoryWithMaybe<BrowseSettings> settingsRepository,
          IFactory<FamilyReader, Tuple<BrowseSettings, UIApplication>> familyReaderFactory,
          IAsyncExecutor asyncExecutor)
        {
            _eventAggregator = eventAggregator;
            _settingsRepository = settingsRepository;
            _familyReaderFactory = familyReaderFactory;
            _asyncExecutor = asyncExecutor;

            Initialize();
        }

        public BrowseSettingsWrapper Settings
        {
            get
            {
                return _browseSettings;
            }
            set
            {
                _browseSettings = value;
                OnPropertyChanged(nameof(Settings));
            }
        }

        public RelayCommand SynchronizeCommand { get; private set; }

        private void ExecuteSynchronizeCommand(object obj)
        {
            // The close request goes out before the job is handed to the executor.
            _eventAggregator.GetEvent<OptionViewCloseEvent>().Publish(true);

            _asyncExecutor.Execute((uiApp) =>
            {
                // Settings is read inside the job, so the reader uses the wrapper's values at the
                // moment the job runs.
                var familyReader = _familyReaderFactory.Construct(new Tuple<BrowseSettings, UIApplication>(Settings.Model, uiApp));

                // Passed by reference so the reader can report whether the families changed; the
                // value is not read afterwards.
                bool changes = false;

                familyReader.SynchriniseFamilies(
                    ref changes,
                    Settings.DeleteBackupsOnSynchronization,
                    false, true, true, true);

                // This line is reached only when SynchriniseFamilies returns, so an exception from
                // it leaves the options dialog unopened.
                _eventAggregator.GetEvent<OptionViewOpenEvent>().Publish();
            });
        }

        private void Initialize()
        {
            InitializeCommands();
            LoadBrowseSettings();
        }

        private void InitializeCommands()
        {
            // Enabled only while Settings is non-null, checked whenever the command's CanExecute
            // is queried.
            SynchronizeCommand = new RelayCommand(ExecuteSynchronizeCommand, obj => Settings != null);
        }

        private void LoadBrowseSettings()
        {
            // Null when no settings are stored, and SynchronizeCommand then cannot run.
            Settings = _settingsRepository.Get().Select(s => new BrowseSettingsWrapper(s)).FirstOrDefault();
        }
    }
}
