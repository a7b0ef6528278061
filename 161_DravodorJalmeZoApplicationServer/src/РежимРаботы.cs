/*
 * Turns the parsed command-line dictionary into the configurator's run mode: the action, the
 * silent flag, the upgrade flag, the source folder and the nested _Авто settings that decide
 * whether automatic setup can run. The constructor reads the UI keys first, then the action; for
 * install, the action step also performs a pending upgrade through Обновление. It then checks that
 * the upgrade flag fits the action, and only after that resolves the source folder, because _Авто
 * is built last from it. StringDictionary keys are case-insensitive, so "/SOURCEDIR" and
 * "/sourcedir" name the same entry.
 */
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ПроверкаИНастройкаОС;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СерверJalmeZo;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СерверSQL;
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	public class РежимРаботы
	{    
        public enum Действия
        {
            // Состяние конфигурации которое запускается после установки
            Настройка,

            // Установка
            Инсталляция,

            // Удаление
            Деинсталляция,

            // Завершение установки (commit)
            Восстановление
        }

        // Уровень открытого интерфейса установщика
        // 0 - 3 - тихий режим
        // 4 и больше - комплектное GUI
        public const string UI_LEVEL = "/uilevel";        

		public readonly Действия Действие;

        public readonly bool ОбновлениеИнсталляции;
        public readonly string ПапкаИзКоторойПроизводитсяИнсталляция;
		public readonly bool SilentMode;
		public readonly string AllRemove;
		public readonly _Авто Авто;

	    public class _Авто
		{
			/// <summary>
			/// Set only at the end of the constructor, when a license file is found and either it
			/// comes from a zip or the solution file exists; otherwise it stays false.
			/// </summary>
			public readonly bool Включен;
			public readonly string ИмяЭкземпляраСервераПоУмолчанию;
			
			public readonly string ИмяФайлаЛицензии;
			public readonly string СтрокаПодключения;
			public readonly string ИмяФайлаДампаРешения;

			/// <summary>
			/// Returns the inner text of the first node that matches the XPath, or null when
			/// nothing matches.
			/// </summary>
			private static String _ПолучитьЗначение(System.Xml.XmlDocument xmlDocument, string xpath)
			{
				var xmlNode = xmlDocument.SelectSingleNode(xpath);
				if (xmlNode == null)
				{
					return null;
				}
				return xmlNode.InnerText;
			}
			

			private СерверSQL.УстановкаСервераSQLИнфо _УстановкаСервераSQLИнфо;

			public СерверSQL.УстановкаСервераSQLИнфо УстановкаСервераSQLИнфо
			{
				get
				{
					return _УстановкаСервераSQLИнфо;
				}
			}

			private ФайлРешения _ФайлРешения;

			public ФайлРешения ФайлРешения
			{
				get
				{
					return _ФайлРешения;
				}
			}

            /// <summary>
            /// True only when automatic mode is on, SQL server info exists with a found server
            /// version, and the solution file was found; Commit uses this to decide whether to run
            /// the MSXML2 check.
            /// </summary>
            public bool НужнаНастройкаСервераSQL
            {
                get
                {
                    return Включен &&                          
                           _УстановкаСервераSQLИнфо != null &&
                           (_УстановкаСервераSQLИнфо.ВерисяСервераSQL != НайденыеСервераSQL.Ненайдено) &&
                           _ФайлРешения != null &&
                           _ФайлРешения.ФайлНайден;
                }
            }

			internal _Авто(StringDictionary параметрыКоманднойСтроки, string папкаИзКоторойПроизводитсяИнсталляция)
			{
				// With no source folder every field keeps its default: Включен is false and the
				// SQL info and solution file are null, so НужнаНастройкаСервераSQL is false.
				if (папкаИзКоторойПроизводитсяИнсталляция == null) // если конфигуратор не запущен из папки инсталляции
				{
					return;
				}

				ИмяЭкземпляраСервераПоУмолчанию = параметрыКоманднойСтроки["/instanceName"];

				// Only ThreadAbortException is caught, and it is rethrown, so any other exception
				// from the helper constructors leaves this constructor and the РежимРаботы
				// constructor as well.
				try
				{
					
					_УстановкаСервераSQLИнфо = new УстановкаСервераSQLИнфо(папкаИзКоторойПроизводитсяИнсталляция);

					// ИмяФайлаДампаРешения has not been assigned yet, so null is passed here; the
					// field then takes the path that ФайлРешения resolved.
					_ФайлРешения = new ФайлРешения(папкаИзКоторойПроизводитсяИнсталляция, ИмяФайлаДампаРешения);
					ИмяФайлаДампаРешения = _ФайлРешения.ПутьКФалуРешенияJalmeZo;

					// СтрокаПодключения is not assigned before this point, so the default
					// administrator connection string is always used.
					if (string.IsNullOrEmpty(СтрокаПодключения))
					{
						СтрокаПодключения = string.Format("AuthenticationAlgorithm=JalmeZo;Login={0};Password={1}", "Administrator", "123");
					}

					// по умолчанию - тоже, что и имя продукта
					if (string.IsNullOrEmpty(ИмяЭкземпляраСервераПоУмолчанию))
					{
						ИмяЭкземпляраСервераПоУмолчанию = ProductName.Name;
					}

                    // Важно понимать, как только будет установлено свойство флаг Включён, 
                    // будет запущена автоматическая настройка.
					ФайлЛицензии _ФайлЛицензии = new ФайлЛицензии(папкаИзКоторойПроизводитсяИнсталляция, ИмяФайлаЛицензии);
                    // The license file name passed on the line above was likewise still null; the
                    // field now takes the resolved path.
                    ИмяФайлаЛицензии = _ФайлЛицензии.ПутьКфайлуЛицензии;

					if (_ФайлЛицензии.ФайлНайден)
					{
						if (_ФайлЛицензии.LicenseFromZip)
						{
							Включен = true;
						}
						else
						{
							// Без файла решения автоматическая настройка невозможна
							if (_ФайлРешения.ФайлНайден)
							{
								Включен = true;
							}
						}
					}
				}
				catch (ThreadAbortException)
				{
					throw;
				}
			}

			public override string ToString()
			{
				return string.Format(Resource.String9, Включен, ИмяФайлаЛицензии, СтрокаПодключения, ИмяФайлаДампаРешения, ИмяЭкземпляраСервераПоУмолчанию);
			}
		}

		public РежимРаботы(StringDictionary параметрыКоманднойСтроки)
		{            
			String val = string.Empty;
			// Any non-blank /silent value, even "false", turns silent mode on.
			String value = параметрыКоманднойСтроки["/silent"];
			if (!string.IsNullOrWhiteSpace(value))
			{
				SilentMode = true;
			}

			String uiValue = параметрыКоманднойСтроки[UI_LEVEL];
			if (!string.IsNullOrWhiteSpace(uiValue))
			{
                // Quotes are stripped first, so "\"2\"" parses as 2 and gives silent mode; a value
                // that does not parse leaves silent mode unchanged, whereas Commit treats such a
                // value as silent.
                uiValue = uiValue.Trim('"');
				int iVal;

                // На уровнях 0 - 3 наш интерфейс не показывается, работаем в тихом режиме.
                if (int.TryParse(uiValue, out iVal) && iVal <= 3)
				{
					SilentMode = true;
				}
			}
            
			val = параметрыКоманднойСтроки["/action"];

			switch (val)
			{
				case "install":
					Действие = Действия.Инсталляция;

                    try
                    {
                        // Performs the pending upgrade right away; failures other than thread
                        // abort are only traced, and ОбновлениеИнсталляции then stays false.
                        ОбновлениеИнсталляции = Обновление.ПопробоватьВыполнить();
                    }
                    catch (ThreadAbortException)
                    {
                        throw;
                    }
					catch (Exception ex)
					{
                        Trace.TraceError(ex.ToString());
					} 

					Trace.TraceInformation(Resource.String19, ОбновлениеИнсталляции);

					break;
				case "uninstall":
					Действие = Действия.Деинсталляция;

                    var upgradingproductcode = параметрыКоманднойСтроки["/upgradingproductcode"];
					// Uninstall counts as an upgrade when /upgradingproductcode is non-empty.
					ОбновлениеИнсталляции = !string.IsNullOrEmpty(upgradingproductcode);

					string allRemovevalue = параметрыКоманднойСтроки["/allremove"];
					if (!string.IsNullOrEmpty(allRemovevalue))
					{
                        // Мы не знаем, почему в ключе /allremove бывают кавычки.
                        allRemovevalue = allRemovevalue.Trim('"');
						AllRemove = allRemovevalue;
					}

					Trace.TraceInformation(Resource.String18, ОбновлениеИнсталляции);

					break;
				case "commit":
					Действие = Действия.Восстановление;
					break;
				// A missing or empty /action starts the configurator for ordinary setup.
				case "":
				case null:
					Действие = Действия.Настройка;
					break;
				default:
					// Any other action value is rejected with an exception, which aborts
					// construction.
					throw new ApplicationException(String.Format(Resource.String17, "action"));
			}
			 
			// Enforces the rule that the upgrade flag goes only with install or uninstall.
			if (ОбновлениеИнсталляции && Действие != Действия.Инсталляция && Действие != Действия.Деинсталляция)
			{
				throw new ApplicationException(String.Format(Resource.String16, Resource.String15 + Действие.ToString()));
			}

			ПапкаИзКоторойПроизводитсяИнсталляция = параметрыКоманднойСтроки["/SOURCEDIR"];

            // A bootstrapper path overrides /sourcedir; it names a file, so its directory is used.
            string кандидат = параметрыКоманднойСтроки["/BOOTSTRAPPERPATH"];
			if (кандидат != null)
			{
                ПапкаИзКоторойПроизводитсяИнсталляция = Path.GetDirectoryName(кандидат);
			}

			// Кто-то сюда прописал сетевой путь "\\server\share" в виде "\server\share".
			// Что добавляет проблем в разрешении пути к себе самому.
			if (ПапкаИзКоторойПроизводитсяИнсталляция != null && ПапкаИзКоторойПроизводитсяИнсталляция.StartsWith(@"\") && !ПапкаИзКоторойПроизводитсяИнсталляция.StartsWith(@"\\"))
			{
				// Example: "\srv\share" becomes "\\srv\share"; unlike the installer, this code
				// does not trim trailing backslashes.
				ПапкаИзКоторойПроизводитсяИнсталляция = @"\" + ПапкаИзКоторойПроизводитсяИнсталляция;
			}

			// Built last because _Авто needs the resolved folder.
			Авто = new _Авто(параметрыКоманднойСтроки, ПапкаИзКоторойПроизводитсяИнсталляция);
		}

		public string ПутьКПапкеСИнстансами
		{
			get
			{
				// The folder comes from УправлениеАвтоматическойУстановкой.ИмяПапкиСервера, not
				// from the source folder.
				var пути = Path.Combine(УправлениеАвтоматическойУстановкой.ИмяПапкиСервера, "Instances");
				return пути;
			}
		}


		public bool ПроверкаНаличияСтарыхИнстансов
		{ 
			get
			{
				// True only when the Instances folder exists and has at least one subdirectory.
				return Directory.Exists(ПутьКПапкеСИнстансами) && Directory.GetDirectories(ПутьКПапкеСИнстансами).Length > 0;
			}
		}


		public override string ToString()
		{
			// Writes one labelled line each for the action, the upgrade flag and the folder, then
			// the _Авто text between the " ->" and " <-" lines.
			StringBuilder sb = new StringBuilder();
			sb.Append(Resource.String14).Append(": ").Append(Действие);
			sb.AppendLine();
			sb.Append(Resource.String13).Append(": ").Append(ОбновлениеИнсталляции);
			sb.AppendLine();
			sb.Append(Resource.String12).Append(": ").Append(ПапкаИзКоторойПроизводитсяИнсталляция);
			sb.AppendLine();
			sb.AppendLine(" ->");
			sb.Append(Resource.String11).Append(':');
			sb.AppendLine();
			sb.AppendLine(Авто.ToString());
			sb.AppendLine(" <-");
			return sb.ToString();
		}
	}
}
