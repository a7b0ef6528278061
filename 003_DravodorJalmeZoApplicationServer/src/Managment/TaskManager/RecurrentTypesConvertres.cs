/*
 * Maps a recurrent-task type identifier to a RecurrentTypes value. It compares the identifier in
 * turn against the fixed Schema.Objects identifiers and throws ArgumentException when none of them
 * matches.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
	/// <summary>
	/// Конвертер типов наследуемых от EnumBase
	/// </summary>
	public abstract class RecurrentTypesConvertres
	{
    #region Конструкторы
    /// <summary>Конструктор класса.</summary>
    protected RecurrentTypesConvertres () { }
    #endregion
    /// <summary>
    /// Получить тип повторяющейся задачи по ее идентификатору.
    /// </summary>
    /// <param name="reccurentTypeOID">Идентификатор</param>
    /// <returns>Тип повторяющейся задачи.</returns>
    /// <exception cref="ArgumentException">
    /// Не найден тип по идентификатору.
    /// </exception>
    public static RecurrentTypes GetRecurrentTypeFromOID (OID reccurentTypeOID)
    {
      // The checks run in a fixed order and the first match returns at once. Every comparison goes
      // through Converters.OID.Equals.
      if (Converters.OID.Equals(reccurentTypeOID, Schema.Objects.DailyOID))
      {
        return RecurrentTypes.Daily;
      }
      if (Converters.OID.Equals(reccurentTypeOID, Schema.Objects.WeeklyOID))
      {
        return RecurrentTypes.Weekly;
      }
      if (Converters.OID.Equals(reccurentTypeOID, Schema.Objects.MonthlyOID))
      {
        return RecurrentTypes.Monthly;
      }
      if (Converters.OID.Equals(reccurentTypeOID, Schema.Objects.QuarterOID))
      {
        return RecurrentTypes.Quarter;
      }
      if (Converters.OID.Equals(reccurentTypeOID, Schema.Objects.YearlyOID))
      {
        return RecurrentTypes.Yearly;
      }
      if (Converters.OID.Equals(reccurentTypeOID, Schema.Objects.OnceOID))
      {
        return RecurrentTypes.Once;
      }
      if (Converters.OID.Equals(reccurentTypeOID, Schema.Objects.PeriodInDaysOID))
      {
        return RecurrentTypes.PeriodInDays;
      }

      // Reached only when none of the seven identifiers matched. The message fills the
      // Resource.RecurrentTypeNotFound format with the string form of the identifier.
      throw new ArgumentException(string.Format(Resource.RecurrentTypeNotFound, Converters.OID.ToString(reccurentTypeOID)));
    }
	}
}
