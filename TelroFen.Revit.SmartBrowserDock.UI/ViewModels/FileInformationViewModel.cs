/*
 * Edits a plain-text description kept next to a library's index file, at the index path with its
 * extension swapped for .txt. The path comes from a function that is evaluated on each use.
 * ViewLoaded reads the file into Description; SaveCommand writes it back and closes with true;
 * CloseCommand closes with false without writing. The base view model takes the index path from
 * the first browse settings, and the multi variant takes it from the active library.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.ViewModels
{
    using TelroFen.Repository.Repositories.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using TelroFen.Revit.SmartBrowserDock.UI.Base;
    using System;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Shows and edits the description of the library's index file, kept beside it in a text file
    /// of the same name.
    /// </summary>
    public class FileInformationViewModel : ViewModelBase
    {
        private readonly Func<string> _indexPath;
        private string _description;

        public FileInformationViewModel(IRepositoryWithMaybe<BrowseSettings> settingsRepository)
            : this(() => settingsRepository.Get().Select(s => Path.Combine(s.StorageLocation, s.StorageName) + ".xml").FirstOrDefault())
        {
        }

        protected FileInformationViewModel(Func<string> indexPath)
        {
            _indexPath = indexPath;
            SaveCommand = new RelayCommand(ExecuteSaveCommand);
            CloseCommand = new RelayCommand(o => CloseView(false));
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        public RelayCommand SaveCommand { get; private set; }

        public RelayCommand CloseCommand { get; private set; }

        /// <summary>
        /// Example: C:\Lib\Families.xml gives C:\Lib\Families.txt, and a null index path gives
        /// null.
        /// </summary>
        private string DescriptionPath => Path.ChangeExtension(_indexPath(), ".txt");

        public override void ViewLoaded()
        {
            // A missing file shows as an empty description rather than failing.
            Description = File.Exists(DescriptionPath) ? File.ReadAllText(DescriptionPath) : "";
        }

        private void ExecuteSaveCommand(object obj)
        {
            // A null Description is written as an empty file.
            File.WriteAllText(DescriptionPath, Description ?? "");
            CloseView(true);
        }
    }

    /// <summary>
    /// The description of the active library's index file.
    /// </summary>
    public class FileInformationMultiViewModel : FileInformationViewModel
    {
        public FileInformationMultiViewModel(IRepository<BrowseSettingsv2> settingsRepository)
            : base(() => settingsRepository.Load().ActiveLibrary()?.StorageLocation)
        {
        }
    }
}
