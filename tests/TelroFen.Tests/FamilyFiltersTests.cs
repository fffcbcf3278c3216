/*
 * Drives the family filter panel view model end to end through a Prism event aggregator.
 * Publishing a repository on FamilyRepositoryChangedEvent makes the view model load families,
 * build filter trees and publish the filtered set on FamilyCollectionChangedEvent, and the test
 * captures each result through NextCollection. ByNameFactory builds a two-level tree from family
 * names, MemoryRepository hands families over at once, and GatedRepository holds a read open so
 * that two overlapping loads can be ordered. The single test is one sequence in which each step
 * relies on the state the earlier steps left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Prism.Events;
using TelroFen.Repository.Repositories.Interfaces;
using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Model.Data;
using TelroFen.Revit.SmartBrowserDock.Common.DataStructures;
using TelroFen.Revit.SmartBrowserDock.Common.DataStructures.Filtering.Trees;
using TelroFen.Revit.SmartBrowserDock.UI.Events;
using TelroFen.Revit.SmartBrowserDock.UI.Factories;
using TelroFen.Revit.SmartBrowserDock.UI.Models.DisplayModels;
using TelroFen.Revit.SmartBrowserDock.UI.ViewModels;
using Xunit;

namespace TelroFen.Tests
{
    /// <summary>Part 004: the family filter panel over families that arrive by event.</summary>
    public class FamilyFiltersTests
    {
        /// <summary>A tree "root" with a node per name part before '_', and below it a node per whole name.</summary>
        private class ByNameFactory : IFilterFactory<FamilyModel>
        {
            /// <summary>
            /// Name given to the top node; the test tells the default tree ("All") from the chosen
            /// factory's tree ("Other") by this name.
            /// </summary>
            private readonly string _root;
            public ByNameFactory(string root) { _root = root; }

            public FilterTree<FamilyModel> Create(IEnumerable<FamilyModel> items)
            {
                // The root accepts every family, so choosing it shows the whole set.
                var root = new FilterTree<FamilyModel>(_root, f => true);
                // Groups by the part before the first '_', so Door_Single and Door_Double share
                // the key Door. A name without '_' would make Split('_')[1] below throw, and every
                // family name used here has an underscore.
                foreach (var kind in items.GroupBy(f => f.FamilyName.Split('_')[0]))
                {
                    // The kind node matches on the key plus '_', so Door does not catch a name
                    // such as Doorway_X; Add returns the added node, which takes the per-family
                    // children.
                    var node = root.Add(new FilterTree<FamilyModel>(kind.Key, f => f.FamilyName.StartsWith(kind.Key + "_")));
                    foreach (var family in kind)
                        node.Add(new FilterTree<FamilyModel>(family.FamilyName.Split('_')[1], f => f.FamilyName == family.FamilyName));
                }
                return root;
            }
        }

        /// <summary>Families whose reading, once begun, waits until Gate is set.</summary>
        private class GatedRepository : IRepositoryWithMaybe<FamilyModel>
        {
            /// <summary>
            /// Entered tells the test that Get has started on the loading thread, and Gate keeps
            /// Get blocked until the test releases it; both start unset.
            /// </summary>
            public readonly ManualResetEvent Entered = new ManualResetEvent(false), Gate = new ManualResetEvent(false);
            private readonly FamilyModel[] _families;
            public GatedRepository(params FamilyModel[] families) { _families = families; }
            /// <summary>
            /// Blocks whichever thread the view model loads on, so the test must always set Gate or
            /// that load never finishes.
            /// </summary>
            public IList<FamilyModel> Get() { Entered.Set(); Gate.WaitOne(); return _families; }
            public void Save(FamilyModel item) { }
        }

        private readonly EventAggregator _events = new EventAggregator();
        /// <summary>
        /// Replaced after each result is read, so every NextCollection waits for the next publish
        /// only; TrySetResult ignores any further publish that arrives before the replacement.
        /// </summary>
        private TaskCompletionSource<IEnumerable<FamilyModel>> _next = new TaskCompletionSource<IEnumerable<FamilyModel>>();

        private static FamilyModel Family(string name) => new FamilyModel { ID = Guid.NewGuid(), FamilyName = name };

        private async Task<string[]> NextCollection()
        {
            // Waits at most ten seconds; if the delay wins, Assert.Same fails instead of the test
            // hanging.
            Task done = await Task.WhenAny(_next.Task, Task.Delay(10000));
            Assert.Same(_next.Task, done);
            // Names are sorted so the assertions do not depend on the order in which families are
            // published.
            string[] names = _next.Task.Result.Select(f => f.FamilyName).OrderBy(n => n).ToArray();
            _next = new TaskCompletionSource<IEnumerable<FamilyModel>>();
            return names;
        }

        private static string[] Names(IEnumerable<FilterTree<FamilyModel>> trees) =>
            trees.SelectMany(t => new[] { t.Name }.Concat(Names(t.Children).Select(n => t.Name + "/" + n))).ToArray();

        [Fact]
        public async Task Families_are_filtered_chosen_searched_and_refiltered()
        {
            _events.GetEvent<FamilyCollectionChangedEvent>().Subscribe(f => _next.TrySetResult(f));
            var repository = new MemoryRepository<FamilyModel> { Items = { Family("Door_Single"), Family("Door_Double"), Family("Window_Fixed") } };
            var byKind = new FilterFactoryDisplayModel { Name = "By kind", Use = true, Factory = new ByNameFactory("Other") };
            var list = new FilterFactoryListViewModel(_events, new[] { byKind });
            // The last argument supplies the default tree, which is what SelectedFilters holds
            // before any filter list is applied.
            var vm = new FamilyFiltersViewModel(list, _events, new IFilterFactory<FamilyModel>[0],
                new FilterTreeSearcherFactory<FamilyModel>(), () => new[] { new ByNameFactory("All") });

            _events.GetEvent<FamilyRepositoryChangedEvent>().Publish(repository);
            Assert.Equal(new[] { "Door_Double", "Door_Single", "Window_Fixed" }, await NextCollection());
            Assert.Equal("All", vm.SelectedFilters.Single().Name);

            // Choosing the Door node narrows the published set to the families whose names start
            // with Door_.
            vm.ChangeFilterCommand.Execute(vm.Filters.Single().Children.First(c => c.Name == "Door"));
            Assert.Equal(new[] { "Door_Double", "Door_Single" }, await NextCollection());

            // The search keeps matching nodes together with their ancestors, and "sing" is
            // expected to match Single.
            vm.SearchCriteria = "sing";
            Assert.Equal(new[] { "All", "All/Door", "All/Door/Single" }, Names(vm.Filters));
            Assert.False(vm.FiltersFound);
            vm.ChangeFilterCommand.Execute(vm.Filters.Single().Children.Single().Children.Single());
            Assert.Equal(new[] { "Door_Single" }, await NextCollection());

            // A blank search brings back the whole tree: All, All/Door, All/Door/Single,
            // All/Door/Double, All/Window, All/Window/Fixed make six names.
            vm.SearchCriteria = " ";
            Assert.Equal(6, Names(vm.Filters).Length);
            vm.SearchCriteria = "roof";
            Assert.Empty(vm.Filters);
            Assert.True(vm.FiltersFound);

            // Applying the list swaps in the chosen factory's tree (root Other), republishes the
            // unfiltered set and clears the search.
            list.ApplyCommand.Execute(null);
            Assert.Equal(new[] { "Door_Double", "Door_Single", "Window_Fixed" }, await NextCollection());
            Assert.Equal("Other", vm.Filters.Single().Name);
            Assert.Null(vm.SearchCriteria);

            // The first of two quick repositories ends loading while the second still loads: only
            // the second's families are shown.
            GatedRepository first = new GatedRepository(Family("Lamp_Wall")), second = new GatedRepository(Family("Roof_Flat"));
            _events.GetEvent<FamilyRepositoryChangedEvent>().Publish(first);
            Assert.True(first.Entered.WaitOne(10000));
            _events.GetEvent<FamilyRepositoryChangedEvent>().Publish(second);
            Assert.True(second.Entered.WaitOne(10000));
            // Releasing the first load while the second is still blocked, then waiting 300 ms,
            // gives a stale result time to publish; the assertion shows that only Roof_Flat
            // reached _next.
            first.Gate.Set();
            await Task.Delay(300);
            second.Gate.Set();
            Assert.Equal(new[] { "Roof_Flat" }, await NextCollection());

            // With the only factory unused, applying is expected to publish an empty set.
            byKind.Use = false;
            list.ApplyCommand.Execute(null);
            Assert.Empty(await NextCollection());
        }
    }
}
