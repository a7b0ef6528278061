/*
 * Works out the path of the solution dump used for installation. A non-empty file name passed to
 * the constructor is kept as it is. Otherwise the Solution subfolder of the installation folder is
 * searched for solution.fdmp, then for demo.fdmp. When neither file exists, the path is empty and
 * ФайлНайден reports false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.XPath;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	/// <summary>
	/// Содержит путь к файлу с решением.
	/// </summary>
	public class ФайлРешения
	{
		private string _ПапкаИзКоторойПроизводитсяИнсталляция = String.Empty;
		private string _ПутьКФалуРешенияJalmeZo = string.Empty;

		public ФайлРешения(string папкаИзКоторойПроизводитсяИнсталляция, string имяФайлаДампаРешения)
		{
			_ПапкаИзКоторойПроизводитсяИнсталляция = папкаИзКоторойПроизводитсяИнсталляция;
			// A non-empty explicit name is accepted without checking that the file exists.
			if ( !String.IsNullOrEmpty( имяФайлаДампаРешения ) )
			{
				_ПутьКФалуРешенияJalmeZo = имяФайлаДампаРешения;
			}
			_НайтиФайлыСРешением();
		}

		/// <summary>
		/// Ищет файл с решением в папке Solution.
		/// </summary>
		private void _НайтиФайлыСРешением()
		{
			string папкаСрешением = Path.Combine(_ПапкаИзКоторойПроизводитсяИнсталляция, "Solution");

			if ( String.IsNullOrEmpty( _ПутьКФалуРешенияJalmeZo ) )
			{
				// For an installation folder X, the first candidate is X\Solution\solution.fdmp;
				// demo.fdmp is tried only when that file is missing.
				_ПутьКФалуРешенияJalmeZo = Path.Combine(папкаСрешением, "solution.fdmp");
				bool странуствует = File.Exists(_ПутьКФалуРешенияJalmeZo);

				if ( !странуствует )
				{
					_ПутьКФалуРешенияJalmeZo = Path.Combine(папкаСрешением, "demo.fdmp");
					странуствует = File.Exists(_ПутьКФалуРешенияJalmeZo);
					if ( !странуствует )
					{
						// Reset to empty so that a failed search reads as not found instead of
						// keeping the last path tried.
						_ПутьКФалуРешенияJalmeZo = String.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Путь к файлу с решением JalmeZo
		/// </summary>
		public string ПутьКФалуРешенияJalmeZo
		{
			get
			{
				return _ПутьКФалуРешенияJalmeZo;
			}
		}

		/// <summary>
		/// Проверяет, был ли найден файл с решением.
		/// </summary>
		public bool ФайлНайден
		{
			get
			{
				return !String.IsNullOrEmpty( ПутьКФалуРешенияJalmeZo ) ? true : false;
			}
		}
	}
}
