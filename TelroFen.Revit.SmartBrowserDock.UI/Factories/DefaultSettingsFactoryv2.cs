/*
 * Builds a fresh BrowseSettingsv2 holding one example library. That library's storage file is
 * LibraryNameExample.xml on the Desktop, and its family and extra-file lists each hold the Desktop
 * folder. Nothing is saved, and each call returns new objects.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Factories
{
    using TelroFen.Repository.Data.Factory.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class DefaultSettingsFactoryv2 : IFactory<BrowseSettingsv2>
    {
        public BrowseSettingsv2 Construct()
        {
            var settings = new BrowseSettingsv2();
            var defaultLibrary = new FamiliesLibraryLocation(Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    "LibraryNameExample.xml"
                ));

            defaultLibrary.FamiliesLocations = new List<string>()
            {
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
            };

            defaultLibrary.ExtraFilesLocation = new List<string>()
            {
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
            };

            // ActiveLibraryID is taken from the same library that is added to AvailableLibraries
            // next, so the active ID names an entry in the list.
            settings.ActiveLibraryID = defaultLibrary.ID;
            settings.AvailableLibraries.Add(defaultLibrary);

            return settings;
        }
    }
}
