// Stand-in for the maker's Ac.Products library (not served anywhere): a product component and
// its key/value parameters.
using System.Collections.Generic;

namespace Ac.Products
{
    public class Parameter
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class Component
    {
        public List<Parameter> Parameters { get; set; } = new List<Parameter>();
    }
}
