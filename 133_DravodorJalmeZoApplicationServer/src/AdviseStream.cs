using System;
using System.IO;
using System.Security.Permissions;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Remoting;
using Dravodor.JalmeZo.ApplicationServer.Time;
using Dravodor.TemplateLibrary;
using DS;
using IManager = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.IManager;
using Manager = Dravodor.JalmeZo.ApplicationServer.Events.Manager;

namespace Dravodor.JalmeZo.ApplicationServer
{
	/// <summary>
	/// Поток контроля изменений документов.
	/// </summary>
	internal class AdviseStream : Stream
	{
		/// <summary>
		/// Поток, для которого осуществляется контроль изменений.
		/// </summary>
		private Stream _Stream;
		/// <summary>
		/// Менеджер свойств объектов.
		/// </summary>
		private readonly IObjectDataManager _ObjectDataManager;
		/// <summary>
		/// User Session identificator.
		/// </summary>
		private readonly OID _USID;
		/// <summary>
		/// ODI идентификатор объекта, чьё изменение контролируется.
		/// </summary>
		private readonly OID _ModifiedObjectID;
		/// <summary>
		/// Тег свойства объекта, чьё изменение контролируется.
		/// </summary>
		private readonly TPropertyTag _ModifiedPropertyTag;
		/// <summary>
		/// Менеджер ролей пользователей.
		/// </summary>
		private readonly IManager _RoleManager;
		/// <summary>
		/// Менеджер очереди событий системы.
		/// </summary>
		private readonly ISender _EventsQueueManager;
		/// <summary>
		/// Менеджер событий системы.
		/// </summary>
		private readonly Events.Manager _EventsManager;

		/// <summary>
		/// Флаг того, был ли поток модифицирован.
		/// </summary>
		private bool _WasModified;

		/// <summary>
		/// Создает объект потока контроля изменений.
		/// </summary>
		/// <param name="stream">Поток, для которого осуществляется контроль изменений.</param>
		/// <param name="objectDataManager">Менеджер свойств объектов.</param>
		/// <param name="eventsQueueManager">Менеджер очереди событий системы.</param>
		/// <param name="eventsManager">Менеджер событий системы.</param>
		/// <param name="usid">User Session identificator.</param>
		/// <param name="roleManager">Менеджер ролей пользователей.</param>
		/// <param name="objectID">ODI идентификатор объекта, чьё изменение контролируется.</param>
		/// <param name="propertyTag">Тег свойства объекта, чьё изменение контролируется.</param>
		/// <exception cref="ArgumentNullException">Если значение параметра eventsQueueManager равно null.</exception>
		/// <exception cref="ArgumentNullException">Если значение параметра eventsManager равно null.</exception>		
		/// <exception cref="ArgumentNullException">Если значение параметра roleManager равно null.</exception>		
		public AdviseStream(Stream stream, IObjectDataManager objectDataManager,
			ISender eventsQueueManager, Manager eventsManager,
			OID usid, IManager roleManager, OID objectID, TPropertyTag propertyTag)
		{
			_Stream = stream;
			_ObjectDataManager = objectDataManager;
			_RoleManager = roleManager ??
				throw new ArgumentNullException("roleManager");
			_USID = usid;
			_ModifiedObjectID = objectID;
			_ModifiedPropertyTag = propertyTag;
			_EventsQueueManager = eventsQueueManager ??
				throw new ArgumentNullException("eventsQueueManager");
			_EventsManager = eventsManager ??
				throw new ArgumentNullException("eventsManager");
		}

		/// <summary>
		/// Возвращает объект управления временем жизни данного объекта.
		/// </summary>
		/// <returns>Объект управления временем жизни данного объекта.</returns>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.Infrastructure)]
		public override object InitializeLifetimeService()
		{
			return StreamLifetimeService.Initialize(base.InitializeLifetimeService());
		}

		#region override members of Stream

		/// <summary>
		/// Освобождает ресурсы потока.
		/// </summary>
		/// <param name="disposing">Признак запуска освобождения ресурсов объекта.
		/// Если <b>true</b>, то освобождаются и управляемые, и неуправляемые ресурсы.
		/// Если <b>false</b> освобождаются только неуправляемые ресурсы.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_WriteLastModificationTimeAndSendEventIfNeccessary();

				Disposable.TryDisposeAndClear(ref _Stream);
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Возвращает признак поддержки рассчета тайм-аутов для потока.
		/// </summary>
		public override bool CanTimeout { get { return _Stream.CanTimeout; } }
		/// <summary>
		/// Возвращает и устанавливает время ожидания для операций чтения.
		/// </summary>
		public override int ReadTimeout
		{
			get { return _Stream.ReadTimeout; }
			set { _Stream.ReadTimeout = value; }
		}
		/// <summary>
		/// Возвращает и устанавливает время ожидания для операций записи.
		/// </summary>
		public override int WriteTimeout
		{
			get { return _Stream.WriteTimeout; }
			set { _Stream.WriteTimeout = value; }
		}
		/// <summary>
		/// Начинает асинхронное чтение.
		/// </summary>
		/// <param name="buffer">Буфер чтения.</param>
		/// <param name="offset">Смещение в буфере.</param>
		/// <param name="count">Считываемое колличество байт.</param>
		/// <param name="callback">Метод завершения задачи.</param>
		/// <param name="state">Объект состояния - параметр метода завершения задачи.</param>
		/// <returns>Асинхронный результат.</returns>
		public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
		{
			return _Stream.BeginRead(buffer, offset, count, callback, state);
		}
		/// <summary>
		/// Начинает асинхронную запись.
		/// </summary>
		/// <param name="buffer">Буфер записи.</param>
		/// <param name="offset">Смещение в буфере.</param>
		/// <param name="count">Записываемое колличество байт.</param>
		/// <param name="callback">Метод завершения задачи.</param>
		/// <param name="state">Объект состояния - параметр метода завершения задачи.</param>
		/// <returns>Асинхронный результат.</returns>
		public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
		{
			return _Stream.BeginWrite(buffer, offset, count, callback, state);
		}
		/// <summary>
		/// Завершает асинхронное чтение.
		/// </summary>
		/// <param name="asyncResult">Асинхронный результат.</param>
		/// <returns>Количество прочитанных байт.</returns>
		public override int EndRead(IAsyncResult asyncResult)
		{
			return _Stream.EndRead(asyncResult);
		}
		/// <summary>
		/// Завершает асинхронную запись.
		/// </summary>
		/// <param name="asyncResult">Асинхронный результат.</param>
		public override void EndWrite(IAsyncResult asyncResult)
		{
			_Stream.EndWrite(asyncResult);
		}
		/// <summary>
		/// Читает один байт из потока.
		/// </summary>
		/// <returns>Указывает текущей позиции потока на следующий байт или -1,
		/// если текущей позицией является конец потока.</returns>
		public override int ReadByte()
		{
			return _Stream.ReadByte(); 
		}

		/// <summary>
		/// Возвращает признак поддержки чтения потоком.
		/// </summary>
		public override bool CanRead { get { return _Stream.CanRead; } }
		/// <summary>
		/// Возвращает признак поддержки поиска по потоку.
		/// </summary>
		public override bool CanSeek { get { return _Stream.CanSeek; } }
		/// <summary>
		/// Возвращает признак поддержки записи потоком.
		/// </summary>
		public override bool CanWrite { get { return _Stream.CanWrite; } }
		/// <summary>
		/// Сбрасывает буферы в нижележащее хранилище данных.
		/// </summary>
		public override void Flush()
		{
			_Stream.Flush();
			_WriteLastModificationTimeAndSendEventIfNeccessary();
		}
		/// <summary>
		/// Возвращает длину потока в байтах.
		/// </summary>
		public override long Length { get { return _Stream.Length; } }
		/// <summary>
		/// Возвращает позицию в текущем потоке или устанавливает её.
		/// </summary>
		public override long Position
		{
			get { return _Stream.Position; }
			set { _Stream.Position = value; }
		}
		/// <summary>
		/// Считывает последовательность байтов из текущего потока и перемещает указатель текущей позиции в потоке вперед на количество байтов, считанных из него.
		/// </summary>
		/// <param name="buffer">Массив байтов. Когда этот метод завершается, массив содержит указанное количество байтов, считанных из текущего потока.</param>
		/// <param name="offset">Смещение в массиве buffer (начиная с нуля), по которому начинается сохранение данных, считанных из текущего потока.</param>
		/// <param name="count">Максимальное количество байтов, считываемых из текущего потока.</param>
		/// <returns>Общее количество считанных байт. Если байт недостаточно для чтения, возвращается меньшее число.</returns>
		public override int Read(byte[] buffer, int offset, int count)
		{
			return _Stream.Read(buffer, offset, count);
		}

		/// <summary>
		/// Устанавливает позицию в текущем потоке.
		/// </summary>
		/// <param name="offset">Смещение в байтах от запрошенного источника.</param>
		/// <param name="origin">Тип источника - начало потока или конец потока.</param>
		/// <returns>Новая позиция в текущем потоке.</returns>
		public override long Seek(long offset, SeekOrigin origin)
		{
			long oldLength = Length;
			long lengthAfterSeek = _Stream.Seek(offset, origin);
			if (lengthAfterSeek > oldLength)
				_WasModified = true;

			return lengthAfterSeek;
		}
		/// <summary>
		/// Записывает блок байтов в буфере потоку, а также обновляет свойство LastModificationTime, указывая время изменения.
		/// </summary>
		/// <param name="buffer">Буфер, содержащий записываемые данные.</param>
		/// <param name="offset">Смещение в байтах от нулевой позиции буфера (смещение начала данных).</param>
		/// <param name="count">Максимальное количество записываемых байтов.</param>
		public override void Write(byte[] buffer, int offset, int count)
		{
			_Stream.Write(buffer, offset, count);
			_WasModified = true;
		}
		/// <summary>
		/// Записывает байт в текущую позицию в потоке, увеличивает текущую позицию в потоке на один байт,
		/// а также обновляет свойство LastModificationTime, указывая время изменения.
		/// </summary>
		/// <param name="value">Записываемый байт.</param>
		public override void WriteByte(byte value)
		{
			_Stream.WriteByte(value);
			_WasModified = true;
		}
		/// <summary>
		/// Устанавливает длину текущего потока, а также обновляет свойство LastModificationTime, указывая время изменения.
		/// </summary>
		/// <param name="value">Новая длина потока.</param>
		public override void SetLength(long value)
		{
			long oldLength = Length;
			_Stream.SetLength(value);
			if (oldLength != value)
				_WasModified = true;
		}

		#endregion

		/// <summary>
		/// Записывает время последней модификации объекта и генерирует соответствующее событие.
		/// </summary>
		private void _WriteLastModificationTimeAndSendEventIfNeccessary()
		{
			if (_WasModified)
			{
				_WasModified = false;
				try
				{
					_WriteLastModificationTimeAndSendEvent();
				}
				catch (System.Threading.ThreadAbortException) { throw; }
				catch (Exception ex)
				{
					try { MainTraceSource.Instance.TraceError(ex); }
					catch (System.Threading.ThreadAbortException) { throw; }
					catch { }
				}
			}
		}

		private void _WriteLastModificationTimeAndSendEvent()
		{
			if (!Events.Manager.NeedGenerateEvents(_EventsManager) ||
				!_EventsQueueManager.NeedGenerateEvents)
				return;

			DateTime now = ContinualTimeSource.GetTime();

			var parentOIDs = _ObjectDataManager.CategoriesManager.GetObjectsCategory(new [] { _ModifiedObjectID });

			DS.Events._Event eventToSend = default(DS.Events._Event);

			eventToSend.AuthorInfo.AgentId = _RoleManager.ActAsUserOID;
			eventToSend.ActingAuthorInfo.AgentId = _RoleManager.ActingUserOID;
			eventToSend.AuthorSessionID = _USID;
			DS.Events.ObjectModified oMod = default(DS.Events.ObjectModified);
			oMod.ModificationInfo = DS.Events.ObjectModificationInfo.ePropertiesSet;
			oMod.ObjectPropertyTags = new [] { _ModifiedPropertyTag };
			PropertyValue pv = default(PropertyValue);
			pv.SetlErr(unchecked((int)0x8004010F));
			oMod.OldAffectedPropertyValues =
				new [] {
							new ObjectProperty(
								new TPropertyTag(10, _ModifiedPropertyTag.Id),
								pv)
							};
			oMod.ObjectId = _ModifiedObjectID;
			Converters.OID.SetNullableCategoryOID(ref oMod.ObjectCategory, parentOIDs[0]);
			eventToSend.Info.SetaObjectModified(oMod);

			//Записываем время модификации
			ObjectProperty p = ObjectPropertyBuilder.Create(
				now,
				PropertyTags.ObjectModificationTime);
			_ObjectDataManager.SetProperties(_ModifiedObjectID, new [] { p });

			_EventsQueueManager.Send(eventToSend);
		}
	}
}
