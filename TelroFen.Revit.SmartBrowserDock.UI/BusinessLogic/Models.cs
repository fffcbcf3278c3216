using System;

namespace TelroFen.Revit.SmartBrowserDock.BusinessLogic.Model.Data
{
    /// <summary>One family of the library index.</summary>
    public class FamilyModel
    {
        public Guid ID { get; set; }
        public string FamilyName { get; set; }
        public string PNGPath { get; set; }
        public string Path { get; set; }
    }
}

namespace TelroFen.Revit.SmartBrowserDock.BusinessLogic.Searching.DTOs
{
    /// <summary>What a search of items of type T is made with.</summary>
    public class SearchData<T>
    {
    }
}

namespace TelroFen.Revit.SmartBrowserDock.UI.Wrappers
{
    /// <summary>A family type as the browser shows it.</summary>
    public class TypeModelWrapper
    {
    }
}
