/*
 * Builds a FamilyReader for synchronization from legacy BrowseSettings and the Revit
 * UIApplication, passing the 3D DWF flag and the extra files location through unchanged.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Factories
{
    using TelroFen.Repository.Data.Factory.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using TelroFen.Revit.SmartBrowser.ParameterUtils;
    using Autodesk.Revit.UI;
    using System;
    using System.IO;

    public class FamilyReaderForSyncFactory : IFactory<FamilyReader, Tuple<BrowseSettings, UIApplication>>
    {
        public FamilyReader Construct(Tuple<BrowseSettings, UIApplication> helper)
        {
            BrowseSettings s = helper.Item1;

            // The storage file is the folder plus the name plus .xml, so StorageLocation C:\Libs
            // with StorageName Main gives C:\Libs\Main.xml.
            return new FamilyReader(
                helper.Item2,
                Path.Combine(s.StorageLocation, s.StorageName) + ".xml",
                null, "", "",
                s.Create3DDwfOnSynchronization, s.ExtraFilesLocation);
        }
    }
}
