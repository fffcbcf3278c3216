using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelroFen.Revit.SmartBrowserDock.Common.DataStructures.Filtering.Trees;

namespace TelroFen.Revit.SmartBrowserDock.Common.DataStructures
{
    /// <summary>Builds a filter tree over the given items, e.g. one node per category.</summary>
    public interface IFilterFactory<T>
    {
        FilterTree<T> Create(IEnumerable<T> items);
    }
}

namespace TelroFen.Revit.SmartBrowserDock.Common.DataStructures.Filtering.Trees
{
    /// <summary>A named filter: an item passes when it is a match.</summary>
    public interface ITreeFilter<T>
    {
        string Name { get; }

        bool IsMatch(T item);
    }

    /// <summary>
    /// A node of a filter tree; an item shown under a node passes the filters of every node from
    /// the root down to it.
    /// </summary>
    public class FilterTree<T> : ITreeFilter<T>
    {
        private readonly Func<T, bool> _isMatch;
        private readonly List<FilterTree<T>> _children = new List<FilterTree<T>>();

        public FilterTree(string name, Func<T, bool> isMatch)
        {
            Name = name;
            _isMatch = isMatch;
        }

        public string Name { get; }

        public FilterTree<T> Parent { get; private set; }

        public IEnumerable<FilterTree<T>> Children => _children;

        public bool IsMatch(T item)
        {
            return _isMatch(item);
        }

        public FilterTree<T> Add(FilterTree<T> child)
        {
            child.Parent = this;
            _children.Add(child);
            return child;
        }

        /// <summary>The nodes from the root down to this one.</summary>
        public IEnumerable<FilterTree<T>> GetFromRoot()
        {
            return (Parent == null ? Enumerable.Empty<FilterTree<T>>() : Parent.GetFromRoot()).Concat(new[] { this });
        }

        /// <summary>A copy of this node, without its children.</summary>
        public FilterTree<T> CopyNode()
        {
            return new FilterTree<T>(Name, _isMatch);
        }
    }
}

namespace TelroFen.Revit.SmartBrowserDock.Common.DataStructures.Filtering.Collections
{
    /// <summary>
    /// Items and the filter trees built over them; enumerates the trees.
    /// </summary>
    public class FilterableCollection<T> : IEnumerable<FilterTree<T>>
    {
        private List<T> _items = new List<T>();
        private List<FilterTree<T>> _filters = new List<FilterTree<T>>();

        public IEnumerable<FilterTree<T>> Filters => _filters;

        public void Filter(IEnumerable<T> items, IEnumerable<IFilterFactory<T>> factories)
        {
            _items = items.ToList();
            _filters = factories.Select(f => f.Create(_items)).Where(t => t != null).ToList();
        }

        /// <summary>The items that pass every filter of the path; an empty path passes none.</summary>
        public IEnumerable<T> GetFiltered(IEnumerable<ITreeFilter<T>> path)
        {
            return path.Any() ? _items.Where(item => path.All(f => f.IsMatch(item))).ToList() : new List<T>();
        }

        public IEnumerator<FilterTree<T>> GetEnumerator() => _filters.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace TelroFen.Revit.SmartBrowserDock.Common.Filtering
{
    /// <summary>A name matches when it contains the text, whatever the case.</summary>
    public class ContainsSearchFilter
    {
        public bool IsMatch(string name, string text)
        {
            return name != null && name.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }
}

namespace TelroFen.Revit.SmartBrowserDock.Common.Searching
{
    using TelroFen.Revit.SmartBrowserDock.Common.Filtering;

    /// <summary>Narrows a set of items.</summary>
    public interface ISearcher<T>
    {
        IEnumerable<T> Search(IEnumerable<T> items);
    }

    /// <summary>Keeps every item.</summary>
    public class EmptySearcher<T> : ISearcher<T>
    {
        public IEnumerable<T> Search(IEnumerable<T> items)
        {
            return items;
        }
    }

    /// <summary>
    /// Keeps the tree nodes whose name matches the text, with the path down to them.
    /// </summary>
    public class FilterTreeSearcher<T> : ISearcher<FilterTree<T>>
    {
        private readonly ContainsSearchFilter _searchFilter;
        private readonly string _text;

        public FilterTreeSearcher(ContainsSearchFilter searchFilter, string text)
        {
            _searchFilter = searchFilter;
            _text = text;
        }

        public IEnumerable<FilterTree<T>> Search(IEnumerable<FilterTree<T>> items)
        {
            return items.Select(Prune).Where(t => t != null).ToList();
        }

        private FilterTree<T> Prune(FilterTree<T> node)
        {
            var children = node.Children.Select(Prune).Where(t => t != null).ToList();
            if (children.Count == 0 && !_searchFilter.IsMatch(node.Name, _text))
                return null;
            var copy = node.CopyNode();
            children.ForEach(c => copy.Add(c));
            return copy;
        }
    }
}
