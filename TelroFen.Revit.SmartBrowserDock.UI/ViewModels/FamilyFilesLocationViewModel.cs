/*
 * Lets the user choose the folder for extra family files. It wraps the first stored browse
 * settings, and a folder dialog writes the chosen path to ExtraFilesLocation.
 * FamilyCreationViewModel checks that same setting before reading and asks whether to continue if
 * the folder is missing.
 */
using TelroFen.Revit.SmartBrowserDock.UI.Base;
using TelroFen.Revit.SmartBrowserDock.UI.Wrappers;
using System.Linq;
using TelroFen.Repository.Repositories.Interfaces;
using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
using System.Windows.Forms;

namespace TelroFen.Revit.SmartBrowserDock.UI.ViewModels
{
    public class FamilyFilesLocationViewModel : ViewModelBase
    {
        private IRepositoryWithMaybe<BrowseSettings> _settingsRepository;
        private BrowseSettingsWrapper _settings;

        public FamilyFilesLocationViewModel(IRepositoryWithMaybe<BrowseSettings> settingsRepository)
        {
            _settingsRepository = settingsRepository;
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
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Cancelling the dialog leaves ExtraFilesLocation unchanged.
                Settings.ExtraFilesLocation = dialog.SelectedPath;
            }
        }

        private void Initialize()
        {
            // Commands are created before settings load. BrowseCommand only touches Settings when
            // it runs, so the order is harmless.
            InitializeCommands();
            LoadSettings();
        }

        private void InitializeCommands()
        {
            BrowseCommand = new RelayCommand(this.ExecuteBrowseCommand);
        }

        private void LoadSettings()
        {
            // If the repository is empty, FirstOrDefault gives null and that null is passed to the
            // wrapper constructor. FamilyCreationViewModel instead leaves Settings null in that
            // case.
            Settings = new BrowseSettingsWrapper(_settingsRepository.Get().FirstOrDefault());
        }
    }
}
