/*
 * Lets the user pick a folder of family files and start reading them. Settings come from the
 * settings repository as a wrapper. When the wrapper reports a FamiliesLocation change, the read
 * command re-checks whether it can run, which needs that folder to exist. Running the read first
 * asks the user whether to continue if the extra-files folder is missing. It then publishes
 * OptionViewCloseEvent and hands the work to the async executor, which supplies the UIApplication.
 * After reading, RepositoryCreatedEvent carries FullNameWithoutExtension to subscribers.
 */
using TelroFen.Repository.Data.Factory.Interfaces;
using TelroFen.Repository.Repositories.Interfaces;
using TelroFen.Revit.SmartBrowser.ParameterUtils;
using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
using TelroFen.Revit.SmartBrowserDock.Common.Executer;
using TelroFen.Revit.SmartBrowserDock.Common.Messaging;
using TelroFen.Revit.SmartBrowserDock.UI.Base;
using TelroFen.Revit.SmartBrowserDock.UI.Events;
using TelroFen.Revit.SmartBrowserDock.UI.Wrappers;
using Autodesk.Revit.UI;
using Prism.Events;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TelroFen.Revit.SmartBrowserDock.UI.ViewModels
{
    public class FamilyCreationViewModel : ViewModelBase
    {
        /// <summary>
        /// Read once in LoadSettings, and only the first stored entry is used.
        /// </summary>
        private IRepositoryWithMaybe<BrowseSettings> _settingsRepository;
        private BrowseSettingsWrapper _settings;
        private IFactory<FamilyReader, Tuple<BrowseSettings, UIApplication>> _familyReaderFactory;
        private IFactory<IRepositoryWithMaybe<string>, string> _repositoryFactory;
        private IAsyncExecutor _asyncExecutor;
        private IEventAggregator _eventAggregator;
        private IMessenger _messageService;

        public FamilyCreationViewModel(IEventAggregator eventAggregator, IRepositoryWithMaybe<BrowseSettings> settingsRepository, IFactory<FamilyReader, Tuple<BrowseSettings, UIApplication>> familyReaderFactory, IFactory<IRepositoryWithMaybe<string>, string> repositoryFactory, IAsyncExecutor asyncExecutor, IMessenger messageService)
        {
            _eventAggregator = eventAggregator;
            _settingsRepository = settingsRepository;
            _familyReaderFactory = familyReaderFactory;
            _repositoryFactory = repositoryFactory;
            _asyncExecutor = asyncExecutor;
            _messageService = messageService;
            // Runs last, because LoadSettings needs _settingsRepository to be assigned already.
            Initialize();
        }

        public BrowseSettingsWrapper Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                OnPropertyChanged("Settings");
            }
        }

        public RelayCommand BrowseCommand { get; private set; }
        public RelayCommand ReadFamiliesCommand { get; private set; }

        public void ExecuteBrowseCommand(object parameter)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // Cancelling the dialog leaves FamiliesLocation unchanged, so the read command is not
            // re-checked.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Settings.FamiliesLocation = dialog.SelectedPath;
            }
        }

        private void ExecuteReadFamilies(object obj)
        {
            // If the user answers no, nothing is published and no work is queued.
            if (!CanReadFamiles()) return;

            _eventAggregator.GetEvent<OptionViewCloseEvent>().Publish(true);
            // ReadFamilies reads Settings when the executor runs it, not when it is queued, so
            // edits made in between are used.
            _asyncExecutor.Execute((uiApp) => ReadFamilies(uiApp));
        }

        private bool CanExecuteReadFamilies(object obj)
        {
            return Directory.Exists(Settings.FamiliesLocation);
        }

        private void ReadFamilies(UIApplication uiApp)
        {
            var reader = _familyReaderFactory.Construct(Tuple.Create(Settings.Model, uiApp));

            if (reader.RfaFilePath.Count == 0)
                _messageService.ShowMessage("Families were not found in selected folder and in it's subfolders.");
            else
                reader.ReadFamilies();

            // Published in both branches, including when the reader found no file paths.
            _eventAggregator.GetEvent<RepositoryCreatedEvent>().Publish(Settings.FullNameWithoutExtension);
        }

        private bool CanReadFamiles()
        {
            bool canRead = true;
            // An existing folder returns true without asking. A missing one lets the user's yes or
            // no decide.
            if (!Directory.Exists(Settings.ExtraFilesLocation))
            {
                canRead = _messageService.ShowYesNoMessage(
                        $"Family thumbnails and 3D DWF files will not be created,\n" +
                        $"because location which you provided doesn't exist.\n" +
                        $"Would you like to continue?");
            }
            return canRead;
        }

        private void Initialize()
        {
            // Settings must be loaded before InitializeHandlers subscribes to its PropertyChanged.
            // Commands come last, and the handler only touches ReadFamiliesCommand when an event
            // fires later.
            LoadSettings();
            InitializeHandlers();
            InitializeCommands();
        }

        private void InitializeHandlers()
        {
            this.Settings.PropertyChanged += (s, e) =>
            {
                // Only FamiliesLocation affects CanExecuteReadFamilies, so other setting changes
                // do not re-query the command.
                if (e.PropertyName == "FamiliesLocation")
                    ReadFamiliesCommand.OnCanExecuteChanged();
            };
        }

        private void InitializeCommands()
        {
            BrowseCommand = new RelayCommand(this.ExecuteBrowseCommand);
            ReadFamiliesCommand = new RelayCommand(this.ExecuteReadFamilies, this.CanExecuteReadFamilies);
        }

        private void LoadSettings()
        {
            // If the repository returns nothing, FirstOrDefault leaves Settings null.
            Settings = _settingsRepository.Get()
                .Select(s => new BrowseSettingsWrapper(s))
                .FirstOrDefault();
        }
    }
}
