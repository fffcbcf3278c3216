/*
 * Prism event that carries a whole sequence of FamilyModel filter factories, so subscribers
 * receive the full set in one publish.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Model.Data;
    using TelroFen.Revit.SmartBrowserDock.Common.DataStructures;
    using Prism.Events;
    using System.Collections.Generic;

    public class FilterFactoryChangedEvent : PubSubEvent<IEnumerable<IFilterFactory<FamilyModel>>> { }
}
