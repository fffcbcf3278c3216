/*
 * Exposes BrowseSettings to bindings: each property reads and writes the model directly and raises
 * PropertyChanged. Only StorageLocation is tracked, so callers can ask whether the storage folder
 * was changed and then call AcceptChanges to reset the flag.
 */
using System.IO;
using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
using TelroFen.Revit.SmartBrowserDock.UI.Base;

namespace TelroFen.Revit.SmartBrowserDock.UI.Wrappers
{
    /// <summary>
    /// Edits the settings with change notification, and remembers whether the storage folder
    /// changed since the last AcceptChanges.
    /// </summary>
    public class BrowseSettingsWrapper : ViewModelBase
    {
        public BrowseSettingsWrapper(BrowseSettings model)
        {
            Model = model;
        }

        public BrowseSettings Model { get; }

        /// <summary>
        /// Stays true once a different folder has been set, even if the old one is set back later.
        /// </summary>
        public bool IsStorageLocationChanged { get; private set; }

        /// <summary>
        /// Read fresh on each access: C:\Lib and Families give C:\Lib\Families. Path.Combine throws
        /// if either part is null.
        /// </summary>
        public string FullNameWithoutExtension => Path.Combine(StorageLocation, StorageName);

        public string StorageLocation
        {
            get { return Model.StorageLocation; }
            set
            {
                // The comparison is ordinal, so setting the same text changes nothing, but C:\Lib
                // and c:\lib count as different.
                if (Model.StorageLocation == value) return;
                Model.StorageLocation = value;
                IsStorageLocationChanged = true;
                OnPropertyChanged();
            }
        }

        public string StorageName
        {
            get { return Model.StorageName; }
            // Unlike StorageLocation, these setters write and notify even when the value is
            // unchanged.
            set { Model.StorageName = value; OnPropertyChanged(); }
        }

        public string FamiliesLocation
        {
            get { return Model.FamiliesLocation; }
            set { Model.FamiliesLocation = value; OnPropertyChanged(); }
        }

        public string ExtraFilesLocation
        {
            get { return Model.ExtraFilesLocation; }
            set { Model.ExtraFilesLocation = value; OnPropertyChanged(); }
        }

        public bool Create3DDwfOnSynchronization
        {
            get { return Model.Create3DDwfOnSynchronization; }
            set { Model.Create3DDwfOnSynchronization = value; OnPropertyChanged(); }
        }

        public bool DeleteBackupsOnSynchronization
        {
            get { return Model.DeleteBackupsOnSynchronization; }
            set { Model.DeleteBackupsOnSynchronization = value; OnPropertyChanged(); }
        }

        public void AcceptChanges()
        {
            IsStorageLocationChanged = false;
        }
    }
}
