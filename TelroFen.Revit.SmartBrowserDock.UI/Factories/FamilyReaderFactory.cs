/*
 * Builds a FamilyReader from the browse settings and the Revit application, pointing it at the
 * library's index file and at the families folder.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Factories
{
    using TelroFen.Repository.Data.Factory.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using TelroFen.Revit.SmartBrowser.ParameterUtils;
    using Autodesk.Revit.UI;
    using System;
    using System.IO;

    public class FamilyReaderFactory : IFactory<FamilyReader, Tuple<BrowseSettings, UIApplication>>
    {
        /// <summary>
        /// Like the synchronisation factory, but the reader scans the chosen families folder.
        /// </summary>
        public FamilyReader Construct(Tuple<BrowseSettings, UIApplication> helper)
        {
            BrowseSettings s = helper.Item1;

            // The index path is the storage folder joined with the storage name, plus .xml: C:\Lib
            // and Families give C:\Lib\Families.xml.
            return new FamilyReader(
                helper.Item2,
                Path.Combine(s.StorageLocation, s.StorageName) + ".xml",
                s.FamiliesLocation, "", "",
                s.Create3DDwfOnSynchronization, s.ExtraFilesLocation);
        }
    }
}
