using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TelroFen.Utilities.SerializationUtils
{
    public class Serializer
    {
        public static void SerializeXml(object serializationObject, string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(serializationObject.GetType());
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                serializer.Serialize(writer, serializationObject);
            }
        }

        /// <summary>
        /// Reads an object of the given type from the file. With catchExceptions a failed read
        /// gives null; with useCanDeserializeToCheck a file whose root does not fit the type
        /// gives null.
        /// </summary>
        public static object DeserializeXml(Type serializationClass, string fileName, bool catchExceptions, bool useCanDeserializeToCheck)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(serializationClass);
                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    if (useCanDeserializeToCheck && !serializer.CanDeserialize(reader))
                        return null;
                    return serializer.Deserialize(reader);
                }
            }
            catch (Exception) when (catchExceptions)
            {
                return null;
            }
        }
    }
}
