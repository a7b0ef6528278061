using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
  /// <summary>Задача для удаления объетов из таблицы по заранее сгенерированному списку OID-ов.</summary>
  public abstract class RemoveObjectsBaseTask
  {   
    #region constants    
    /// <summary>Максимально возможное время работ задачки в минутах</summary>
    public const int MAX_MINUTES_TO_WORK = 20;
    /// <summary>Кол-во id-ников в блоке при удалении</summary>
    public const int BLOCK_SIZE = 20;
    #endregion
   
    #region Constructor
    /// <summary>Конструктор задачи.</summary>
    /// <param name="session">Экземпляр Сессии. Не может быть пустым.</param>
    public RemoveObjectsBaseTask(ISession session, TraceSource traceSource)
    {
      // The session is required because every deletion goes through its object data manager.
      _Session = session ?? throw new ArgumentNullException("session");
      _Trace = traceSource ?? throw new ArgumentNullException("traceSource");
    }
    #endregion

    #region Private
    #region Methods
    /// <summary>
    /// Удаление объетов из списка.
    /// </summary>
    /// <param name="listIDs">Список id-ников объектов</param>
    private void _RemoveObjects (List<OID> listIDs)
    {
      _Session.ObjectDataManager.DeleteObjects(listIDs.ToArray());
    }    
    #endregion
    #endregion

    #region Protected
    #region Setting default value for fields
    /// <summary>
    /// Кол-во id-ников за раз, требуемый для удаления
    /// </summary>
    protected virtual int _BlockSize
    {
      get { return BLOCK_SIZE; }
    }      
    /// <summary>
    /// Максимально допустимое время для работы задачки.
    /// </summary>
    protected virtual int _MaxMinutesToWork
    {
      get { return MAX_MINUTES_TO_WORK; }
    }        
    /// <summary>
    /// Возвращает имя задачи для вывода в сообщении.
    /// </summary>
    protected virtual string _TaskName
    {
      get { return "RemoveObjectsBaseTask"; }
    }      
    #endregion
    /// <summary>
    /// Список id-ников объектов которые требуется удалить.
    /// </summary>
    /// <returns>Массив из id-ников</returns>
    protected virtual OID[] _GetObjectsToRemove ()
    {
      return null;
    }
    #region Messages
    /// <summary>Запись сообщения в лог о кол-ве id-ников найденных списку для удаления.</summary>
    /// <param name="objectsFoundToRemove">Количество найденных объектов для удаления.</param>
    protected virtual void _LogMessageTotalObjectsFound (int objectsFoundToRemove)
    {
      // The count logged here is the number of identifiers returned, before any time limit cuts
      // the run short.
      _Trace.TraceInformation(string.Format("{0}: found {1} objects to remove...", _TaskName, objectsFoundToRemove));
    }
    /// <summary>Запись сообщения в лог о выходе по времени работы.</summary>
    protected virtual void _LogMessageWorkTimeElapsed ()
    {
      _Trace.TraceInformation(_TaskName + ": work time elapsed, stop");
    }
    /// <summary>Запись сообщения в лог - удалено для данного периода.</summary>
    /// <param name="removedForNow">Удалено объектов для данного этапа.</param>
    protected virtual void _LogMessageRemovedInProgress (int removedForNow)
    {
      _Trace.TraceInformation(string.Format("{0}: {1} removed", _TaskName, removedForNow));
    }
    /// <summary>Запись сообщения в лог - удалено объектов окончательно.</summary>
    /// <param name="removedTotal">Всего удалено объектов.</param>
    protected virtual void _LogMessageRemovedTotalFinished (int removedTotal)
    {
      _Trace.TraceInformation(string.Format("{0}: a total of {1} objects have been removed.", _TaskName, removedTotal));
    }
    #endregion
    #endregion
    #region Fields
    /// <summary>Текушая сессия</summary>
    protected ISession _Session;
    /// <summary>Trace source для поддержки трассировки.</summary>
    protected TraceSource _Trace;
    #endregion
    #region Общедоступные
    #region Methods
    /// <summary>Запуск задачи на выполнение.</summary>
    public void Start ()
    {
      // Установка времени для задачки.
      DateTime endControlTime = DateTime.Now.AddMinutes(_MaxMinutesToWork);
      // The deadline is computed before fetching the list, so the time spent building the list
      // counts against the limit.
      OID[] objectsToRemove = _GetObjectsToRemove();
      // A null or empty list ends the run silently, without even the final total message.
      if (objectsToRemove == null || objectsToRemove.Length == 0)
      {// если id-ников для удаления нет - выход.
        return;
      }
      _LogMessageTotalObjectsFound(objectsToRemove.Length);

      // The buffer holds at most one block; it is flushed and cleared each time it reaches the
      // block size.
      List<OID> listIDs = new List<OID>();
      int removedTotal = 0;
      int removedForNow = 0;
      bool stoppedByTime = false;
      // Поехали
      foreach (OID item in objectsToRemove)
      {
        // ################################################ управление по времени.
        if (DateTime.Now >= endControlTime)
        { // если вышли по максимально допустимой работе задач.
          _LogMessageWorkTimeElapsed ();
          // Identifiers already buffered but not yet deleted are dropped when the run stops on
          // time.
          stoppedByTime = true;
          break;
        }
        listIDs.Add(item);
        // The check is for equality, so a block size of zero or less never triggers a deletion
        // inside the loop.
        if (listIDs.Count == _BlockSize)
        { // блок набрали - удаляем
          _RemoveObjects(listIDs);          
          removedTotal += listIDs.Count;
          listIDs.Clear();
        }
        // This counts identifiers taken into the buffer, not identifiers deleted, so progress is
        // reported every 100 identifiers while the logged value is the deleted total. For example,
        // with a block size of 20, after 100 identifiers the log shows 100, and with a block size
        // of 30 it shows 90.
        removedForNow++;
        if (removedForNow == 100)
        {
          _LogMessageRemovedInProgress (removedTotal);          
          removedForNow = 0;
        }
      }

      // у=может остались объекты в блоке и время есть - удаляем по новой.
      if (listIDs.Count > 0 && !stoppedByTime)
      {
        _RemoveObjects(listIDs);
        removedTotal += listIDs.Count;
      }

      // The total is logged even after a timeout, and then reflects only whole blocks.
      _LogMessageRemovedTotalFinished (removedTotal);
    }
    #endregion
    #endregion
  }
}
