// Stand-in for Revit's API (Autodesk.Revit.DB), not Revit itself: a document is a plain list of
// elements, with only the members this project's code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public override bool Equals(object obj) => obj is ElementId other && other.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString();
    }

    public class Element
    {
        /// <summary>Creates the element in the document, as Revit's creation methods do.</summary>
        public Element(Document document)
        {
            Document = document;
            Id = new ElementId(document.NextId());
            UniqueId = Guid.NewGuid() + "-" + Id.IntegerValue.ToString("x8");
            document.Elements.Add(this);
        }
        public Document Document { get; }
        public ElementId Id { get; }
        public string UniqueId { get; }
        public virtual string Name { get; set; } = "";
        public Category Category { get; set; }
        public ParameterSet Parameters { get; } = new ParameterSet();

        private readonly Dictionary<Guid, ExtensibleStorage.Entity> _entities = new Dictionary<Guid, ExtensibleStorage.Entity>();

        public void SetEntity(ExtensibleStorage.Entity entity) { _entities[entity.Schema.GUID] = entity; }

        /// <summary>The entity of that schema, or an invalid one when none is set.</summary>
        public ExtensibleStorage.Entity GetEntity(ExtensibleStorage.Schema schema) =>
            _entities.TryGetValue(schema.GUID, out var entity) ? entity : new ExtensibleStorage.Entity();
    }

    public class Category
    {
        public Category(int id, string name) { Id = new ElementId(id); Name = name; }
        public ElementId Id { get; }
        public string Name { get; }
    }

    public class Definition
    {
        internal Definition(string name) { Name = name; }
        public string Name { get; }
    }

    public class Parameter
    {
        private string _value;
        public Parameter(string name, string value, bool isReadOnly) { Definition = new Definition(name); _value = value; IsReadOnly = isReadOnly; }
        public Definition Definition { get; }
        public bool IsReadOnly { get; }
        public string AsValueString() => _value;
    }

    public class ParameterSet : IEnumerable<Parameter>
    {
        private readonly List<Parameter> _parameters = new List<Parameter>();
        public bool Insert(Parameter item) { _parameters.Add(item); return true; }
        public IEnumerator<Parameter> GetEnumerator() => _parameters.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ProjectInfo : Element
    {
        internal ProjectInfo(Document document) : base(document) { }
    }

    /// <summary>Changes are applied at once; a transaction only has to be started and committed.</summary>
    public class Transaction : IDisposable
    {
        public Transaction(Document document, string name) { }
        /// <summary>
        /// Both always report success, and Dispose undoes nothing. In Revit, changes need a started
        /// transaction, and one disposed without Commit is rolled back.
        /// </summary>
        public TransactionStatus Start() => TransactionStatus.Started;
        public TransactionStatus Commit() => TransactionStatus.Committed;
        public void Dispose() { }
    }

    public enum TransactionStatus { Started, Committed }

    public class Document
    {
        private int _lastId;
        internal List<Element> Elements { get; } = new List<Element>();
        internal int NextId() => ++_lastId;

        public Document() { Create = new Creation.Document(this); ProjectInformation = new ProjectInfo(this); }
        public Creation.Document Create { get; }
        public ProjectInfo ProjectInformation { get; }
        public string Title { get; internal set; } = "Project1";
        public View ActiveView { get; internal set; }

        /// <summary>Revit's renderer is not rebuilt: the image is a blank placeholder PNG.</summary>
        public void ExportImage(ImageExportOptions options)
        {
            using (var image = new System.Drawing.Bitmap(96, 96))
                image.Save(System.IO.Path.ChangeExtension(options.FilePath, ".png"), System.Drawing.Imaging.ImageFormat.Png);
        }

        /// <summary>Revit's renderer is not rebuilt: the DWF file is an empty placeholder.</summary>
        public bool Export(string folder, string name, ViewSet views, DWFExportOptions options)
        {
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(folder, name + ".dwf"), new byte[0]);
            return true;
        }

        /// <summary>
        /// Returns true without closing or saving, unlike Revit, which closes the document.
        /// </summary>
        public bool Close(bool saveModified) => true;
    }

    public enum ImageFileType { PNG }

    public class ImageExportOptions
    {
        public string FilePath { get; set; }
        public ImageFileType HLRandWFViewsFileType { get; set; }
    }

    public class DWFExportOptions
    {
    }

    public class ViewSet
    {
        private readonly List<View> _views = new List<View>();
        public bool Insert(View view) { _views.Add(view); return true; }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> _elements;
        public FilteredElementCollector(Document document) { _elements = document.Elements; }
        public FilteredElementCollector OfClass(Type type)
        {
            _elements = _elements.Where(type.IsInstanceOfType).ToList();
            return this;
        }
        /// <summary>
        /// Iterates even when no filter was applied, whereas Revit throws if a collector is
        /// iterated without one.
        /// </summary>
        public IEnumerator<Element> GetEnumerator() => _elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public bool IsAlmostEqualTo(XYZ source) =>
            Math.Abs(X - source.X) < 1e-9 && Math.Abs(Y - source.Y) < 1e-9 && Math.Abs(Z - source.Z) < 1e-9;
        public override string ToString() => $"({X:0.000000000}, {Y:0.000000000}, {Z:0.000000000})";
    }

    public abstract class Curve
    {
        private readonly XYZ[] _ends;
        protected Curve(XYZ start, XYZ end) { _ends = new[] { start, end }; }
        public XYZ GetEndPoint(int index) => _ends[index];
    }

    public class Line : Curve
    {
        private Line(XYZ start, XYZ end) : base(start, end) { }
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            // Only points within 1e-9 of each other are refused; Revit refuses any line shorter
            // than its much larger short-curve tolerance.
            if (endpoint1.IsAlmostEqualTo(endpoint2))
                throw new ArgumentException("The points are too close.");
            return new Line(endpoint1, endpoint2);
        }
    }

    public class View : Element
    {
        public View(Document document) : base(document) { }
    }

    public class FamilySymbol : Element
    {
        public FamilySymbol(Document document) : base(document) { }
        public string FamilyName { get; set; } = "";
    }

    public class ReferencePlane : Element
    {
        private string _name = "";
        internal ReferencePlane(Document document) : base(document) { }

        /// <summary>Revit refuses a name that another reference plane already has.</summary>
        public override string Name
        {
            get => _name;
            set
            {
                if (Document.Elements.OfType<ReferencePlane>().Any(p => p != this && p.Name == value && value != ""))
                    throw new ArgumentException("Name must be unique.");
                _name = value;
            }
        }
    }
}
