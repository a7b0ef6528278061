namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.QRCodes
{
    using System;

    /// <summary>
    /// Содержит информацию о размере QR-кода.
    /// </summary>
    public class QRSizeItem
    {
        #region Fields

        /// <summary>
        /// Размер 2 - стандартный.
        /// </summary>
        public static readonly short Size2Normal = 2;

        /// <summary>
        /// Размер 3 - средний.
        /// </summary>
        public static readonly short Size3Medium = 3;

        /// <summary>
        /// Размер 4 - большой.
        /// </summary>
        public static readonly short Size4Large = 4;

        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        /// <param name="val">Размер QR-кода.</param>
        public QRSizeItem(short val)
        {
            // Zero and negative sizes are rejected; the property setter below has no such check.
            if (val <= 0)
            {
                throw new ArgumentException(string.Format("val: {0}", val), "val");
            }

            this.Value = val;
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Возвращает или задает размер QR-кода.
        /// </summary>
        public short Value { get; set; }

        /// <summary>
        /// Возвращает значение, показывающее является ли данный размер с индексом 2 или 3 или 4.
        /// </summary>
        public bool IsStandard
        {
            // True for 2, 3 and 4 only; 5, for example, is not standard.
            get { return this.Value >= Size2Normal && this.Value <= Size4Large; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Получает строковое представление объекта.
        /// </summary>
        /// <returns>Строковое представление объекта.</returns>
        public override string ToString()
        {
            // The three standard sizes show a resource label; any other size shows its plain
            // number, for example "7".
            if (this.Value == Size2Normal)
            {
                return Resource.QRSizeNormal;
            }
            else if (this.Value == Size3Medium)
            {
                return Resource.QRSizeMedium;
            }
            else if (this.Value == Size4Large)
            {
                return Resource.QRSizeLarge;
            }
            else
            {
                return this.Value.ToString();
            }
        }

        #endregion
    }
}
