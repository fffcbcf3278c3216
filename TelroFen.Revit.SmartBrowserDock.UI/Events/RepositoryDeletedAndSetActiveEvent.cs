/*
 * Prism event whose payload pairs a string with a FamiliesLibraryLocation in one Tuple.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Events
{
    using TelroFen.Revit.SmartBrowserDock.BusinessLogic.Settings;
    using Prism.Events;
    using System;

    public class RepositoryDeletedAndSetActiveEvent : PubSubEvent<Tuple<string, FamiliesLibraryLocation>> { }
}
