/*
 * Tests the static ConfigAppDomain values and the ApplicationData file, folder, XML and
 * library-path helpers. Both test classes sit in one xUnit collection, so xUnit runs them one at a
 * time while they share process-wide values. InitAppDomain_stores_its_settings puts back the
 * product values it overwrites, and SampleSettings is the plain type used for the XML round trip.
 */
using System.Collections.Generic;
using System.IO;
using Ac.Products;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using TelroFen.Utilities.AppDomainUtils;
using Xunit;

namespace TelroFen.Tests
{
    public class SampleSettings
    {
        public string Name { get; set; }
        public List<int> Values { get; set; }
    }

    /// <summary>Part 006. Both classes share the AppDomain's values, so they run one after another.</summary>
    [Collection("AppDomain")]
    public class ConfigAppDomainTests
    {
        [Fact]
        public void Values_are_read_back_with_defaults_when_unset()
        {
            // A key that was never set gives back the default passed in.
            Assert.Equal("fallback", ConfigAppDomain.GetValue("Tests.Unset", "fallback"));
            Assert.Equal("tools4revit", ConfigAppDomain.GetComponentName());
            ConfigAppDomain.SetComponentLibaryPath(@"C:\Lib");
            Assert.Equal(@"C:\Lib", ConfigAppDomain.GetComponentLibaryPath());

            // A blank language is expected to give "en", not the "de" passed as the default.
            ConfigAppDomain.SetDesiredLanguage(" ");
            Assert.Equal("en", ConfigAppDomain.GetDesiredLanguage("de"));
        }

        [Fact]
        public void InitAppDomain_stores_its_settings()
        {
            ConfigAppDomain.SetActiveFunction("Mapping");
            // Called after SetActiveFunction, so the empty active function asserted below shows
            // that InitAppDomain clears it.
            ConfigAppDomain.InitAppDomain("de", "Product", "Tool", "http://help.example/", "Display");
            try
            {
                Assert.Equal("http://help.example/", ConfigAppDomain.GetHelpUrl());
                Assert.Equal("Product", ConfigAppDomain.GetValue("ApplicationData_ProductA41", ""));
                Assert.Equal("Tool", ConfigAppDomain.GetValue("ApplicationData_SubProductA41", ""));
                Assert.Equal("Display", ConfigAppDomain.GetComponentDisplayName());
                Assert.Equal("", ConfigAppDomain.GetActiveFunction());
            }
            finally
            {
                // Restores these two values so tests that run later see the same product values.
                ConfigAppDomain.SetValue("ApplicationData_ProductA41", "TestProduct");
                ConfigAppDomain.SetValue("ApplicationData_SubProductA41", "TestTool");
            }
        }

        [Fact]
        public void GetHelpAdress_finds_the_url_stored_under_the_components_AppGuid()
        {
            var component = new Component();
            // A component with no AppGuid parameter gives an empty string.
            Assert.Equal("", ConfigAppDomain.GetHelpAdress(component));

            component.Parameters.Add(new Parameter { Key = "AppGuid", Value = "1234" });
            // The key is the AppGuid value followed by "HelpUrl".
            ConfigAppDomain.SetValue("1234HelpUrl", "http://help.example/mapping");
            Assert.Equal("http://help.example/mapping", ConfigAppDomain.GetHelpAdress(component));
        }
    }

    [Collection("AppDomain")]
    public class ApplicationDataTests
    {
        /// <summary>
        /// Turns backslashes into slashes, so a path given with Windows separators compares equal
        /// where '/' is the separator.
        /// </summary>
        private static string Unix(string path) => path.Replace('\\', '/');

        [Fact]
        public void GetFileName_deletes_or_indexes_an_existing_file()
        {
            // With no file present, None returns the path under the tool folder, with the
            // backslash in the name treated as a folder separator.
            string path = ApplicationData.GetFileName(@"logs\run.txt", ApplicationData.FileExistsAction.None);
            Assert.Equal(Path.Combine(ApplicationData.GetApplicationDataAndToolFolder(), "logs", "run.txt"), Unix(path));
            File.WriteAllText(path, "old");

            Assert.Equal(path, ApplicationData.GetFileName(@"logs\run.txt", ApplicationData.FileExistsAction.None));
            Assert.True(File.Exists(path));
            // AddIndex puts a number before the extension: run.txt existing gives run1.txt, and
            // with run1.txt existing too it gives run2.txt.
            Assert.EndsWith("run1.txt", ApplicationData.GetFileName(@"logs\run.txt", ApplicationData.FileExistsAction.AddIndex));

            File.WriteAllText(Unix(path).Replace("run.txt", "run1.txt"), "old");
            Assert.EndsWith("run2.txt", ApplicationData.GetFileName(@"logs\run.txt", ApplicationData.FileExistsAction.AddIndex));

            // The bool overload with true deletes the existing file and returns the same path.
            Assert.Equal(path, ApplicationData.GetFileName(@"logs\run.txt", true));
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void Folder_helpers_create_what_they_promise()
        {
            string folder = ApplicationData.GetFolderInApplicationDataAndToolFolder("cache");
            Assert.True(Directory.Exists(folder));
            // Passing false only names the folder and does not create it.
            Assert.False(Directory.Exists(ApplicationData.GetFolderInApplicationDataAndToolFolder("none", false)));

            string root = TestEnvironment.NewFolder();
            // Both nested levels are created under the given root.
            string nested = ApplicationData.GetFolderNameInFolder(@"a\b", root, ApplicationData.FileExistsAction.None);
            Assert.True(Directory.Exists(Path.Combine(root, "a", "b")));
            Assert.True(Directory.Exists(nested));
        }

        [Fact]
        public void SerializeXml_round_trips_and_a_missing_file_gives_null()
        {
            ApplicationData.SerializeXml(new SampleSettings { Name = "grid", Values = new List<int> { 1, 2 } }, "settings.xml");

            var read = (SampleSettings)ApplicationData.DeserializeXml(typeof(SampleSettings), "settings.xml");
            Assert.Equal("grid", read.Name);
            Assert.Equal(new[] { 1, 2 }, read.Values);
            Assert.Null(ApplicationData.DeserializeXml(typeof(SampleSettings), "missing.xml"));

            File.WriteAllText(ApplicationData.GetFilePath("broken.xml"), "<Other/>");
            // A file whose root element does not fit the type gives null when the last argument is
            // true.
            Assert.Null(ApplicationData.DeserializeXml(typeof(SampleSettings), "broken.xml", true));
            Assert.Null(ApplicationData.DeserializeXmlFromPath(typeof(SampleSettings), ApplicationData.GetFilePath("broken.xml"), true));
        }

        [Fact]
        public void Write_permission_check_probes_the_folder()
        {
            Assert.True(ApplicationData.CheckWritePermissionsInApplicationDataFolder());
            string folder = TestEnvironment.NewFolder();
            Assert.True(ApplicationData.CheckWritePermissionsInApplicationDataFolder(folder));
            // The probe leaves no file behind in the folder.
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void Library_paths_keep_one_prefixed_entry_per_name()
        {
            var app = new UIControlledApplication(new ControlledApplication());
            app.ControlledApplication.SetLibraryPaths(new Dictionary<string, string> { { "Pipes", "/old" }, { "T4R Pipes", "/older" }, { "Other", "/other" } });

            // Setting Pipes replaces both the plain entry and the T4R-prefixed one with a single
            // T4B-prefixed entry, and Other is untouched.
            ApplicationData.SetLibraryPaths(app, "Pipes", "/new");
            Assert.Equal(new Dictionary<string, string> { { "Other", "/other" }, { "T4B Pipes", "/new" } }, app.ControlledApplication.GetLibraryPaths());

            // Removing by the plain name also removes the prefixed entry.
            ApplicationData.RemoveFromLibraryPath(app, "Pipes");
            Assert.Equal(new Dictionary<string, string> { { "Other", "/other" } }, app.ControlledApplication.GetLibraryPaths());
        }
    }
}
