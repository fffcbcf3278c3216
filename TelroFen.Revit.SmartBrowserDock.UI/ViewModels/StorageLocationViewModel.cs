/*
 * Backs the storage part of the options. It wraps the first stored BrowseSettings and lets the
 * user pick a folder or an existing XML file, then back up, delete or describe the storage file.
 * The file path is built from StorageLocation plus StorageName plus .xml. Backup, delete and
 * edit-description are enabled only while that file exists. Their enabled state is refreshed when
 * StorageLocation or StorageName changes and after a delete. Successful backups and deletes are
 * announced through the event aggregator.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.ViewModels
{
    using TelroFen.Repository.Repositories.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using TelroFen.Revit.SmartBrowserDock.Common;
    using TelroFen.Revit.SmartBrowserDock.Common.Messaging;
    using TelroFen.Revit.SmartBrowserDock.UI.Base;
    using TelroFen.Revit.SmartBrowserDock.UI.Events;
    using TelroFen.Revit.SmartBrowserDock.UI.Views;
    using TelroFen.Revit.SmartBrowserDock.UI.Wrappers;
    using Prism.Events;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    public class StorageLocationViewModel : ViewModelBase
    {
        private IEventAggregator _eventAggregator;
        private BrowseSettingsWrapper _settings;
        private IRepositoryWithMaybe<BrowseSettings> _settingsRepository;
        private IMessenger _messageService;
        /// <summary>
        /// One injected FileInformationViewModel is reused for every edit-description dialog.
        /// </summary>
        private FileInformationViewModel _fileInformationViewModel;

        /// <summary>
        /// Setting a new wrapper raises change notification but does not move the PropertyChanged
        /// handler, which stays on the wrapper loaded in Initialize.
        /// </summary>
        public BrowseSettingsWrapper Settings
        {
            get
            {
                return _settings;
            }
            set
            {
                _settings = value;
                OnPropertyChanged("Settings");
            }
        }
        public RelayCommand BrowseCommand { get; private set; }

        public RelayCommand SelectExistingCommand { get; private set; }

        public RelayCommand MakeBackupCommand { get; private set; }

        public RelayCommand DeleteCommand { get; private set; }

        public RelayCommand ShowEditDescriptionCommand { get; private set; }

        public StorageLocationViewModel(
            IEventAggregator eventAggregator,
            FileInformationViewModel fileInformationViewModel,
            IRepositoryWithMaybe<BrowseSettings> settingsRepository,
            IMessenger messageService)
        {
            _eventAggregator = eventAggregator;
            _fileInformationViewModel = fileInformationViewModel;
            _settingsRepository = settingsRepository;
            _messageService = messageService;

            Initialize();
        }

        private void Initialize()
        {
            InitializeCommands();
            LoadSettings();
            // Handlers are attached after LoadSettings because they hook the Settings instance,
            // which would still be null before it.
            InitiailizeHandlers();
        }

        private void InitializeCommands()
        {
            BrowseCommand = new RelayCommand(ExecutBrowseCommand);
            SelectExistingCommand = new RelayCommand(ExecuteSelectExistingCommand);
            // These three commands share StorageFileExists as their can-execute check, so they
            // enable and disable together.
            MakeBackupCommand = new RelayCommand(ExecuteMakeBackupCommand, StorageFileExists);
            DeleteCommand = new RelayCommand(ExecuteDeleteCommand, StorageFileExists);
            ShowEditDescriptionCommand = new RelayCommand(ExecuteShowEditDescriptionCommand, StorageFileExists);
        }

        private void LoadSettings()
        {
            Settings = new BrowseSettingsWrapper(_settingsRepository.Get().FirstOrDefault());
        }

        private void InitiailizeHandlers()
        {
            // Only StorageLocation and StorageName change the storage path, so other property
            // changes skip the command refresh.
            Settings.PropertyChanged += (s, e) =>
            {
                if(e.PropertyName == nameof(BrowseSettingsWrapper.StorageLocation)
                    || e.PropertyName == nameof(BrowseSettingsWrapper.StorageName))
                {
                    UpdateCommandsExecution();
                }
            };
        }

        /// <summary>
        /// Only the folder changes and StorageName is kept, so the path becomes the chosen folder
        /// plus the old name plus .xml.
        /// </summary>
        private void ExecutBrowseCommand(object obj)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Settings.StorageLocation = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// Splits the chosen file into folder and name without extension, so C:\Libs\Main.xml gives
        /// StorageLocation C:\Libs and StorageName Main. GetStorageFullPath turns these back into
        /// C:\Libs\Main.xml. A file picked through All files, such as data.txt, is read back as
        /// data.xml.
        /// </summary>
        private void ExecuteSelectExistingCommand(object obj)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Settings.StorageLocation;
            dialog.Multiselect = false;
            dialog.Filter = "XML files (*.xml)|*.xml|All files| *.*";

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Settings.StorageLocation = Path.GetDirectoryName(dialog.FileName);
                Settings.StorageName = Path.GetFileNameWithoutExtension(dialog.FileName);
            }
        }

        private void ExecuteMakeBackupCommand(object obj)
        {


            var fileManager = new FileManager(new FileInfo(GetStorageFullPath()));

            // A null result from MakeCopy means the copy failed, and a non-null string is
            // published as a new repository.
            var res = fileManager.MakeCopy("BackUp_");

            if(res != null)
            {
                _messageService.ShowMessage("Backup was successfully made.");
                _eventAggregator.GetEvent<RepositoryCreatedEvent>().Publish(res);
            }
            else
            {
                _messageService.ShowMessage("Failed to make a backup.");
            }

        }

        /// <summary>
        /// Overload with the object parameter that RelayCommand can-execute checks take; the
        /// argument is ignored.
        /// </summary>
        private bool StorageFileExists(object obj)
        {
            return StorageFileExists();
        }

        private void ExecuteDeleteCommand(object obj)
        {
            // Existence is checked again here because the file may have gone since the command's
            // enabled state was last refreshed.
            if(!StorageFileExists())
            {
                return;
            }

            if (!_messageService.ShowYesNoMessage($"Are you sure you want to delete {GetStorageFullPath()}?"))
            {
                return;
            }

            var fileManager = new FileManager(new FileInfo(GetStorageFullPath()));

            // On success the commands are refreshed first, which disables them now that the file
            // is gone. Subscribers then receive the storage path without extension, while Settings
            // still names the deleted file.
            if(fileManager.Delete())
            {
                UpdateCommandsExecution();
                _eventAggregator.GetEvent<RepositoryDeletedEvent>().Publish(Settings.FullNameWithoutExtension);
                _messageService.ShowMessage("File successfully deleted.");
            }
            else
            {
                _messageService.ShowMessage($"Failed to delete {GetStorageFullPath()}.");
            }

        }

        private void ExecuteShowEditDescriptionCommand(object obj)
        {
            // The dialog is modal, so this command returns only after the description view closes.
            var view = new FileInformationView(_fileInformationViewModel);
            view.ShowDialog();
        }

        private bool StorageFileExists()
        {
            return File.Exists(GetStorageFullPath());
        }

        /// <summary>
        /// Path.Combine drops an empty name, so StorageLocation C:\Libs with an empty StorageName
        /// gives C:\Libs.xml, a file beside the folder rather than inside it. A null part makes
        /// Path.Combine throw ArgumentNullException.
        /// </summary>
        private string GetStorageFullPath()
        {
            return Path.Combine(Settings.StorageLocation, Settings.StorageName) + ".xml";
        }

        /// <summary>
        /// Notifies bound controls to re-query StorageFileExists for the three file-dependent
        /// commands.
        /// </summary>
        private void UpdateCommandsExecution()
        {
            MakeBackupCommand.OnCanExecuteChanged();
            DeleteCommand.OnCanExecuteChanged();
            ShowEditDescriptionCommand.OnCanExecuteChanged();
        }
    }
}
