// Stand-in for Revit's API (Autodesk.Revit.ApplicationServices): the application's settings
// that this project's code reads and writes, kept in memory.
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        private Dictionary<string, string> _libraryPaths = new Dictionary<string, string>();

        /// <summary>Gives a copy, as Revit does: changes count only once they are set back.</summary>
        public IDictionary<string, string> GetLibraryPaths() => new Dictionary<string, string>(_libraryPaths);
        public void SetLibraryPaths(IDictionary<string, string> paths) { _libraryPaths = new Dictionary<string, string>(paths); }
    }

    public class Application
    {
        /// <summary>Opens a family or project file as a document named after the file.</summary>
        public Document OpenDocumentFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("The file does not exist.", fileName);
            var document = new Document { Title = Path.GetFileNameWithoutExtension(fileName) };
            document.ActiveView = new View(document);
            return document;
        }
    }
}
