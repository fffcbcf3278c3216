/*
 * Returns the first BrowseSettings found in the given repository and creates one only when the
 * repository yields none. The default points StorageLocation at the current user's Desktop folder
 * and leaves the name and the other locations empty.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Factories
{
    using TelroFen.Repository.Data.Factory.Interfaces;
    using TelroFen.Repository.Repositories.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using System;
    using System.Linq;

    public class DefaultSettingsFactory : IFactory<BrowseSettings, IRepositoryWithMaybe<BrowseSettings>>
    {
        public BrowseSettings Construct(IRepositoryWithMaybe<BrowseSettings> settingsRepository)
        {
            var s = settingsRepository.Get().FirstOrDefault();

            if (s == null)
            {
                s = new BrowseSettings();
                s.StorageLocation = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                s.ExtraFilesLocation = "";
                s.StorageName = "";
                s.FamiliesLocation = "";
                // Saving the new default means a later Construct on the same repository gets this
                // record back instead of making another one.
                settingsRepository.Save(s);
            }

            return s;
        }
    }
}
