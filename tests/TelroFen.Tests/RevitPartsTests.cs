/*
 * Checks four small Revit helpers against in-memory documents: a provider that picks elements of
 * one class, a record of related and inserted element pairs, a line comparer, and reference-plane
 * creation. Each test builds its own Document, so no state is shared between them.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelroFen.Common.ValueProviders.Implementations.ElementValues;
using TelroFen.ElementExtentions.StorageClasses;
using TelroFen.Geometry;
using Xunit;

namespace TelroFen.Tests
{
    /// <summary>Parts 001, 002 and 003 over the Revit stand-in's document.</summary>
    public class RevitPartsTests
    {
        [Fact]
        public void ElementsProviderOfType_gives_only_the_elements_of_the_asked_class()
        {
            var doc = new Document();
            var symbols = new[] { new FamilySymbol(doc), new FamilySymbol(doc) };
            // A view in the same document must not be returned when FamilySymbol is asked for.
            new View(doc);

            List<Element> provided = new ElementsProviderOfType(typeof(FamilySymbol)).Provide(doc);

            // Assert.Equal on sequences also requires the symbols to come back in creation order.
            Assert.Equal(symbols, provided);
        }

        [Fact]
        public void InsertedElementData_stores_pairs_and_deletes_by_unique_id()
        {
            var doc = new Document();
            Element related = new FamilySymbol(doc), inserted = new FamilySymbol(doc), other = new FamilySymbol(doc);
            var data = new InsertedElementData();

            InsertedElementDataItem first = data.AddItem(related, inserted);
            data.AddItem(new InsertedElementDataItem { RelatedElement = related, InsertedElement = other });
            Assert.Same(related, first.RelatedElement);
            Assert.Equal(new[] { inserted, other }, data.Items.Select(i => i.InsertedElement));

            data.Delete(inserted);
            Assert.Equal(new[] { other }, data.Items.Select(i => i.InsertedElement));

            // With Items set to null, AddItem still works, and deleting an element that is not
            // present leaves the list unchanged.
            data.Items = null;
            data.AddItem(related, inserted);
            data.Delete(other);
            data.Delete(inserted);
            Assert.Empty(data.Items);
        }

        [Fact]
        public void LineComparer_keeps_one_of_equal_lines_and_keeps_reversed_and_other_lines_apart()
        {
            XYZ a = new XYZ(0, 0, 0), b = new XYZ(1, 2, 0), c = new XYZ(5, 0, 0);
            var lines = new[] { Line.CreateBound(a, b), Line.CreateBound(new XYZ(0, 0, 0), new XYZ(1, 2, 0)), Line.CreateBound(b, a), Line.CreateBound(a, c) };
            var comparer = new LineComparer();

            Assert.True(comparer.Equals(lines[0], lines[1]));
            Assert.Equal(comparer.GetHashCode(lines[0]), comparer.GetHashCode(lines[1]));
            // Distinct keeps the first of the equal pair and treats the reversed line as a
            // different one.
            Assert.Equal(new[] { lines[0], lines[2], lines[3] }, lines.Distinct(comparer));
        }

        [Fact]
        public void CreateReferencePlane_names_the_plane_and_gives_null_for_a_used_name()
        {
            var doc = new Document();
            var view = new View(doc);

            ReferencePlane plane = ReferencePlaneUtils.CreateReferencePlane(doc, view, new XYZ(0, 0, 0), new XYZ(0, 10, 0), new XYZ(0, 0, 1), "Axis A");
            // Asking for a second plane with a name already used gives null instead of a plane.
            ReferencePlane twin = ReferencePlaneUtils.CreateReferencePlane(doc, view, new XYZ(5, 0, 0), new XYZ(5, 10, 0), new XYZ(0, 0, 1), "Axis A");

            Assert.Equal("Axis A", plane.Name);
            Assert.Null(twin);
        }
    }
}
