using System.Collections.Generic;
using System.IO;
using TelroFen.Repository.Repositories.Interfaces;
using TelroFen.Utilities.AppDomainUtils;

namespace TelroFen.Revit.SmartBrowserDock.DataAccess
{
    /// <summary>A families folder of a library and the folder of its thumbnails and 3D DWF files.</summary>
    public class RootAndExternalDir
    {
        public string Root { get; set; }
        public string External { get; set; }
    }
}

namespace TelroFen.Revit.SmartBrowserDock.DataAccess.Repositories
{
    /// <summary>The files of one extension in one folder (the library index files).</summary>
    public class FilesRepository : IRepositoryWithMaybe<string>
    {
        private readonly string _folder;
        private readonly string _extension;

        public FilesRepository(string folder, string extension)
        {
            _folder = folder;
            _extension = extension;
        }

        public IList<string> Get()
        {
            return Directory.Exists(_folder) ? Directory.GetFiles(_folder, "*" + _extension) : new string[0];
        }

        /// <summary>Creates an empty file of that name in the folder when there is none.</summary>
        public void Save(string item)
        {
            string path = Path.Combine(_folder, Path.GetFileNameWithoutExtension(item) + _extension);
            if (!File.Exists(path))
                File.Create(path).Dispose();
        }
    }
}

namespace TelroFen.Revit.SmartBrowserDock.DataAccess.XmlReaders
{
    using TelroFen.Revit.SmartBrowser.ParameterUtils;

    /// <summary>Reads the families folders and their external folders from a library index.</summary>
    public class XmlRootAndExternalFoldersReader
    {
        private readonly string _indexPath;

        public XmlRootAndExternalFoldersReader(string indexPath)
        {
            _indexPath = indexPath;
        }

        /// <summary>Gives null when the file is no library index.</summary>
        public List<RootAndExternalDir> Deserialize()
        {
            try
            {
                var index = ApplicationData.DeserializeXmlFromPath(typeof(FamilyLibraryIndex), _indexPath, true) as FamilyLibraryIndex;
                return index?.Directories;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
