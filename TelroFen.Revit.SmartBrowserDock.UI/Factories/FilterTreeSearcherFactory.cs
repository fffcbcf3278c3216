/*
 * Chooses a searcher over FilterTree<T> from the search text: blank text gives an EmptySearcher,
 * and any other text gives a FilterTreeSearcher using a contains match.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Factories
{
    using TelroFen.Repository.Data.Factory.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.Common.DataStructures.Filtering.Trees;
    using TelroFen.Revit.SmartBrowserDock.Common.Filtering;
    using TelroFen.Revit.SmartBrowserDock.Common.Searching;

    public class FilterTreeSearcherFactory<T> : IFactory<ISearcher<FilterTree<T>>, string>
    {
        public ISearcher<FilterTree<T>> Construct(string helper)
        {
            // Null, empty and whitespace-only text such as "   " all take this branch; any other
            // text is passed on untrimmed.
            if (string.IsNullOrWhiteSpace(helper))
            {
                return new EmptySearcher<FilterTree<T>>();
            }

            return new FilterTreeSearcher<T>(new ContainsSearchFilter(), helper);
        }
    }
}
