// Stand-in for Revit's extensible storage (Autodesk.Revit.DB.ExtensibleStorage): schemas are kept
// for the session by GUID, and an entity holds the values of its schema's fields in memory.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> Schemas = new Dictionary<Guid, Schema>();

        internal Schema(Guid guid, string name, string documentation, Dictionary<string, Type> fields)
        {
            GUID = guid;
            SchemaName = name;
            Documentation = documentation;
            Fields = fields;
            lock (Schemas) Schemas[guid] = this;
        }

        public Guid GUID { get; }
        public string SchemaName { get; }
        public string Documentation { get; }
        internal Dictionary<string, Type> Fields { get; }

        public static Schema Lookup(Guid guid)
        {
            lock (Schemas) return Schemas.TryGetValue(guid, out var schema) ? schema : null;
        }
    }

    public class SchemaBuilder
    {
        private readonly Guid _guid;
        private string _name;
        private string _documentation;
        private readonly Dictionary<string, Type> _fields = new Dictionary<string, Type>();

        public SchemaBuilder(Guid guid)
        {
            if (Schema.Lookup(guid) != null)
                throw new ArgumentException("A schema with this GUID already exists.");
            _guid = guid;
        }

        public void SetSchemaName(string name) { _name = name; }
        public void SetDocumentation(string documentation) { _documentation = documentation; }
        /// <summary>
        /// Takes any type and returns nothing, unlike Revit, which returns a FieldBuilder and
        /// allows only its supported field types.
        /// </summary>
        public void AddSimpleField(string fieldName, Type fieldType) { _fields.Add(fieldName, fieldType); }
        /// <summary>
        /// The name is not checked here, whereas Revit's Finish requires a valid schema name.
        /// </summary>
        public Schema Finish() => new Schema(_guid, _name, _documentation, _fields);
    }

    public class Entity
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Entity() { }
        public Entity(Schema schema) { Schema = schema; }

        public Schema Schema { get; }

        public bool IsValid() => Schema != null;

        public void Set<FieldType>(string fieldName, FieldType value)
        {
            if (!IsValid() || !Schema.Fields.TryGetValue(fieldName, out Type type) || type != typeof(FieldType))
                throw new ArgumentException("The schema has no field " + fieldName + " of this type.");
            _values[fieldName] = value;
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            if (!IsValid() || !Schema.Fields.ContainsKey(fieldName))
                throw new ArgumentException("The schema has no field " + fieldName + ".");
            return _values.TryGetValue(fieldName, out object value) ? (FieldType)value : default(FieldType);
        }
    }
}
