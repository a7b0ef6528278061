/*
 * Adapts a server instance to the IConfiguratorSite interface, so that a data storage provider
 * configurator works on that instance's connection string, new-instance flag, recommended storage
 * name and list of services it depends on. Most members forward straight to the wrapped
 * ЭкземплярСервера. The only state of its own is a flag that hides the connection string from
 * readers. Every interface member dereferences the instance, so it must be supplied through the
 * constructor or the property before any of them is used.
 */
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
	internal class СайтКонфигуратораПоставщикаХранилищаДанных: IConfiguratorSite
	{
		private ЭкземплярСервера _ЭкземплярСервера;
		/// <summary>
		/// When true, reading ConnectionString yields string.Empty instead of the instance's value.
		/// Writing still goes through to the instance.
		/// </summary>
		private bool _БлокировкаПолученияСтрокиПодключения;

		/// <summary>
		/// Leaves the wrapped instance null, so ЭкземплярСервера has to be assigned before any
		/// interface member is called.
		/// </summary>
		public СайтКонфигуратораПоставщикаХранилищаДанных()
		{
		}

		public СайтКонфигуратораПоставщикаХранилищаДанных(ЭкземплярСервера экземплярСервера)
		{
			ЭкземплярСервера = экземплярСервера;
		}

		public ЭкземплярСервера ЭкземплярСервера
		{
			get { return _ЭкземплярСервера; }
			set { _ЭкземплярСервера = value; }
		}

		public bool БлокировкаПолученияСтрокиПодключения
		{
			get { return _БлокировкаПолученияСтрокиПодключения; }
			set { _БлокировкаПолученияСтрокиПодключения = value; }
		}

		#region Реализация IConfiguratorSite

		public string ConnectionString
		{
			get
			{
				// Only reads are blocked, so a configurator can still store a new connection
				// string while it cannot see the old one.
				if (_БлокировкаПолученияСтрокиПодключения) return string.Empty;

				return _ЭкземплярСервера.СтрокаПодключенияПровайдераХранилищаДанных;
			}
			set
			{
				_ЭкземплярСервера.СтрокаПодключенияПровайдераХранилищаДанных = value;
			}
		}

		public bool IsNew
		{
			get { return _ЭкземплярСервера.Новый; }
		}

		public string[] ServicesDependedOn
		{
			get { return _ЭкземплярСервера.ЗависимостьОтСлужб; }
		}

		public void AddServiceDependedOn(string serviceName)
		{
			_ЭкземплярСервера.ДобавитьЗависимостьОтСлужбы(serviceName);
		}

		public bool[] AddServicesDependedOn(params string[] serviceNames)
		{
			// A null or empty list returns an empty result at once, without calling the instance.
			if (serviceNames == null || serviceNames.Length == 0) return new bool[0];
			return _ЭкземплярСервера.ДобавитьЗависимостьОтСлужб(serviceNames);
		}

		/// <summary>
		/// Each flag bit is tested on its own, so combinations carry over. For example,
		/// IgnoreCase|Prefix becomes ИгнорироватьРегистрСимволов|Префикс. A zero input gives zero,
		/// and bits not tested here are dropped.
		/// </summary>
		private static ЭкземплярСервера.СоответствиеИмениСлужбы _ПреобразоватьServiceNameMatchВСоответствиеИмениСлужбы(ServiceNameMatch serviceNameMatch)
		{
			ЭкземплярСервера.СоответствиеИмениСлужбы результат = 0;
			if ((serviceNameMatch & ServiceNameMatch.IgnoreCase) != 0) результат |= ЭкземплярСервера.СоответствиеИмениСлужбы.ИгнорироватьРегистрСимволов;
			if ((serviceNameMatch & ServiceNameMatch.Prefix) != 0) результат |= ЭкземплярСервера.СоответствиеИмениСлужбы.Префикс;
			if ((serviceNameMatch & ServiceNameMatch.Strict) != 0) результат |= ЭкземплярСервера.СоответствиеИмениСлужбы.Полное;
			if ((serviceNameMatch & ServiceNameMatch.Suffix) != 0) результат |= ЭкземплярСервера.СоответствиеИмениСлужбы.Суффикс;
			return результат;
		}

		public string[] RemoveServicesDependedOn(string serviceName, ServiceNameMatch serviceNameMatch)
		{
			return _ЭкземплярСервера.УдалитьСлужбыИзЗависимостей(
				serviceName,
				_ПреобразоватьServiceNameMatchВСоответствиеИмениСлужбы(serviceNameMatch)
			);
		}

		public bool[] RemoveServicesDependedOn(ServiceNameMatch serviceNameMatch, params string[] serviceNames)
		{
			return _ЭкземплярСервера.УдалитьСлужбыИзЗависимостей(
				_ПреобразоватьServiceNameMatchВСоответствиеИмениСлужбы(serviceNameMatch),
				serviceNames
			);
		}

		public string RecommendedNewDataStorageName
		{
			get { return _ЭкземплярСервера.РекомендованноеИмяХранилищаДанных; }
		}

		#endregion
	}
}
