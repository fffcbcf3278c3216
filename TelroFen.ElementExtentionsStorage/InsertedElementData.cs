using Autodesk.Revit.DB;
using System.Collections.Generic;


namespace TelroFen.ElementExtentions.StorageClasses
{
    /// <summary>
    /// хранит в себе коллекцию элементов, по которым нужно идентифицировать элементы авто вставки
    /// </summary>
  public  class InsertedElementData
    {
        /// <summary>
        /// Элементы авто вставки
        /// </summary>
        public List<InsertedElementDataItem> Items;

        /// <summary>
        /// Инициализация списка
        /// </summary>
        public InsertedElementData()
        {
            Items = new List<InsertedElementDataItem>();
        }

        /// <summary>
        /// Добавление очередного элемента авто вставки в коллекцию
        /// </summary>
        /// <param name="RelatedElement">Элемент для идентификации авто вставленного</param>
        /// <param name="InsertedElement">Авто вставленный элемент</param>
        /// <returns>Возвращает элемент, который добавлен в свойство Items</returns>
        public InsertedElementDataItem AddItem(Element RelatedElement, Element InsertedElement)
        {
            InsertedElementDataItem iddi = new InsertedElementDataItem();
            iddi.RelatedElement = RelatedElement;
            iddi.InsertedElement = InsertedElement;
            AddItem(iddi);
            return iddi;
        }
        /// <summary>
        /// Добавление очередного элемента авто вставки в коллекцию
        /// </summary>
        /// <param name="item">Полноценный элемент данных для авто вставленного элемента</param>
        public void AddItem(InsertedElementDataItem item)
        {
            // Items is a public field and may be null, so recreate the list before adding.
            if (Items == null) // если коллекция была удалена из хранилища
            {
                Items = new List<InsertedElementDataItem>();
            }

            // Duplicates are not checked, so the same pair can be stored twice.
            Items.Add(item);
        }

        /// <summary>
        /// Удалить из коллекции свойство Items
        /// </summary>
        /// <param name="Inserted">Авто вставленный элемент, чтобы удалить из коллекции</param>
        public void Delete(Element Inserted)
        {
            if (Items != null)
            {
                foreach (InsertedElementDataItem item in Items)
                {
                    // Match by UniqueId, not by reference, so another Element instance for the
                    // same model element still matches.
                    if (item.InsertedElement.UniqueId == Inserted.UniqueId)
                    {
                        Items.Remove(item);

                        // Leave the loop right after Remove, because continuing a foreach over a
                        // changed List throws InvalidOperationException. Only the first matching
                        // entry is removed.
                        break;
                    }
                }
            }
        }
    }
}
