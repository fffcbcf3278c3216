/*
 * Builds a document with four spaces and three radiator types, then opens the mapping dialog with
 * one extra Radiator column offering those types and prints what the dialog returns. It then looks
 * up the mapping stored in the document, using the same schema name, field name, documentation and
 * GUID the dialog was given. Finally it lists each mapped element with its targets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelroFen.Global;
using TelroFen.Revit.Extentions.MappingUtilities.Forms;
using TelroFen.Revit.Extentions.MappingUtilities.Persistance;

namespace MappingExample
{
    /// <summary>
    /// Does what Revit and a calling tool do: a stand-in document with spaces and radiator types,
    /// the mapping dialog opened on it, and the mapping the document holds afterwards.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// WinForms and WPF dialogs need a single-threaded apartment on the main thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            var doc = new Document();
            // Setting ActiveUIDocument means code that asks the application for its active
            // document finds this one.
            var uiApp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application()) { ActiveUIDocument = new UIDocument(doc) };

            var spaces = new List<ElementInfoCS>();
            foreach (string name in new[] { "Office", "Kitchen", "Corridor", "Meeting room" })
            {
                var space = new Element(doc) { Name = name };
                space.Parameters.Insert(new Parameter("Name", name, false));
                // Count is read before the space is added, giving 400, 550, 700 and 850 W for
                // Office, Kitchen, Corridor and Meeting room. The heat load is read-only; the name
                // is not.
                space.Parameters.Insert(new Parameter("Heat load", (400 + 150 * spaces.Count) + " W", true));
                spaces.Add(new ElementInfoCS(space));
            }
            // Each FamilySymbol is created in the document under the family Panel radiator, named
            // by its size, and wrapped as a mapping entry.
            List<MappingElementInfo> radiators = new[] { "600x400", "900x600", "1200x600" }
                .Select(size => MappingElementInfo.CreateMappingElementInfo(new ElementInfoCS(new FamilySymbol(doc) { FamilyName = "Panel radiator", Name = size })))
                .ToList();

            var dialog = new MODIFY2_Mapping
            {
                mappingColumnData = new List<MappingColumnData>
                {
                    new MappingColumnData { AdditionalColumn = new DataColumn("Radiator", typeof(object)), ElementsForColumn = radiators }
                },
                Mapping_SchemaName = "RadiatorMapping",
                Mapping_FieldName = "Mapping",
                Mapping_Documentation = "Radiators chosen for the spaces",
                Mapping_Persistance_GUID = new Guid("5f1d8e52-3c0b-4a8e-9b1e-7a6c2d4f8b10")
            };
            Console.WriteLine("Dialog: " + dialog.ShowDialog2(uiApp, new List<Document> { doc }, spaces, new HashSet<ElementInfoCS>(), "radiator_mapping.xml"));

            // The null-conditional gives null when InitIfExists finds nothing, which ends the
            // program with a message.
            MappingInfo stored = MappingProjectInfoPersistance.InitIfExists(doc, dialog.Mapping_SchemaName, dialog.Mapping_FieldName, dialog.Mapping_Documentation, dialog.Mapping_Persistance_GUID)?.GetMappingInfo();
            if (stored == null)
            {
                Console.WriteLine("The document holds no mapping.");
                return;
            }
            Console.WriteLine("The document holds " + stored.MappingElementsInfo.Count + " mapped element(s):");
            foreach (MappingElementInfo mapped in stored.MappingElementsInfo)
                Console.WriteLine("  " + mapped.FamilyAndType + " -> " + string.Join(", ", mapped.mappedTo.Select(t => t.MappingColumnName + ": " + t.FamilyAndType)));
        }
    }
}
