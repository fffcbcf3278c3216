/*
 * Display data for one family. IsPNGAvailable checks the file system again on every read, so it
 * follows changes to PNGPath and files that appear or vanish.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Models.DisplayModels
{
    using TelroFen.Utilities;
    using System;

    public class FamilyDisplayModel
    {
        public Guid ID { get; set; }
        public string FamilyName { get; set; }
        public string PNGPath { get; set; }
        public string Path { get; set; }
        public bool IsPNGAvailable => InputOutputUtilities.FileExists(PNGPath);
    }
}
