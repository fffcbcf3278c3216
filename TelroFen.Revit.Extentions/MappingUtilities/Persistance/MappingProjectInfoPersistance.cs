using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace TelroFen.Revit.Extentions.MappingUtilities.Persistance
{
    /// <summary>
    /// Keeps a mapping in the project information of a document, as XML text in one string field
    /// of an extensible storage schema.
    /// </summary>
    public class MappingProjectInfoPersistance
    {
        private readonly Document _document;
        private MappingInfo _info;

        private MappingProjectInfoPersistance(Document document)
        {
            _document = document;
        }

        public string Mapping_SchemaName;
        public string Mapping_FieldName;
        public string Mapping_Documentation;
        public Guid Mapping_Persistance_GUID;

        /// <summary>The persistence of a mapping stored in the document, or null when none is.</summary>
        public static MappingProjectInfoPersistance InitIfExists(Document document, string schemaName, string fieldName, string documentation, Guid guid)
        {
            Schema schema = Schema.Lookup(guid);
            if (schema == null || !document.ProjectInformation.GetEntity(schema).IsValid())
                return null;
            return InitPersistance(document, schemaName, fieldName, documentation, guid);
        }

        /// <summary>The persistence of a mapping, creating its schema when there is none.</summary>
        public static MappingProjectInfoPersistance InitPersistance(Document document, string schemaName, string fieldName, string documentation, Guid guid)
        {
            if (Schema.Lookup(guid) == null)
            {
                var builder = new SchemaBuilder(guid);
                builder.SetSchemaName(schemaName);
                builder.SetDocumentation(documentation);
                builder.AddSimpleField(fieldName, typeof(string));
                builder.Finish();
            }
            return new MappingProjectInfoPersistance(document)
            {
                Mapping_SchemaName = schemaName,
                Mapping_FieldName = fieldName,
                Mapping_Documentation = documentation,
                Mapping_Persistance_GUID = guid
            };
        }

        /// <summary>The stored mapping, or null when the document holds none.</summary>
        public MappingInfo GetMappingInfo()
        {
            Entity entity = _document.ProjectInformation.GetEntity(Schema.Lookup(Mapping_Persistance_GUID));
            string xml = entity.IsValid() ? entity.Get<string>(Mapping_FieldName) : null;
            if (string.IsNullOrEmpty(xml))
                return null;
            using (var reader = new StringReader(xml))
                return new MappingInfo((List<MappingElementInfo>)new XmlSerializer(typeof(List<MappingElementInfo>)).Deserialize(reader));
        }

        /// <summary>The mapping that Serialize stores.</summary>
        public void SetMappingInfo(MappingInfo info)
        {
            _info = info;
        }

        /// <summary>Stores the mapping in the document, in a transaction of its own unless one is open.</summary>
        public void Serialize(bool transactionIsOpen)
        {
            var text = new StringWriter();
            new XmlSerializer(typeof(List<MappingElementInfo>)).Serialize(text, _info.MappingElementsInfo);
            var entity = new Entity(Schema.Lookup(Mapping_Persistance_GUID));
            entity.Set(Mapping_FieldName, text.ToString());

            if (transactionIsOpen)
            {
                _document.ProjectInformation.SetEntity(entity);
                return;
            }
            using (var transaction = new Transaction(_document, Mapping_SchemaName))
            {
                transaction.Start();
                _document.ProjectInformation.SetEntity(entity);
                transaction.Commit();
            }
        }
    }
}
