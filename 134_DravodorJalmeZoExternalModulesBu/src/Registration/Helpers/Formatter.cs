namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers
{
	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;

	using DS;
	using ApplicationServer.ObjectDataManagment;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

	using NumberFormatTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes;
	using DocPropTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes;

	public class Formatter
	{
		IObjectDataManager _Obj;

		public Formatter(IObjectDataManager obj)
		{
			_Obj = obj ?? throw new ArgumentNullException(nameof(obj));
		}

		/// <summary>
		/// Форматирует номер в указанном формате, для указаннго документа
		/// </summary>
		/// <param name="pattern"></param>
		/// <param name="documentOID"></param>
		/// <param name="number"></param>
		/// <returns></returns>
		public string Format(string pattern, OID documentOID, int number)
		{
			if (documentOID.IsEmptyOrUnspecified()) throw new ArgumentException(nameof(documentOID), nameof(documentOID));

			if (String.IsNullOrWhiteSpace(pattern))
				return number.ToString();

			Dictionary<string, string> cache = new Dictionary<string, string>();

			RegDocFieldValueFinder valFinder = new RegDocFieldValueFinder(_Obj, documentOID, cache);

			string res = _FormatNumber(valFinder, pattern, number);
			return String.IsNullOrEmpty(res) ? number.ToString() : res;
		}

		/// <summary>
		/// Форматирует номер для нумератора и документа
		/// </summary>
		/// <param name="numerator"></param>
		/// <param name="documentOID"></param>
		/// <param name="number"></param>
		/// <returns></returns>
		public string Format(OID numerator, OID documentOID, int number)
		{
			if (documentOID.IsEmptyOrUnspecified()) throw new ArgumentException(nameof(documentOID), nameof(documentOID));

			var props = _Obj.GetProperties(numerator, new[] { NumberFormatTag.Pattern.Tag });
			if (props != null && props[0].PropertyTag.Type != DS.ptError.ConstVal && !String.IsNullOrEmpty(props[0].Value.GetstrVal()))
			{
				Dictionary<string, string> cache = new Dictionary<string, string>();

				RegDocFieldValueFinder valFinder = new RegDocFieldValueFinder(_Obj, documentOID, cache);

				string res = _FormatNumber(valFinder, props[0].Value.GetstrVal(), number);
				if (!String.IsNullOrEmpty(res))
					return res;
			}

			return number.ToString();
		}

		/// <summary>
		/// Форматирует номер согласно указанному формату для указанного документа.
		/// </summary>
		/// <param name="valFinder"></param>
		/// <param name="numberFormat"></param>
		/// <param name="number"></param>
		/// <returns></returns>
		string _FormatNumber(RegDocFieldValueFinder valFinder, string numberFormat, int number)
		{
			if (String.IsNullOrEmpty(numberFormat))
				throw new ArgumentNullException(nameof(numberFormat));

			string result = String.Empty;

			//выбираем из полученной строки формата ключевые слова
			var keyWords = _FindKeyWords(numberFormat);
			if (keyWords != null && keyWords.Length > 0)
			{
				//получаем соответствующие каждому ключевому слову значения
				var values = _GetValuesByKeyWords(valFinder, keyWords, number);

				Dictionary<string, string> keyWordByValue = new Dictionary<string, string>();
				// Values are paired with keywords only when the counts match. A lookup that threw
				// yields an empty value in the values list, so the pairing stays aligned.
				if (values != null && values.Length == keyWords.Length)
				{
					for (int i = 0; i < keyWords.Length; i++)
					{
						keyWordByValue[keyWords[i]] = values[i];
					}
				}

				result = _InternalFormat(numberFormat, keyWordByValue);
			}

			return result;
		}

		/// <summary>
		/// выбираем из строки формата ключевые слова
		/// </summary>
		/// <param name="numberFormat"></param>
		/// <returns></returns>
		string[] _FindKeyWords(string numberFormat)
		{
			if (String.IsNullOrEmpty(numberFormat))
				throw new ArgumentNullException(nameof(numberFormat));

			List<string> keyWords = new List<string>();

			//в качестве ключевых слов используються параметры, которые записанные в формате угловых скобок
			// $0/$1/$2 - <DROPPED_CASE_OF_FIRST_RECIPIENT>/<1967>

			//common expression is: format <[^<|>]*>

			string template = "<[^<|>]*>";
			// The pattern matches one bracketed token with no nested brackets, so
			// "<A>/<NUMBER_VALUE>" yields "A" and "NUMBER_VALUE". An empty "<>" is dropped, and a
			// repeated keyword is listed twice.
			MatchCollection mts = Regex.Matches(numberFormat, template, RegexOptions.IgnoreCase);

			foreach (Match mt in mts)
			{
				if (!String.IsNullOrEmpty(mt.Value))
				{
					//устраняем скобки
					string val = mt.Value.Remove(0, 1);
					val = val.Remove(val.Length - 1, 1);

					if (!String.IsNullOrEmpty(val))
					{
						keyWords.Add(val);
					}
				}
			}

			return keyWords.ToArray();
		}
		/// <summary>
		/// По ключевому слову находит соответствующее значение из поля документа
		/// </summary>
		/// <param name="keyWords"></param>
		/// <returns></returns>
		string[] _GetValuesByKeyWords(RegDocFieldValueFinder valFinder, string[] keyWords, int number)
		{
			if (keyWords == null) 
				throw new ArgumentNullException(nameof(keyWords));

			List<string> values = new List<string>();
			foreach (var word in keyWords)
			{
				try
				{
					//если это ключевое слово для вывода номера из поля NUMBER, 
					//данный номер еще не внесен в поле и нам его необходиом отдать 
					//возвращаем то что пришло в ФМ
					if (word.Equals("NUMBER_VALUE"))
					{
						values.Add(number.ToString());
					}
					//если не пусто
					else if (!String.IsNullOrEmpty(word))
						//поулчаем соответствующее полю значение в строковой форме
						values.Add(valFinder.GetValueByKeyWord(word));
				}
				catch (Exception)
				{
					values.Add(String.Empty);
				}
			}

			return values.ToArray();
		}

		/// <summary>
		/// производит заполнение формата переданными значениями по ключевым словам
		/// keyWordsList - формат значений
		/// </summary>
		/// <param name="numberFormat"></param>
		/// <param name="keyWordsAndValues"></param>
		/// <returns></returns>
		string _InternalFormat(string numberFormat, Dictionary<string, string> keyWordsAndValues)
		{
			if (String.IsNullOrEmpty(numberFormat))
				throw new ArgumentNullException(nameof(numberFormat));

			if (keyWordsAndValues == null)
				throw new ArgumentNullException(nameof(keyWordsAndValues));

			foreach (var pair in keyWordsAndValues)
			{
				string keyWord = pair.Key.Insert(0, "<");
				keyWord = keyWord.Insert(keyWord.Length, ">");
				// String.Replace substitutes every occurrence of the placeholder, so a keyword
				// repeated in the pattern is filled everywhere.
				numberFormat = numberFormat.Replace(keyWord, pair.Value);
			}

			return numberFormat;
		}
	}
}
