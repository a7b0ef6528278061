using System;
using System.Text;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
  /// <summary>
  /// Эксепшн для указания на отсутствие подходящего класса для задачи.
  /// </summary>
  /// <remarks>
  /// Этот класс предоставляет исключение, которое генерируется при невозможности 
  /// корректного запуска той или иной задачи. 
  /// Основной причиной является отсутствие класса, производного от <see cref="Task"/>.
  /// </remarks>
  [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
  [Serializable]
  public class TaskNotSupportedException : JalmeZoException
  {
    #region Constructor
    /// <summary>
    /// Конструктор. 
    /// </summary>
    /// <param name="objectID">Идентификатор незарегистрированного объекта.</param>
    public TaskNotSupportedException(OID objectID)
    {
      // No message is passed to the base constructor; the identifier is carried only in this
      // property.
      ObjectID = objectID;
    }
    #endregion
    #region Properties
    /// <summary>
    /// Идентификатор объекта, который не поддерживается.
    /// </summary>
    public OID ObjectID { get; set; }
    #endregion
    #region Deserialization
    /// <summary>
    /// Конструктор, вызываемый при десериализации.
    /// </summary>
    /// <param name="info">Данные для десириализации.</param>
    /// <param name="context">Контекст.</param>
    protected TaskNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
      // The stored string must parse back through the same converter that wrote it in
      // GetObjectData.
      ObjectID = Converters.OID.FromString(info.GetString(_OBJECTID));
    }   
    #endregion
    #region Serialization
    /// <summary>
    /// Сериализация данных исключения.
    /// </summary>
    /// <param name="info">Данные для сериализации.</param>
    /// <param name="context">Контекст.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // The identifier is stored as its string form under the same key the deserialization
      // constructor reads.
      info.AddValue(_OBJECTID, ObjectID.ToStringRepresentation());
      base.GetObjectData(info, context);
    }   
    #endregion
    #region Private
    /// <summary>
    /// Идентификатор объекта, который не поддерживается.
    /// </summary>
    private const string _OBJECTID = "ObjectID";    
    #endregion
    #region Research std constructors (already will not be research)
    /// <summary>
    /// Конструктор.
    /// </summary>
    public TaskNotSupportedException() { }
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="message">Сообщение.</param>
    public TaskNotSupportedException(string message)
      : base(message)
    { }
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="message">Сообщение.</param>
    /// <param name="innerException">Внутренний эксепшн.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
    public TaskNotSupportedException(string message, Exception innerException)
      : base(message, innerException)
    { }
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="message">Шаблон сообщения.</param>
    /// <param name="args">Аргументы сообщения.</param>
    public TaskNotSupportedException(string message, params object[] args)
      : base(string.Format(message, args))
    { }
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="innerException">Внутренний эксепшн.</param>
    /// <param name="message">Шаблон сообщения.</param>
    /// <param name="args">Аргументы сообщения.</param>
    public TaskNotSupportedException(Exception innerException, string message, params object[] args)
      : base(string.Format(message, args), innerException)
    { }
    #endregion
  }  
}
