namespace TelroFen.Revit.SmartBrowserDock.UI.Factories
{
    using TelroFen.Repository.Data.Factory.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using TelroFen.Revit.SmartBrowser.ParameterUtils;
    using Autodesk.Revit.UI;
    using System;
    using System.Linq;

    public class FamilyReaderFactoryv2 : IFactory<FamilyReader, Tuple<BrowseSettingsv2, FamiliesLibraryLocation, UIApplication>>
    {
        /// <summary>
        /// Like the synchronisation factory, but the reader scans the library's first families
        /// folder, where the options dialog puts the chosen one.
        /// </summary>
        public FamilyReader Construct(Tuple<BrowseSettingsv2, FamiliesLibraryLocation, UIApplication> helper)
        {
            FamiliesLibraryLocation l = helper.Item2;

            return new FamilyReader(
                helper.Item3,
                l.StorageLocation,
                l.FamiliesLocations.FirstOrDefault(), "", "",
                false,
                l.ExtraFilesLocation.FirstOrDefault());
        }
    }
}
