/*
 * Prepares a stored task for running. InitializeTask checks its arguments and reads the task's
 * Enabled and StartTime properties through the object data manager given to the constructor.
 * Enabled = true or the given start time is written only where the returned property's tag differs
 * from the requested one.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using System;
using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
	/// <summary>
	/// Объект для поддержки задачек.
	/// </summary>
	public class TaskInitializer
	{
		#region Конструкторы
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="obj">Используемый менеджер данных объектов.</param>
		public TaskInitializer (IObjectDataManager obj)
		{
			// A null manager is refused here, so InitializeTask can use the field without further
			// checks.
			_Obj = obj ?? throw new ArgumentNullException ("obj");
		}
		#endregion

		#region Поля
		/// <summary>
		/// Менеджер данных объектов.
		/// </summary>
		private IObjectDataManager _Obj;
		#endregion

		#region Методы
		/// <summary>
		/// Инициализирует запись о задачке.
		/// </summary>
		/// <param name="taskID">Идентификатор задачки.</param>
		/// <param name="startTime">Время запуска.</param>
		public void InitializeTask (OID taskID, DateTime startTime)
		{
			if (taskID.IsEmptyOrUnspecified ())
      {
        throw new ArgumentException("taskID.IsEmptyOrUnspecified", "taskID");
      }

			// DateTime.MinValue is refused, so it can never be written as the start time.
			if (startTime == DateTime.MinValue)
      {
        throw new ArgumentException("startTime == DateTime.MinValue", "startTime");
      }

			// The request order fixes the result positions: index 0 is checked against Enabled and
			// index 1 against StartTime below.
			ObjectProperty[] properties = _Obj.GetProperties(taskID, new TPropertyTag[] { PropertyTags.Enabled, PropertyTags.StartTime });
			// A null result is reported as the task object not existing.
			if (properties == null)
      {
        throw new ObjectNotExists(taskID.ToStringRepresentation());
      }

			List<ObjectProperty> propList = new List<ObjectProperty>();
			if (!properties[0].PropertyTag.IsEquals(PropertyTags.Enabled))
      {
        propList.Add (ObjectPropertyBuilder.Create(true, PropertyTags.Enabled));
      }

			// When the StartTime tag already matches, nothing is written, so calling again with
			// another startTime leaves the stored one as it was.
			if (!properties[1].PropertyTag.IsEquals (PropertyTags.StartTime))
      {
        propList.Add (ObjectPropertyBuilder.Create(startTime, PropertyTags.StartTime));
      }

			// When both tags already match, no write happens at all.
			if (propList.Count > 0)
      {
        _Obj.SetProperties (taskID, propList.ToArray());
      }
		}
		#endregion
	}
}
