/*
 * Tests the options dialogs' view models against a real temporary folder, using an in-memory
 * settings repository, the inline executor and the recording messenger. The constructor stores
 * default settings, then points them at the temporary root with storage name Main and creates the
 * families and extra subfolders. Helpers write placeholder family files and read back the Main.xml
 * index that the view models write. The tests subscribe to Prism events to check what each view
 * model announces: repositories created or deleted, option views closed and opened, and a
 * repository changed when the storage folder moves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prism.Events;
using TelroFen.Repository.Repositories.Interfaces;
using TelroFen.Revit.SmartBrowser.ParameterUtils;
using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
using TelroFen.Revit.SmartBrowserDock.DataAccess.XmlReaders;
using TelroFen.Revit.SmartBrowserDock.UI.Events;
using TelroFen.Revit.SmartBrowserDock.UI.Factories;
using TelroFen.Revit.SmartBrowserDock.UI.ViewModels;
using TelroFen.Utilities.AppDomainUtils;
using Xunit;

namespace TelroFen.Tests
{
    /// <summary>Part 004: the options dialogs' view models, joined as the dock joins them.</summary>
    public class SmartBrowserOptionsTests
    {
        private readonly EventAggregator _events = new EventAggregator();
        private readonly RecordingMessenger _messenger = new RecordingMessenger();
        private readonly MemoryRepository<BrowseSettings> _settings = new MemoryRepository<BrowseSettings>();
        private readonly string _root = TestEnvironment.NewFolder();
        /// <summary>
        /// Construct returns the instance held in _settings, as the last test checks, so the
        /// changes made to _stored reach every view model that reads _settings.
        /// </summary>
        private readonly BrowseSettings _stored;

        public SmartBrowserOptionsTests()
        {
            _stored = new DefaultSettingsFactory().Construct(_settings);
            _stored.StorageLocation = _root;
            _stored.StorageName = "Main";
            _stored.FamiliesLocation = Folder("families");
            _stored.ExtraFilesLocation = Folder("extra");
        }

        /// <summary>
        /// The index path is StorageLocation joined with StorageName plus ".xml".
        /// </summary>
        private string Index => Path.Combine(_root, "Main.xml");

        private string Folder(string name) => Directory.CreateDirectory(Path.Combine(_root, name)).FullName;

        /// <summary>
        /// Writes placeholder text under FamiliesLocation, creating any subfolder, and returns the
        /// full path the index should record.
        /// </summary>
        private string Family(string relativePath)
        {
            string path = Path.Combine(_stored.FamiliesLocation, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "family");
            return path;
        }


        private FamilyLibraryIndex ReadIndex() => (FamilyLibraryIndex)ApplicationData.DeserializeXmlFromPath(typeof(FamilyLibraryIndex), Index);

        private StorageLocationViewModel StorageViewModel() =>
            new StorageLocationViewModel(_events, new FileInformationViewModel(_settings), _settings, _messenger);

        private FamilyCreationViewModel CreationViewModel() =>
            new FamilyCreationViewModel(_events, _settings, new FamilyReaderFactory(), new FilesRepositoryFactory(), new InlineExecutor(), _messenger);

        [Fact]
        public void Storage_backup_delete_and_choosing_an_index()
        {
            var vm = StorageViewModel();
            var created = new List<string>();
            var deleted = new List<string>();
            _events.GetEvent<RepositoryCreatedEvent>().Subscribe(created.Add);
            _events.GetEvent<RepositoryDeletedEvent>().Subscribe(deleted.Add);
            // No Main.xml exists yet, so there is nothing to back up.
            Assert.False(vm.MakeBackupCommand.CanExecute(null));

            File.WriteAllText(Path.Combine(_root, "Other.xml"), "<index/>");
            int changes = 0;
            vm.DeleteCommand.CanExecuteChanged += (s, e) => changes++;
            // Switching to a name whose index file exists raises CanExecuteChanged exactly once
            // and enables backup.
            vm.Settings.StorageName = "Other";
            Assert.Equal(1, changes);
            Assert.True(vm.MakeBackupCommand.CanExecute(null));

            vm.MakeBackupCommand.Execute(null);
            // The backup is written beside the index with "BackUp_" before its name.
            string backup = Path.Combine(_root, "BackUp_Other.xml");
            Assert.Equal(new[] { backup }, created);
            Assert.True(File.Exists(backup));
            Assert.Equal("Backup was successfully made.", _messenger.Messages.Last());

            // A No answer to the confirmation leaves the file in place.
            _messenger.Answer = false;
            vm.DeleteCommand.Execute(null);
            Assert.True(File.Exists(Path.Combine(_root, "Other.xml")));

            _messenger.Answer = true;
            vm.DeleteCommand.Execute(null);
            Assert.False(File.Exists(Path.Combine(_root, "Other.xml")));
            // The deleted event carries the index path without its .xml extension.
            Assert.Equal(new[] { Path.Combine(_root, "Other") }, deleted);
            // Once the index is gone, backup, delete and description editing are all disabled.
            Assert.False(vm.MakeBackupCommand.CanExecute(null) || vm.DeleteCommand.CanExecute(null) || vm.ShowEditDescriptionCommand.CanExecute(null));
        }

        [Fact]
        public void Reading_families_writes_the_index_with_thumbnails()
        {
            var closed = new List<bool>();
            var created = new List<string>();
            _events.GetEvent<OptionViewCloseEvent>().Subscribe(closed.Add);
            _events.GetEvent<RepositoryCreatedEvent>().Subscribe(created.Add);
            string door = Family("Door.rfa"), window = Family(Path.Combine("sub", "Window.rfa"));
            var vm = CreationViewModel();

            Assert.True(vm.ReadFamiliesCommand.CanExecute(null));
            // The inline executor runs the work before Execute returns, so the index can be read
            // straight away.
            vm.ReadFamiliesCommand.Execute(null);

            FamilyLibraryIndex index = ReadIndex();
            // Paths are sorted because the order in which folders are read is not asserted.
            Assert.Equal(new[] { door, window }, index.Families.Select(f => f.Path).OrderBy(p => p));
            Assert.Equal(new[] { "Door", "Window" }, index.Families.Select(f => f.FamilyName).OrderBy(n => n));
            // Every family gets a thumbnail file inside the extra-files folder.
            Assert.All(index.Families, f => Assert.True(File.Exists(f.PNGPath) && f.PNGPath.StartsWith(_stored.ExtraFilesLocation)));
            var roots = new XmlRootAndExternalFoldersReader(Index).Deserialize();
            Assert.Equal(_stored.FamiliesLocation, roots.Single().Root);
            Assert.Equal(_stored.ExtraFilesLocation, roots.Single().External);
            Assert.Equal(new[] { true }, closed);
            // The created event names the index without its extension, and the view is closed once
            // with true.
            Assert.Equal(new[] { Path.Combine(_root, "Main") }, created);
        }

        [Fact]
        public void Reading_an_empty_folder_says_so_and_a_missing_extra_folder_asks_first()
        {
            var vm = CreationViewModel();
            // An empty families folder gives one message and writes no index.
            vm.ReadFamiliesCommand.Execute(null);
            Assert.Equal("Families were not found in selected folder and in it's subfolders.", _messenger.Messages.Single());
            Assert.False(File.Exists(Index));

            Family("Door.rfa");
            // With a missing extra folder and a No answer, a question is asked and nothing is
            // written; an empty path asks the same question.
            vm.Settings.ExtraFilesLocation = Path.Combine(_root, "missing");
            _messenger.Answer = false;
            vm.ReadFamiliesCommand.Execute(null);
            Assert.Equal(2, _messenger.Messages.Count);
            vm.Settings.ExtraFilesLocation = "";
            vm.ReadFamiliesCommand.Execute(null);
            Assert.Equal(_messenger.Messages[1], _messenger.Messages[2]);
            Assert.False(File.Exists(Index));

            _messenger.Answer = true;
            vm.ReadFamiliesCommand.Execute(null);
            // After a Yes answer the index is written, but the family has no thumbnail path.
            Assert.Null(ReadIndex().Families.Single().PNGPath);
        }

        [Fact]
        public void Synchronising_follows_the_folder_and_deletes_backups_only_when_set()
        {
            // Door.0001.rfa stands as a backup copy of Door.rfa; the index read here is what
            // synchronising starts from.
            string door = Family("Door.rfa"), window = Family("Window.rfa"), backup = Family("Door.0001.rfa");
            CreationViewModel().ReadFamiliesCommand.Execute(null);
            var order = new List<string>();
            _events.GetEvent<OptionViewCloseEvent>().Subscribe(b => order.Add("close"));
            _events.GetEvent<OptionViewOpenEvent>().Subscribe(() => order.Add("open"));
            var vm = new SynchronizationViewModel(_events, _settings, new FamilyReaderForSyncFactory(), new InlineExecutor());

            File.Delete(window);
            string lamp = Family(Path.Combine("sub", "Lamp.rfa"));
            vm.SynchronizeCommand.Execute(null);
            // Synchronising drops the deleted Window and adds the new Lamp in a subfolder, while
            // the backup file stays.
            Assert.Equal(new[] { door, lamp }, ReadIndex().Families.Select(f => f.Path).OrderBy(p => p));
            Assert.True(File.Exists(backup));
            // The options view is closed before the work and opened again after it.
            Assert.Equal(new[] { "close", "open" }, order);

            vm.Settings.DeleteBackupsOnSynchronization = true;
            vm.SynchronizeCommand.Execute(null);
            // With the setting on, the backup is deleted while the family file itself is kept.
            Assert.False(File.Exists(backup));
            Assert.True(File.Exists(door));

            // With no settings stored there is nothing to synchronise.
            Assert.False(new SynchronizationViewModel(_events, new MemoryRepository<BrowseSettings>(), new FamilyReaderForSyncFactory(), new InlineExecutor()).SynchronizeCommand.CanExecute(null));
        }

        [Fact]
        public void Closing_saves_the_settings_and_announces_a_moved_storage_folder()
        {
            var changed = new List<IRepositoryWithMaybe<string>>();
            _events.GetEvent<RepositoryChangedEvent>().Subscribe(changed.Add);
            var storage = StorageViewModel();
            var vm = new OptionsMainViewModel(storage, CreationViewModel(), new FamilyFilesLocationViewModel(_settings),
                new SynchronizationViewModel(_events, _settings, new FamilyReaderForSyncFactory(), new InlineExecutor()),
                _settings, new FilesRepositoryFactory(), _events);
            // The baseline counts the save that Construct made in the constructor.
            int saves = _settings.Saves;

            vm.CloseCommand.Execute(null);
            // Closing saves once, and with the folder unchanged nothing is announced.
            Assert.Equal(saves + 1, _settings.Saves);
            Assert.Empty(changed);

            string moved = Folder("moved");
            File.WriteAllText(Path.Combine(moved, "Moved.xml"), "<index/>");
            storage.Settings.StorageLocation = moved;
            vm.CloseCommand.Execute(null);
            // The changed repository lists the index files found in the new folder, and the stored
            // settings now point there.
            Assert.Equal(new[] { Path.Combine(moved, "Moved.xml") }, changed.Single().Get());
            Assert.Equal(moved, _settings.Get().Single().StorageLocation);

            // A further close with the folder unchanged since the last one announces nothing new.
            vm.CloseCommand.Execute(null);
            Assert.Single(changed);
        }

        [Fact]
        public void Default_settings_are_stored_only_when_none_are()
        {
            var repository = new MemoryRepository<BrowseSettings>();
            BrowseSettings first = new DefaultSettingsFactory().Construct(repository);
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), first.StorageLocation);
            // A second Construct returns the stored settings and does not save again, so Saves
            // stays 1.
            Assert.Same(first, new DefaultSettingsFactory().Construct(repository));
            Assert.Equal(1, repository.Saves);

            BrowseSettingsv2 v2 = new DefaultSettingsFactoryv2().Construct();
            Assert.Equal("LibraryNameExample", v2.ActiveLibrary().StorageName);
            Assert.Single(v2.AvailableLibraries);

            string path = Path.Combine(_root, "v2.xml");
            // Round-trips the v2 settings through an XML file and compares the active library's
            // locations.
            ApplicationData.SerializeXmlWithPath(v2, path);
            FamiliesLibraryLocation read = ((BrowseSettingsv2)ApplicationData.DeserializeXmlFromPath(typeof(BrowseSettingsv2), path)).ActiveLibrary();
            Assert.Equal(v2.ActiveLibrary().StorageLocation, read.StorageLocation);
            Assert.Equal(v2.ActiveLibrary().FamiliesLocations, read.FamiliesLocations);
            Assert.Equal(v2.ActiveLibrary().ExtraFilesLocation, read.ExtraFilesLocation);
        }
    }
}
