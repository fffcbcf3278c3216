/*
 * Prism event whose payload is a sequence of FamilyModel objects, passed as an IEnumerable.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Model.Data;
    using Prism.Events;
    using System.Collections.Generic;

    public class FamilyCollectionChangedEvent : PubSubEvent<IEnumerable<FamilyModel>> { }
}
