namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.QRCodes
{
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Предоставляет способы для загрузки информации о размере QR-кодов.
    /// </summary>
    public class QRSizeItemsLoader
    {
        #region Constructors

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public QRSizeItemsLoader()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Получает список информации о размере QR-кодов.
        /// </summary>
        /// <param name="qrSizeValue">Размер QR-кода.</param>
        /// <returns>Список информации о размере QR-кодов.</returns>
        public object[] LoadItems(short qrSizeValue)
        {
            // Always returns the three standard sizes, plus the requested size when it differs,
            // sorted by value; for 5 the result is 2, 3, 4, 5.
            Dictionary<short, QRSizeItem> dictionary = new Dictionary<short, QRSizeItem>();

            dictionary.Add(QRSizeItem.Size2Normal, new QRSizeItem(QRSizeItem.Size2Normal));
            dictionary.Add(QRSizeItem.Size3Medium, new QRSizeItem(QRSizeItem.Size3Medium));
            dictionary.Add(QRSizeItem.Size4Large, new QRSizeItem(QRSizeItem.Size4Large));

            if (!dictionary.ContainsKey(qrSizeValue))
            {
                // A requested size of zero or less throws here through the QRSizeItem constructor.
                QRSizeItem other = new QRSizeItem(qrSizeValue);
                dictionary[qrSizeValue] = other;
            }

            return (from qr in dictionary orderby qr.Key select qr.Value).ToArray();
        }

        #endregion
    }
}
