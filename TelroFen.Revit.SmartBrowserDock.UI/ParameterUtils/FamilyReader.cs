using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Model.Data;
using TelroFen.Revit.SmartBrowserDock.DataAccess;
using TelroFen.Utilities.AppDomainUtils;

namespace TelroFen.Revit.SmartBrowser.ParameterUtils
{
    /// <summary>
    /// The library index file: the families folders with their external folders, and the families.
    /// </summary>
    public class FamilyLibraryIndex
    {
        public List<RootAndExternalDir> Directories { get; set; } = new List<RootAndExternalDir>();
        public List<FamilyModel> Families { get; set; } = new List<FamilyModel>();
    }

    /// <summary>
    /// Reads the family files (.rfa) of a library's folders into its index file, writing a
    /// thumbnail (and, when asked, a 3D DWF) of each family to the extra files folder.
    /// </summary>
    public class FamilyReader
    {
        private static readonly Regex BackupName = new Regex(@"\.\d{4}\.rfa$", RegexOptions.IgnoreCase);

        private readonly UIApplication _uiApp;
        private readonly string _indexPath;
        private readonly bool _create3DDwf;
        private readonly string _extraFilesLocation;
        private readonly FamilyLibraryIndex _index;
        private readonly List<string> _familiesLocations;

        /// <param name="familiesLocation">The folder to read; null takes the folders of the existing index.</param>
        /// <param name="option1">Not used.</param>
        /// <param name="option2">Not used.</param>
        public FamilyReader(UIApplication uiApp, string indexPath, string familiesLocation, string option1, string option2, bool create3DDwf, string extraFilesLocation)
        {
            _uiApp = uiApp;
            _indexPath = indexPath;
            _create3DDwf = create3DDwf;
            _extraFilesLocation = extraFilesLocation;
            _index = (ApplicationData.DeserializeXmlFromPath(typeof(FamilyLibraryIndex), indexPath, true) as FamilyLibraryIndex) ?? new FamilyLibraryIndex();
            _familiesLocations = familiesLocation != null
                ? new List<string> { familiesLocation }
                : _index.Directories.Select(d => d.Root).ToList();
            RfaFilePath = FindFamilyFiles(false);
        }

        /// <summary>The family files of the folders and their subfolders, without Revit's backups.</summary>
        public List<string> RfaFilePath { get; }

        /// <summary>Writes a new index of all family files.</summary>
        public void ReadFamilies()
        {
            _index.Families = RfaFilePath.Select(ReadFamily).ToList();
            SaveIndex();
        }

        /// <summary>
        /// Brings the index in line with the folders: new files are added, vanished ones dropped;
        /// a changed external folder gets the thumbnails of all families. Optionally deletes
        /// Revit's numbered backups. changed tells whether the list of families changed.
        /// </summary>
        public void SynchriniseFamilies(ref bool changed, bool deleteBackups, bool externalFilesChanged, bool option1, bool option2, bool option3)
        {
            if (deleteBackups)
                FindFamilyFiles(true).ForEach(File.Delete);

            var kept = _index.Families.Where(f => RfaFilePath.Contains(f.Path)).ToList();
            var added = RfaFilePath.Where(p => !kept.Any(f => f.Path == p)).ToList();
            changed = added.Count > 0 || kept.Count != _index.Families.Count;

            if (externalFilesChanged)
                kept = kept.Select(f => ReadFamily(f.Path)).ToList();
            _index.Families = kept.Concat(added.Select(ReadFamily)).ToList();
            SaveIndex();
        }

        private List<string> FindFamilyFiles(bool backups)
        {
            return _familiesLocations
                .Where(Directory.Exists)
                .SelectMany(d => Directory.GetFiles(d, "*.rfa", SearchOption.AllDirectories))
                .Where(p => BackupName.IsMatch(p) == backups)
                .ToList();
        }

        private FamilyModel ReadFamily(string path)
        {
            Document doc = _uiApp.Application.OpenDocumentFile(path);
            var family = new FamilyModel { ID = System.Guid.NewGuid(), FamilyName = doc.Title, Path = path };
            if (Directory.Exists(_extraFilesLocation))
            {
                string target = Path.Combine(_extraFilesLocation, doc.Title);
                doc.ExportImage(new ImageExportOptions { FilePath = target, HLRandWFViewsFileType = ImageFileType.PNG });
                family.PNGPath = target + ".png";
                if (_create3DDwf)
                {
                    var views = new ViewSet();
                    views.Insert(doc.ActiveView);
                    doc.Export(_extraFilesLocation, doc.Title, views, new DWFExportOptions());
                }
            }
            doc.Close(false);
            return family;
        }

        private void SaveIndex()
        {
            var roots = _familiesLocations.Select(r => new RootAndExternalDir
            {
                Root = r,
                External = _extraFilesLocation ?? _index.Directories.FirstOrDefault(d => d.Root == r)?.External
            });
            _index.Directories = roots.ToList();
            ApplicationData.SerializeXmlWithPath(_index, _indexPath);
        }
    }
}
