/*
 * Receives the service's document status from JSON through Json.NET. The delivery date arrives as
 * text and is parsed into a DateTime only when read.
 */
namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using Newtonsoft.Json;
  using System;

  internal class StatusDocument
  {
    #region Поля

    private string _Status;
    private string _Date_Delivered;
    private bool _Is_Delivered;
    #endregion Поля

    #region Свойства
    
    public string Status { get => _Status; set => _Status = value; }

    /// <summary>
    /// Дата доставки
    /// </summary>
    public string Date_Delivered { get => _Date_Delivered; set => _Date_Delivered = value; }

    /// <summary>
    /// Yields DateTime.MinValue when the text is null, empty or not parsable; DateTime.TryParse
    /// uses the current thread's culture.
    /// </summary>
    public DateTime Converted_Date_Delivered
    {
      get
      {
        DateTime result;
        if (DateTime.TryParse(_Date_Delivered, out result))
          return result;
        return DateTime.MinValue;
      }
    }

    public bool Is_Delivered { get => _Is_Delivered; set => _Is_Delivered = value; }
    #endregion Свойства
  }
}
