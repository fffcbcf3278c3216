using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings
{
    /// <summary>
    /// Settings of the single library browser: the index file is StorageLocation\StorageName.xml.
    /// </summary>
    public class BrowseSettings
    {
        public string StorageLocation { get; set; }
        public string StorageName { get; set; }
        public string FamiliesLocation { get; set; }
        public string ExtraFilesLocation { get; set; }
        public bool Create3DDwfOnSynchronization { get; set; }
        public bool DeleteBackupsOnSynchronization { get; set; }
    }

    /// <summary>
    /// Settings of the multi library browser: the known libraries and the active one.
    /// </summary>
    public class BrowseSettingsv2
    {
        public List<FamiliesLibraryLocation> AvailableLibraries { get; set; } = new List<FamiliesLibraryLocation>();
        public string ActiveLibraryID { get; set; }
        public bool DeleteBackupsOnSynchronization { get; set; }

        public FamiliesLibraryLocation ActiveLibrary()
        {
            return AvailableLibraries.Find(x => x.ID == ActiveLibraryID);
        }
    }

    /// <summary>
    /// One library: its index file, the folders its families come from and the folders of their
    /// thumbnails and 3D DWF files.
    /// </summary>
    public class FamiliesLibraryLocation
    {
        /// <summary>For XML reading: ID and StorageLocation then come from the file.</summary>
        public FamiliesLibraryLocation() { }

        public FamiliesLibraryLocation(string indexPath)
        {
            ID = Guid.NewGuid().ToString();
            StorageLocation = indexPath;
        }

        public string ID { get; set; }

        /// <summary>The full path of the index file.</summary>
        public string StorageLocation { get; set; }

        public string StorageName => Path.GetFileNameWithoutExtension(StorageLocation);

        public string StorageDirectory => Path.GetDirectoryName(StorageLocation);

        public List<string> FamiliesLocations { get; set; } = new List<string>();

        public List<string> ExtraFilesLocation { get; set; } = new List<string>();
    }

    /// <summary>
    /// The libraries whose index files lie in one folder.
    /// </summary>
    public class GroupedStorageLocation
    {
        public string StorageLocation { get; set; }

        public List<FamiliesLibraryLocation> Libraries { get; set; }

        public static List<GroupedStorageLocation> Construct(List<FamiliesLibraryLocation> libraries)
        {
            return libraries
                .GroupBy(l => l.StorageDirectory)
                .Select(g => new GroupedStorageLocation { StorageLocation = g.Key, Libraries = g.ToList() })
                .ToList();
        }
    }
}
