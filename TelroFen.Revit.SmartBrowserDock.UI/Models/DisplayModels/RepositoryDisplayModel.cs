/*
 * Shows a repository alongside its FamiliesLibraryLocation. Name and FullName read straight from
 * that location object, and setting FullName writes its StorageLocation, so LibrarySorageLocation
 * must be set before either is used.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Models.DisplayModels
{
    using TelroFen.Repository.Repositories.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;

    public class RepositoryDisplayModel<T>
    {
        public FamiliesLibraryLocation LibrarySorageLocation { get; set; }

        public string Name => LibrarySorageLocation.StorageName;

        public string FullName
        {
            get { return LibrarySorageLocation.StorageLocation; }
            set { LibrarySorageLocation.StorageLocation = value; }
        }

        public IRepositoryWithMaybe<T> Repository { get; set; }
    }
}
