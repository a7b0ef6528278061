using System;

namespace Dravodor.JalmeZo.EDMS.Plugins
{
    /// <summary>
    /// Параметры события изменения типа илиедостпности результата визирования
    /// </summary>
    public class ApprovalChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// Set once in the constructor and never reassigned, so a handler always sees the approval
        /// result the change was raised for.
        /// </summary>
        private DS.OID _ApprovalResultOID;
        /// <summary>
        /// Получает OID визы
        /// </summary>
        public DS.OID ApprovalResultOID
        {
            // Read-only, so a handler can set Cancel but cannot redirect the change to another
            // approval result.
            get
            {
                return _ApprovalResultOID;
            }
        }

        /// <summary>
        /// Конструктора класса аргументов события изменения типа или
        /// доступности результата визирования
        /// </summary>
        /// <param name="viseResultOID">OID итога визирования</param>
        public ApprovalChangingEventArgs(DS.OID viseResultOID)
        {
            // The OID is stored as passed; this constructor does no check on it.
            _ApprovalResultOID = viseResultOID;
        }
    }

    /// <summary>
    /// Параметры события измененного типа результата визирования
    /// </summary>
    public class ApprovalChangedEventArgs: EventArgs
    {
        /// <summary>
        /// The field is assigned only in the constructor, so the OID stays fixed for the life of
        /// the event arguments.
        /// </summary>
        private DS.OID _ApprovalResultOID;
        /// <summary>
        /// Получает OID итога визирования
        /// </summary>
        public DS.OID ApprovalResultOID
        {
            get
            {
                return _ApprovalResultOID;
            }
        }

        /// <summary>
        /// Конструктора класса аргументов события изменения типа или
        /// доступности результата визирования
        /// </summary>
        /// <param name="viseResultOID">OID итога визирования</param>
        public ApprovalChangedEventArgs(DS.OID viseResultOID)
        {
            // Unlike the changing arguments, this type derives from EventArgs and has no Cancel
            // flag, so it can only report a result already applied.
            _ApprovalResultOID = viseResultOID;
        }
    }
    /// <summary>
    /// Метод обработчик события измененного типа результата визирования
    /// </summary>
    /// <param name="sender">источник события</param>
    /// <param name="e">параметры события</param>
    public delegate void ApprovalChangedEventHandler(Object sender,
        ApprovalChangedEventArgs e);

    /// <summary>
    /// Метод обработчик события под названием событие изменения типа или
    /// доступности результата визы
    /// </summary>
    /// <param name="sender">источник события</param>
    /// <param name="e">параметры события</param>
    public delegate void ApprovalChangingEventHandler(Object sender,
        ApprovalChangingEventArgs e);

    /// <summary>
    /// Интерфейс базовой формы для замены формы словения
    /// </summary>
    public interface IApprovaBaseForm
    {
        /// <summary>
        /// Событие изменения результата визирования
        /// </summary>
        event ApprovalChangingEventHandler ApprovalChanging;

        /// <summary>
        /// Событие изменения результата визирования
        /// </summary>
        event ApprovalChangedEventHandler ApprovalChanged;
    }
}
