using System;
using System.IO;
using Autodesk.Revit.UI;

namespace TelroFen.Revit.SmartBrowserDock.Common
{
    /// <summary>Copies and deletes one file.</summary>
    public class FileManager
    {
        private readonly FileInfo _file;

        public FileManager(FileInfo file)
        {
            _file = file;
        }

        /// <summary>
        /// Copies the file beside itself under the prefixed name (with a number after the prefix
        /// when that name is taken). Gives the copy's path, or null when the copy failed.
        /// </summary>
        public string MakeCopy(string prefix)
        {
            try
            {
                string copy = Path.Combine(_file.DirectoryName, prefix + _file.Name);
                for (int i = 1; File.Exists(copy); i++)
                    copy = Path.Combine(_file.DirectoryName, prefix + i + "_" + _file.Name);
                _file.CopyTo(copy);
                return copy;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Deletes the file; gives whether it is gone.</summary>
        public bool Delete()
        {
            try
            {
                _file.Delete();
            }
            catch (Exception)
            {
            }
            return !File.Exists(_file.FullName);
        }
    }
}

namespace TelroFen.Revit.SmartBrowserDock.Common.Executer
{
    /// <summary>Runs an action later, in Revit's API context.</summary>
    public interface IAsyncExecutor
    {
        void Execute(Action<UIApplication> action);
    }
}

namespace TelroFen.Revit.SmartBrowserDock.Common.Messaging
{
    /// <summary>Shows messages to the user.</summary>
    public interface IMessenger
    {
        void ShowMessage(string message);

        /// <summary>Gives true when the user answers yes.</summary>
        bool ShowYesNoMessage(string message);
    }
}

namespace TelroFen.Revit.SmartBrowserDock.UI.Mapping.DisplayMapping
{
    /// <summary>Maps a model to the form a view shows.</summary>
    public interface IModelDisplayMapper<TModel, TDisplay>
    {
        TDisplay Map(TModel model);
    }
}
