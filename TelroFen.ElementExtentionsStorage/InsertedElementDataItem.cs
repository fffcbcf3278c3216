using Autodesk.Revit.DB;

namespace TelroFen.ElementExtentions.StorageClasses
{
    /// <summary>
    /// Пара: элемент для идентификации и авто вставленный элемент
    /// </summary>
    public class InsertedElementDataItem
    {
        public Element RelatedElement;
        public Element InsertedElement;
    }
}
