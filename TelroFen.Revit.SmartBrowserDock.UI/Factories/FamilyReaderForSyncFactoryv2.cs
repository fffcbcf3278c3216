/*
 * Builds a FamilyReader for synchronization from a FamiliesLibraryLocation and the Revit
 * UIApplication; the BrowseSettingsv2 in the tuple is not read.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Factories
{
    using TelroFen.Repository.Data.Factory.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using TelroFen.Revit.SmartBrowser.ParameterUtils;
    using Autodesk.Revit.UI;
    using System;
    using System.Linq;

    public class FamilyReaderForSyncFactoryv2 : IFactory<FamilyReader, Tuple<BrowseSettingsv2, FamiliesLibraryLocation, UIApplication>>
    {
        public FamilyReader Construct(Tuple<BrowseSettingsv2, FamiliesLibraryLocation, UIApplication> helper)
        {
            FamiliesLibraryLocation l = helper.Item2;

            // StorageLocation is passed as the full file path with no .xml appended, and the 3D
            // DWF flag is fixed at false. Only the first extra files location is used, or null
            // when the list is empty.
            return new FamilyReader(
                helper.Item3, 
                l.StorageLocation,
                null, "", "",
                false,
                l.ExtraFilesLocation.FirstOrDefault());
        }
    }
}
