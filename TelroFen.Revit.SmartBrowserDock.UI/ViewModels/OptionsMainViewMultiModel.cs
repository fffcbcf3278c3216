/*
 * Drives an options window that manages family library storage files kept in persisted settings.
 * Settings are loaded when the view loads and turned into a chain of selections. A storage group
 * selects its libraries, a library selects its families and extra-files folders, and each new list
 * makes its first entry active, so setting one level cascades down. The add, backup, delete and
 * read commands each change the shared settings object, save it through the settings repository,
 * reload it with LoadSettings and publish an event with the resulting active library. Reading and
 * synchronizing close the window through an event and run the Revit work on the async executor,
 * taking paths straight from the window's combo boxes.
 */
using TelroFen.Repository.Data.Factory.Interfaces;
using TelroFen.Repository.Repositories.Interfaces;
using TelroFen.Revit.SmartBrowser.ParameterUtils;
using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
using TelroFen.Revit.SmartBrowserDock.Common;
using TelroFen.Revit.SmartBrowserDock.Common.Executer;
using TelroFen.Revit.SmartBrowserDock.Common.Messaging;
using TelroFen.Revit.SmartBrowserDock.DataAccess;
using TelroFen.Revit.SmartBrowserDock.DataAccess.XmlReaders;
using TelroFen.Revit.SmartBrowserDock.UI.Base;
using TelroFen.Revit.SmartBrowserDock.UI.Events;
using TelroFen.Revit.SmartBrowserDock.UI.Views;
using TelroFen.Utilities;
using Autodesk.Revit.UI;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Forms = System.Windows.Forms;

namespace TelroFen.Revit.SmartBrowserDock.UI.ViewModels
{
    /// <summary>
    /// A class to handle accessing library folder.
    /// </summary>
    public class OptionsMainViewMultiModel : ViewModelBase
    {
        private IMessenger _messageService;
        private IEventAggregator _eventAggregator;
        private IAsyncExecutor _asyncExecutor;
        private FileInformationMultiViewModel _fileInformationViewModel;
        private IFactory<IRepositoryWithMaybe<string>, string> _repositoryFactory;
        private IRepository<BrowseSettingsv2> _settingsRepository;
        private BrowseSettingsv2 _settings;
        /// <summary>
        /// Builds the reader for a first read of a library from the settings, the library and the
        /// Revit application; the next factory builds the reader used when synchronizing an
        /// existing library.
        /// </summary>
        private IFactory<FamilyReader, Tuple<BrowseSettingsv2, FamiliesLibraryLocation, UIApplication>> _familyReaderFactory;
        private IFactory<FamilyReader, Tuple<BrowseSettingsv2, FamiliesLibraryLocation, UIApplication>> _familyReaderForSyncFactory;
        /// <summary>
        /// Storage groups built from the settings' libraries; LoadSettings compares a group's
        /// StorageLocation with the active library's StorageDirectory to pick one.
        /// </summary>
        private List<GroupedStorageLocation> _groupedLibraryLocations;
        private GroupedStorageLocation _selectedGroupedLibraryLocations;
        private List<FamiliesLibraryLocation> _availableLibraryLocations;
        private FamiliesLibraryLocation _activeLibraryLocation;
        private string _activeExtraFilesLocation;
        private List<string> _extraFilesLocations;
        private string _activeFamiliesLocation;
        private List<string> _familiesLocations;
        /// <summary>
        /// The options window this model drives; its combo boxes are read directly by the browse,
        /// read and synchronize commands, so it must be set before those run.
        /// </summary>
        private OptionsMultiMainView _parentWindow;

        /// <summary>
        /// control settings properties
        /// </summary>
        public BrowseSettingsv2 Settings
        {
            get { return _settings; }
            set { SetProperty(ref _settings, value); }
        }

        public List<GroupedStorageLocation> GroupedLibraryLocations
        {
            get { return _groupedLibraryLocations; }
            set { SetProperty(ref _groupedLibraryLocations, value); }
        }

        public GroupedStorageLocation SelectedGroupedLibraryLocations
        {
            get { return _selectedGroupedLibraryLocations; }
            set
            {
                // Selecting a group replaces the library list with that group's libraries and
                // makes the first one active, which in turn refreshes both folder lists; a null
                // group clears them all.
                SetProperty(ref _selectedGroupedLibraryLocations, value);
                AvailableLibraryLocations = _selectedGroupedLibraryLocations?.Libraries;
                ActiveLibraryLocation = AvailableLibraryLocations?.FirstOrDefault();
            }
        }

        public List<FamiliesLibraryLocation> AvailableLibraryLocations
        {
            get { return _availableLibraryLocations; }
            set
            {
                SetProperty(ref _availableLibraryLocations, value);
            }
        }

        public FamiliesLibraryLocation ActiveLibraryLocation
        {
            get { return _activeLibraryLocation; }
            set
            {
                // Setting the active library pulls in its extra-files and families folder lists,
                // each of which picks its first entry, then re-queries the commands whose
                // availability depends on the active library or its file.
                SetProperty(ref _activeLibraryLocation, value);
                ExtraFilesLocations = _activeLibraryLocation?.ExtraFilesLocation;
                FamiliesLocations = _activeLibraryLocation?.FamiliesLocations;
                UpdateCommandsExecution();
            }
        }

        public string ActiveExtraFilesLocation
        {
            get { return _activeExtraFilesLocation; }
            set
            {
                SetProperty(ref _activeExtraFilesLocation, value);
            }
        }

        public List<string> ExtraFilesLocations
        {
            get { return _extraFilesLocations; }
            set
            {
                SetProperty(ref _extraFilesLocations, value);
                // Falls back to null when the list is null or empty.
                ActiveExtraFilesLocation = _extraFilesLocations?.FirstOrDefault();
            }
        }

        public string ActiveFamiliesLocation
        {
            get { return _activeFamiliesLocation; }
            set
            {
                SetProperty(ref _activeFamiliesLocation, value);
                // Tells the read command to re-query its availability whenever the active families
                // folder changes.
                ReadFamiliesCommand.OnCanExecuteChanged();
            }
        }

        public List<string> FamiliesLocations
        {
            get { return _familiesLocations; }
            set
            {
                SetProperty(ref _familiesLocations, value);
                // Same first-entry default as ExtraFilesLocations; the ActiveFamiliesLocation
                // setter then notifies ReadFamiliesCommand.
                ActiveFamiliesLocation = _familiesLocations?.FirstOrDefault();
            }
        }

        public OptionsMultiMainView ParentWindow
        {
            get => _parentWindow; internal set
            {
                // The value must not be null, since its combo box is hooked immediately; the hook
                // makes typing a path, not only picking one, re-evaluate whether reading is
                // possible.
                _parentWindow = value;
                _parentWindow.FamiliesReaderControl.comboBoxFamiliesLocation.AddHandler(TextBoxBase.TextChangedEvent,
                    new TextChangedEventHandler(comboBoxFamiliesLocation_TextChanged));
            }
        }

        /// <summary>
        /// command for browse functionality
        /// </summary>
        public RelayCommand BrowseStorageLocationCommand { get; private set; }

        /// <summary>
        /// create repository file command
        /// </summary>
        public RelayCommand SelectExistingCommand { get; private set; }

        /// <summary>
        /// create backup for existing library file
        /// </summary>
        public RelayCommand MakeBackupCommand { get; private set; }

        /// <summary>
        /// delete active library
        /// </summary>
        public RelayCommand DeleteCommand { get; private set; }

        /// <summary>
        /// show description file
        /// </summary>
        public RelayCommand ShowEditDescriptionCommand { get; private set; }

        /// <summary>
        /// when different library location was made active
        /// </summary>
        public RelayCommand SelectedDirectoryChangedCommand { get; private set; }

        /// <summary>
        /// when another stoage file is made active
        /// </summary>
        public RelayCommand SelectedStorageChangedCommand { get; private set; }

        /// <summary>
        /// close without changes
        /// </summary>
        public RelayCommand CloseCommand { get; private set; }

        /// <summary>
        /// Writes a picked folder into the families-location combo box.
        /// </summary>
        public RelayCommand BrowseCommandReadFamilies { get; private set; }

        /// <summary>
        /// Writes a picked folder into the extra-files combo box.
        /// </summary>
        public RelayCommand BrowseExtraFilesLocationCommand { get; private set; }

        /// <summary>
        /// Reads families into a new or existing library; enabled only when a storage name is typed
        /// and the families folder exists.
        /// </summary>
        public RelayCommand ReadFamiliesCommand { get; private set; }

        /// <summary>
        /// Synchronizes the active library; enabled whenever a library is active.
        /// </summary>
        public RelayCommand SynchronizeCommand { get; private set; }

        /// <summary>
        /// Stores the dependencies and builds the commands and event subscriptions at once;
        /// settings are not loaded until ViewLoaded.
        /// </summary>
        public OptionsMainViewMultiModel(FileInformationMultiViewModel fileInformationViewModel,
            IMessenger messageService,
            IRepository<BrowseSettingsv2> settingsRepository,
            IFactory<IRepositoryWithMaybe<string>, string> repositoryFactory,
            IEventAggregator eventAggregator,
            IAsyncExecutor asyncExecutor,
            IFactory<FamilyReader, Tuple<BrowseSettingsv2, FamiliesLibraryLocation, UIApplication>> familyReaderFactory,
            IFactory<FamilyReader, Tuple<BrowseSettingsv2, FamiliesLibraryLocation, UIApplication>> familyReaderForSyncFactory)
        {
            _fileInformationViewModel = fileInformationViewModel;
            _messageService = messageService;
            _settingsRepository = settingsRepository;
            _eventAggregator = eventAggregator;
            _repositoryFactory = repositoryFactory;
            _asyncExecutor = asyncExecutor;
            _familyReaderFactory = familyReaderFactory;
            _familyReaderForSyncFactory = familyReaderForSyncFactory;
            Initialize();
        }

        public void Initialize()
        {
            // Commands are created first because the property setters and the text-changed hook
            // call OnCanExecuteChanged on them.
            InitializeCommands();
            InitializeHandlers();
            SubscribeEvents();
        }

        public void InitializeHandlers()
        {
        }

        /// <summary>
        /// Raised on every text edit in the families-location combo box.
        /// </summary>
        private void comboBoxFamiliesLocation_TextChanged(object sender, TextChangedEventArgs e)
        {
            ReadFamiliesCommand.OnCanExecuteChanged();
        }

        private void InitializeCommands()
        {
            // Backup, delete and edit-description share StorageFileExists, so they are enabled
            // only while the active library's storage file is on disk; both selection-changed
            // commands end in ExecuteSelectedStorageChangedCommand.
            BrowseStorageLocationCommand = new RelayCommand(ExecutBrowseCommandStorageLocation);
            SelectExistingCommand = new RelayCommand(ExecuteSelectExistingCommand);
            MakeBackupCommand = new RelayCommand(ExecuteMakeBackupCommand, StorageFileExists);
            DeleteCommand = new RelayCommand(ExecuteDeleteCommand, StorageFileExists);
            ShowEditDescriptionCommand = new RelayCommand(ExecuteShowEditDescriptionCommand, StorageFileExists);

            BrowseCommandReadFamilies = new RelayCommand(ExecuteBrowseCommandReadFamilies);
            ReadFamiliesCommand = new RelayCommand(ExecuteReadFamilies, CanExecuteReadFamilies);
            BrowseExtraFilesLocationCommand = new RelayCommand(ExecuteBrowseExtraFilesLocationCommand);
            SynchronizeCommand = new RelayCommand(ExecuteSynchronizeCommand, obj => ActiveLibraryLocation != null);

            SelectedDirectoryChangedCommand = new RelayCommand(param => ExecuteSelectedDirectoryChangedCommand(param));
            SelectedStorageChangedCommand = new RelayCommand(param => ExecuteSelectedStorageChangedCommand(param));
            CloseCommand = new RelayCommand(ExecuteCloseCommand);
        }

        private void SubscribeEvents()
        {
            // Lets other components close this window or open a new one through the event
            // aggregator; synchronizing uses both, closing the window and reopening it afterwards.
            _eventAggregator.GetEvent<OptionViewCloseEvent>().Subscribe(CloseView);
            _eventAggregator.GetEvent<OptionViewOpenEvent>().Subscribe(OpenView);
        }

        public override void ViewLoaded()
        {
            // Settings are reloaded on each view load, so each newly opened window shows the last
            // saved settings.
            LoadSettings();
        }

        /// <summary>
        /// Rebuilds the selection chain from a fresh load: the group whose StorageLocation equals
        /// the active library's StorageDirectory, then within it the library with the active
        /// library's StorageName. Setting the group makes its first library active, and the next
        /// assignment overrides that with the matching one; if none matches, the active library
        /// becomes null.
        /// </summary>
        private void LoadSettings()
        {
            Settings = _settingsRepository.Load();
            // Select(x => x).ToList() hands Construct a new list rather than the settings list
            // itself.
            GroupedLibraryLocations = GroupedStorageLocation.Construct(_settings.AvailableLibraries.Select(x => x).ToList());
            SelectedGroupedLibraryLocations = _groupedLibraryLocations?.Find(x => x.StorageLocation == _settings.ActiveLibrary()?.StorageDirectory);
            ActiveLibraryLocation = _selectedGroupedLibraryLocations?.Libraries?.Find(x => x.StorageName == _settings.ActiveLibrary()?.StorageName);
        }

        private void ExecutBrowseCommandStorageLocation(object obj)
        {
            var folderBrowserDialog = new Forms.FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == Forms.DialogResult.OK)
            {
                // Only the combo box text changes; the library is registered later, when families
                // are read.
                ParentWindow.LibraryStorageLocationControl.comboBoxLibraryStorageLocation.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Imports an existing storage XML file as a new library: its root and external pairs
        /// become the families and extra-files folders without duplicates, and an external folder
        /// is kept only if it exists. A file already registered, or one yielding no pairs, only
        /// produces a message.
        /// </summary>
        private void ExecuteSelectExistingCommand(object obj)
        {
            Forms.OpenFileDialog fileDialog = new Forms.OpenFileDialog();

            // Opens the dialog in the active library's folder when that folder exists.
            if (ActiveLibraryLocation != null && Directory.Exists(ActiveLibraryLocation.StorageDirectory))
            {
                fileDialog.InitialDirectory = ActiveLibraryLocation.StorageDirectory;
            }
            fileDialog.Multiselect = false;
            fileDialog.Filter = "XML files (*.xml)|*.xml|All files| *.*";
            if (fileDialog.ShowDialog() == Forms.DialogResult.OK)
            {
                XmlRootAndExternalFoldersReader reader = new XmlRootAndExternalFoldersReader(fileDialog.FileName);
                List<RootAndExternalDir> rootsAndExternals = reader.Deserialize();
                if (!CollectionUtils.IsNullOrEmptyIList(rootsAndExternals))
                {
                    // Duplicates are detected by exact string comparison of the full file path.
                    if (!_settings.AvailableLibraries.Any(x => x.StorageLocation == fileDialog.FileName))
                    {
                        FamiliesLibraryLocation library = new FamiliesLibraryLocation(fileDialog.FileName);
                        foreach (RootAndExternalDir roots in rootsAndExternals)
                        {
                            if (!library.FamiliesLocations.Any(x => x == roots.Root))
                            {
                                library.FamiliesLocations.Add(roots.Root);
                            }
                            if (!library.ExtraFilesLocation.Any(x => x == roots.External)
                                && InputOutputUtilities.DirectoryExists(roots.External))
                            {
                                library.ExtraFilesLocation.Add(roots.External);
                            }
                        }
                        // The new ID is made active before saving so that LoadSettings selects the
                        // new library and the event publishes it.
                        _settings.ActiveLibraryID = library.ID;
                        _settings.AvailableLibraries.Add(library);
                        _settingsRepository.Save(_settings);
                        LoadSettings();
                        _eventAggregator.GetEvent<FamiliesLibraryLocationCreatedEvent>()
                            .Publish(ActiveLibraryLocation);
                    }
                    else
                    {
                        _messageService.ShowMessage(string.Format(Ac.Mui.Localization.GetString("messageLibraryIsAlreadyAvailble"),
                            Path.GetFileNameWithoutExtension(fileDialog.FileName)));
                    }
                }
                else
                {
                    _messageService.ShowMessage(string.Format(Ac.Mui.Localization.GetString("messageFileDoesNotContainAnyValidDirectoryWithFamilies"), fileDialog.FileName));
                }
            }
        }

        /// <summary>
        /// Copies the active storage file under a prefixed name through FileManager and registers
        /// the copy as a new active library. A null result from MakeCopy counts as failure and
        /// changes no settings.
        /// </summary>
        private void ExecuteMakeBackupCommand(object obj)
        {
            FileManager fileManager = new FileManager(new FileInfo(ActiveLibraryLocation.StorageLocation));
            string result = fileManager.MakeCopy("BackUp_");
            if (result != null)
            {
                _messageService.ShowMessage("Backup was successfully made.");

                FamiliesLibraryLocation library = new FamiliesLibraryLocation(result);
                // The folder lists are copied into new lists, so later edits to one library's
                // lists do not change the other's; a null source list stays null.
                library.ExtraFilesLocation = ActiveLibraryLocation?.ExtraFilesLocation?.Select(x => x).ToList();
                library.FamiliesLocations = ActiveLibraryLocation?.FamiliesLocations?.Select(x => x).ToList();
                _settings.ActiveLibraryID = library.ID;
                _settings.AvailableLibraries.Add(library);
                _settingsRepository.Save(_settings);
                LoadSettings();
                _eventAggregator.GetEvent<FamiliesLibraryLocationCreatedEvent>()
                    .Publish(ActiveLibraryLocation);
            }
            else
            {
                _messageService.ShowMessage("Failed to make a backup.");
            }
        }

        /// <summary>
        /// Adapts StorageFileExists to the RelayCommand can-execute signature.
        /// </summary>
        private bool StorageFileExists(object obj)
        {
            return StorageFileExists();
        }

        /// <summary>
        /// After confirmation, deletes the storage file, then removes every library with its ID
        /// from settings, makes the first remaining library active (none if the list is now empty),
        /// saves and reloads. If the file cannot be deleted, settings are left unchanged.
        /// </summary>
        private void ExecuteDeleteCommand(object obj)
        {
            bool result = _messageService.ShowYesNoMessage("Are you sure you want to delete " + ActiveLibraryLocation.StorageLocation + "?");
            if (result)
            {
                FileManager fileManager = new FileManager(new FileInfo(ActiveLibraryLocation.StorageLocation));
                if (fileManager.Delete())
                {
                    UpdateCommandsExecution();
                    // The ID is captured before LoadSettings replaces ActiveLibraryLocation with
                    // the new active library.
                    string ID = ActiveLibraryLocation.ID;
                    _settings.AvailableLibraries.RemoveAll(x => x.ID == ActiveLibraryLocation.ID);
                    _settings.ActiveLibraryID = _settings.AvailableLibraries.FirstOrDefault()?.ID;
                    _settingsRepository.Save(_settings);
                    LoadSettings();
                    // The event pairs the removed ID with the newly active library, which is null
                    // when no libraries remain.
                    _eventAggregator.GetEvent<RepositoryDeletedAndSetActiveEvent>()
                        .Publish(Tuple.Create(ID, ActiveLibraryLocation));

                    _messageService.ShowMessage("File successfully deleted.");
                }
                else
                {
                    _messageService.ShowMessage("Failed to delete " + ActiveLibraryLocation.StorageLocation + ".");
                }
            }
        }

        private void ExecuteShowEditDescriptionCommand(object obj)
        {
            // Opens the description editor modally with the shared file-information view model.
            FileInformationMultiView fileInformation = new FileInformationMultiView(_fileInformationViewModel);
            fileInformation.ShowDialog();
        }

        private void ExecuteSelectedDirectoryChangedCommand(object obj)
        {
            ExecuteSelectedStorageChangedCommand(obj);
        }

        private void ExecuteSelectedStorageChangedCommand(object obj)
        {
            // Saves only when the selection differs from the stored active ID, so repeated
            // notifications for the same library do not save again; a null selection is ignored.
            if (ActiveLibraryLocation == null || _settings.ActiveLibraryID == ActiveLibraryLocation.ID) return;
            _settings.ActiveLibraryID = ActiveLibraryLocation.ID;
            _settingsRepository.Save(_settings);
        }

        private void ExecuteCloseCommand(object obj)
        {
            // The active library is announced on close only if its storage file exists; the view
            // is closed either way.
            if (StorageFileExists())
            {
                _eventAggregator.GetEvent<FamiliesLibraryLocationChangedEvent>()
                        .Publish(ActiveLibraryLocation);
            }
            CloseView(true);
        }

        private void OpenView()
        {
            // Builds a new window bound to this same model and blocks until it closes.
            OptionsMultiMainView optionsMainWindow = new OptionsMultiMainView(this);
            optionsMainWindow.ShowDialog();
        }

        /// <summary>
        /// Changes reader settings location to default family files location
        /// </summary>
        /// <param name="parameter"></param>
        public void ExecuteBrowseCommandReadFamilies(object parameter)
        {
            var folderBrowserDialog = new Forms.FolderBrowserDialog();

            if (folderBrowserDialog.ShowDialog() == Forms.DialogResult.OK)
            {
                ParentWindow.FamiliesReaderControl.comboBoxFamiliesLocation.Text = folderBrowserDialog.SelectedPath;
                ReadFamiliesCommand.OnCanExecuteChanged();
            }
        }

        private void ExecuteReadFamilies(object obj)
        {
            // Repeats the availability check, so a read never starts without a storage name and an
            // existing families folder.
            if (!CanExecuteReadFamilies(null))
            {
                return;
            }

            bool creationAllowed = true;
            // A missing extra-files folder is allowed only after the user agrees that thumbnails
            // and DWF files won't be made.
            if (!Directory.Exists(ParentWindow.ExternalFilesControl.comboBoxExternalFilesLocation.Text))
            {
                creationAllowed = _messageService.ShowYesNoMessage("Family thumbnails and 3D DWF files will not be created,\nbecause location which you provided doesn't exist.\nWould you like to continue?");
            }

            if (creationAllowed)
            {
                // The window is closed through the event before the read is queued; the executor
                // supplies the UIApplication.
                _eventAggregator.GetEvent<OptionViewCloseEvent>().Publish(true);
                _asyncExecutor.Execute((uiApp) =>
                {
                    ReadFamilies(uiApp);
                });
            }
        }

        private bool CanExecuteReadFamilies(object obj)
        {
            // Reads the window's combo boxes rather than view model properties, so it needs
            // ParentWindow and relies on the TextChanged hook to be re-queried while text is
            // typed.
            return !string.IsNullOrWhiteSpace(ParentWindow.LibraryStorageLocationControl.comboboxStorageName.Text)
                && Directory.Exists(ParentWindow.FamiliesReaderControl.comboBoxFamiliesLocation.Text);
        }

        /// <summary>
        ///  Chooses an external location to store thumbnails and dwf preview files.
        /// </summary>
        /// <param name="parameter"></param>
        public void ExecuteBrowseExtraFilesLocationCommand(object parameter)
        {
            var folderBrowserDialog = new Forms.FolderBrowserDialog();

            if (folderBrowserDialog.ShowDialog() == Forms.DialogResult.OK)
            {
                ParentWindow.ExternalFilesControl.comboBoxExternalFilesLocation.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void ReadFamilies(UIApplication uiApp)
        {
            // Builds the storage path from folder, name and .xml; for example, folder C:\Lib and
            // name Walls give C:\Lib\Walls.xml.
            string path = Path.Combine(_parentWindow.LibraryStorageLocationControl.comboBoxLibraryStorageLocation.Text,
                _parentWindow.LibraryStorageLocationControl.comboboxStorageName.Text + ".xml");

            // A registered library is reused only on an exact path match; otherwise a new one is
            // registered with the typed folders, made active, saved and reloaded.
            FamiliesLibraryLocation library = Settings.AvailableLibraries.Find(x => x.StorageLocation == path);
            if (library == null)
            {
                library = new FamiliesLibraryLocation(path);
                library.ExtraFilesLocation = new List<string>() { ParentWindow.ExternalFilesControl.comboBoxExternalFilesLocation.Text };
                library.FamiliesLocations = new List<string>() { ParentWindow.FamiliesReaderControl.comboBoxFamiliesLocation.Text };
                _settings.ActiveLibraryID = library.ID;
                _settings.AvailableLibraries.Add(library);
                _settingsRepository.Save(_settings);
                LoadSettings();
            }

            // Typed folders missing from the library are inserted at the front, making them the
            // first entries; folders already present keep their position, and for a new library
            // nothing is inserted.
            if (!library.FamiliesLocations.Any(x => x == ParentWindow.FamiliesReaderControl.comboBoxFamiliesLocation.Text))
            {
                library.FamiliesLocations.Insert(0, ParentWindow.FamiliesReaderControl.comboBoxFamiliesLocation.Text);
            }
            if (!library.ExtraFilesLocation.Any(x => x == ParentWindow.ExternalFilesControl.comboBoxExternalFilesLocation.Text))
            {
                library.ExtraFilesLocation.Insert(0, ParentWindow.ExternalFilesControl.comboBoxExternalFilesLocation.Text);
            }
            // The reader gets the whole settings object, the library and the Revit application;
            // RfaFilePath is checked first so an empty folder tree is reported instead of read.
            FamilyReader reader = _familyReaderFactory.Construct(Tuple.Create(_settings, library, uiApp));

            if (reader.RfaFilePath.Count == 0)
            {
                _messageService.ShowMessage("Families were not found in selected folder and in it's subfolders.");
            }
            else
            {
                reader.ReadFamilies();
            }
            // Published whether or not any families were found.
            _eventAggregator.GetEvent<FamiliesLibraryLocationCreatedEvent>()
                        .Publish(library);
        }

        private void ExecuteSynchronizeCommand(object obj)
        {
            // Publishes the active library's ID with a null replacement before the window closes
            // and the work is queued.
            _eventAggregator.GetEvent<RepositoryDeletedAndSetActiveEvent>()
                        .Publish(Tuple.Create(ActiveLibraryLocation.ID, (FamiliesLibraryLocation)null));
            _eventAggregator.GetEvent<OptionViewCloseEvent>().Publish(true);
            _asyncExecutor.Execute((uiApp) =>
            {
                bool externalFilesChanged = false;
                // A typed extra-files folder not yet in the list is put at its front and saved,
                // and the reader is told the external location changed.
                if (!ActiveLibraryLocation.ExtraFilesLocation.Any(x => x == ParentWindow.ExternalFilesControl.comboBoxExternalFilesLocation.Text))
                {
                    externalFilesChanged = true;
                    ActiveLibraryLocation.ExtraFilesLocation.Insert(0, ParentWindow.ExternalFilesControl.comboBoxExternalFilesLocation.Text);
                    _settingsRepository.Save(_settings);
                    // ActiveLibraryLocation is read again after this reload, so the reader gets
                    // whatever library the reload made active.
                    LoadSettings();
                }

                FamilyReader reader = _familyReaderForSyncFactory.Construct(Tuple.Create(_settings, ActiveLibraryLocation, uiApp));
                bool changes = false;
                // DeleteBackupsOnSynchronization comes from settings, and the third argument
                // reports whether the external folder was just added.
                reader.SynchriniseFamilies(ref changes, Settings.DeleteBackupsOnSynchronization, externalFilesChanged, true, true, true);
                _eventAggregator.GetEvent<FamiliesLibraryLocationCreatedEvent>()
                    .Publish(ActiveLibraryLocation);
                // Reopens the options window once synchronization ends.
                _eventAggregator.GetEvent<OptionViewOpenEvent>().Publish();
            });
        }

        /// <summary>
        /// Re-queries each command whose availability depends on the active library; called when
        /// the active library changes and after its file is deleted.
        /// </summary>
        private void UpdateCommandsExecution()
        {
            MakeBackupCommand.OnCanExecuteChanged();
            DeleteCommand.OnCanExecuteChanged();
            ShowEditDescriptionCommand.OnCanExecuteChanged();
            SynchronizeCommand.OnCanExecuteChanged();
        }

        private bool StorageFileExists()
        {
            // File.Exists returns false for a null path, so no active library counts as no file.
            return File.Exists(ActiveLibraryLocation?.StorageLocation);
        }
    }
}
