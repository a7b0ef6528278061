using System;
using System.Configuration.Install;
using System.Collections.Specialized;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты
	{
	/// <summary>
	/// Класс анализирует аргументы командной строки. Командной строкой считается строка, из которой затем осуществлялось создание массива string[].
	/// </summary>
	internal static class АнализаторКоманднойСтроки
		{
		/// <summary>
		/// Анализирует командную строку и формирует словарь параметров.
		/// </summary>
		/// <remarks>
		/// Допускаются два типа параметров командной строки:
		/// <para>/имя=значение. Например: /before=УстановлятьТолькоДляВсехПользователей</para>
		/// <para>или</para>
		/// <para>/имя значение. Например: /before УстановлятьТолькоДляВсехПользователей</para>
		/// </remarks>
		public static StringDictionary Анализировать(string[] аргументыКоманднойСтроки)
			{
			// StringDictionary stores keys in lower case, so switches are case-insensitive. A
			// repeated switch keeps its last value.
			StringDictionary словарьРезультата = new StringDictionary();
			for(int i = 0; i < аргументыКоманднойСтроки.Length; i++)
				{
				string текущийПараметр = аргументыКоманднойСтроки[i];
				if(!текущийПараметр.StartsWith("/") && !текущийПараметр.StartsWith("-"))
					{
					throw new ApplicationException(string.Format(Resource.String66, текущийПараметр));
					}

				// "-name", "--name" and "/name" all become the key "/name".
				текущийПараметр = "/" + текущийПараметр.TrimStart('-', '\\', '/');
				// The split is done only at the first '=', so "/a=b=c" gives the key "/a" and the
				// value "b=c".
				string[] параметрСплит = текущийПараметр.Split(new char[] { '=' }, 2);
				if(параметрСплит.Length == 1)
					{//если мы здесь, значит параметр в формате "/b значение". Читаем еще один параментр, который и будет значением.
					// The next argument is taken as the value as it stands, even if it starts with
					// '/' or '-'.
					i++;
					//проверка, что "хвостовой" параметр есть
					if(i >= аргументыКоманднойСтроки.Length)
						{
						throw new ApplicationException(string.Format( Resource.String65, текущийПараметр));
						}

					// Trailing backslashes are removed, so "C:\Dir\" becomes "C:\Dir".
					словарьРезультата[текущийПараметр] = аргументыКоманднойСтроки[i].TrimEnd('\\');
					}
				else
					{
					словарьРезультата[параметрСплит[0]] = параметрСплит[1].TrimEnd('\\');
					}
				}

			return словарьРезультата;
			}
		}
	}
