/*
 * Declares two outcome enums for reading and validating, each either Success or Failed.
 */
using System.Xml.Serialization;
using TelroFen.Utilities;
using TelroFen.Utilities.SerializationUtils; 

namespace TelroFen.Utilities.XMLUtils
{
    public enum ReadResult { Success, Failed }
    public enum ValidationResult { Success, Failed }
     
    
}
