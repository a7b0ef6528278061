using System;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.ReadByUser
{
	/// <summary>
	/// Lazily loads a task point's executor, either from a single GetProperties call or from
	/// properties attached in advance.
	/// </summary>
	internal class TaskPoint
	{
		/// <summary>
		/// ќпредел€ет, что загрузка данных произведена.
		/// </summary>
		protected bool _Loaded;
		protected IObjectDataManager _Obj;
		/// <summary>
		/// подмен€емые свойства
		/// </summary>
		private DS.ObjectProperty[] _AttachedProperties;
		private object _LockRoot = new object();

		/// <summary>
		/// Stays Unspecified when the executor attribute is absent from the loaded properties.
		/// </summary>
		private DS.OID _ExecutorID = ApplicationServer.Converters.OID.Unspecified;

		/// <exception cref="ArgumentNullException">obj == null</exception>
		public TaskPoint(IObjectDataManager obj, DS.OID taskID)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			_Obj = obj;

			ID = taskID;
		}
		
		/// <summary>
		/// »дентификатор задани€.
		/// </summary>
		public DS.OID ID { get; private set; }

		/// <summary>
		/// »исполнитель задани€.
		/// </summary>
		public DS.OID Executor
		{
			get
			{
				_Load();
				return _ExecutorID;
			}
		}

		/// <summary>
		/// Derived types can widen this list; AttachProperties checks its length, and the result is
		/// read in the same order.
		/// </summary>
		protected virtual DS.TPropertyTag[] _PropertyTags
		{
			get { return _TAGS_FOR_GETPROPS; }
		}

		/// <summary>
		/// ѕозвол€ет типу, который его производит, проанализировать результат вызова <see cref="IObjectDataManager.GetProperties"/> дл€ того чтобы заполнить свои пол€.
		/// </summary>
		protected virtual void _ProcessGetPropsResult(DS.ObjectProperty[] props)
		{
			// Only the first entry is read, so the executor tag must stay first in _PropertyTags.
			if (props[0].PropertyTag.IsEquals(RoutePoint.Attributes.Executor.Tag))
			{
				_ExecutorID = props[0].Value.GetoidVal();
				return;
			}
		}

		/// <summary>
		/// загружает содержимое точки.
		/// </summary>
		protected void _Load()
		{
			// Loading happens at most once under the lock; later reads use the cached fields even
			// if the object has changed since.
			lock (_LockRoot)
			{
				if (_Loaded)
					return; //-  ешировано полностью

				DS.ObjectProperty[] props;
				// Attached properties take the place of the server read; they are used only if
				// attached before the first load.
				if (_AttachedProperties != null)
					props = _AttachedProperties;
				else
				{
					props = _Obj.GetProperties(ID, _PropertyTags);
					// A null result means the task object does not exist.
					if (props == null)
						throw new ObjectNotExists("Task: " + ID.ToStringRepresentation()); 
				}

				_ProcessGetPropsResult(props);

				_Loaded = true;
			}
		}

		/// <summary>
		/// ѕодсовывает уже кем-то заготовленные свойства.
		/// </summary>
		/// <exception cref="ArgumentNullException">props == null</exception>
		/// <exception cref="ArgumentException">&#32;props.Length != _PropertyTags.Length</exception>
		public void AttachProperties(DS.ObjectProperty[] props)
		{
			if (props == null)
				throw new ArgumentNullException("props");
			if (props.Length != _PropertyTags.Length)
				throw new ArgumentException(String.Format("props.Length {0} != _PropertyTags.Length {1}", props.Length, _PropertyTags.Length));

			lock (_LockRoot)
				_AttachedProperties = props;
		}

        protected static readonly DS.TPropertyTag[] _TAGS_FOR_GETPROPS = new[] {
            RoutePoint.Attributes.Executor.Tag
        };
    }
}
