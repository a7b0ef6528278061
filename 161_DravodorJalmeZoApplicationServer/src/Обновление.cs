using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	/// <summary>
	/// Класс представляет собой реплику информации, необходимой для выполнения обновления инсталляции сервера JalmeZo.
	/// Содержит информацию о старых инсталляциях, модель данных которых необходимо перемесить в новую установку.
	/// </summary>
	public class JalmeZoApplicationServerInstallationUpgradeReplica
	{
		/// <summary>
		/// Полный путь к папке предыдущей инсталляции.
		/// </summary>
		public string PreviousInstallationFolder;
	}

	/// <summary>
	/// Обновление...
	/// </summary>
	internal static class Обновление
	{
		private static string _ИмяФайлаРеплики;

		private static string ИмяФайлаРеплики
		{
			get
			{
				if (_ИмяФайлаРеплики == null)
				{
                    _ИмяФайлаРеплики = Path.GetFullPath(Path.Combine(Application.LocalUserAppDataPath, @"..\InstallationUpgradeReplica.xml"));
				}
				return _ИмяФайлаРеплики;
			}
		}

		private static bool РепликаСуществует
		{
			get
			{
				return File.Exists(ИмяФайлаРеплики);
			}
		}

		private static JalmeZoApplicationServerInstallationUpgradeReplica Реплика
		{
			get
			{
				XmlSerializer serializer = new XmlSerializer(typeof (JalmeZoApplicationServerInstallationUpgradeReplica));
				using (Stream stream = File.OpenRead(ИмяФайлаРеплики))
				{
					return (JalmeZoApplicationServerInstallationUpgradeReplica) serializer.Deserialize(stream);
				}
			}
			set
			{
				XmlSerializer serializer = new XmlSerializer(typeof (JalmeZoApplicationServerInstallationUpgradeReplica));
				using (Stream stream = File.Create(ИмяФайлаРеплики))
				{
					serializer.Serialize(stream, value);
				}
			}
		}

		/// <summary>
		/// Удалить реплику с обновления.
		/// </summary>
		public static void УдалитьРеплику()
		{
			File.Delete(ИмяФайлаРеплики);
		}

		/// <summary>
		/// Выполняет обновление, если имеется подходящая реплика.
		/// Каждый проводимый этап обновления фиксируется в трассировке.
		/// </summary>
		/// <returns>Признак произведённого обновления.</returns>
		public static bool ПопробоватьВыполнить()
		{
            Trace.TraceInformation(Resource.String29);
            Trace.Indent();

			try
			{
				if (РепликаСуществует)
				{
                    Trace.TraceInformation(Resource.String28);

					JalmeZoApplicationServerInstallationUpgradeReplica реплика = Реплика;

                    Trace.TraceInformation(Resource.String27);

					string папкаИнсталяции = ЛокаторПапкиИнсталляции.Найти();

                    Trace.TraceInformation(Resource.String26, папкаИнсталяции);

					if (false == ПутьФайловойСистемы.Равны(реплика.PreviousInstallationFolder, папкаИнсталяции))
					{
                        Trace.TraceInformation(Resource.String25, реплика.PreviousInstallationFolder);

						Directory.Move(Path.Combine(реплика.PreviousInstallationFolder, "Instances"), Path.Combine(папкаИнсталяции, "Instances"));
					}

                    Trace.TraceInformation(Resource.String24);

					УдалитьРеплику();

                    Trace.TraceInformation(ProductName.Name);

					return true;
				}
				else
				{
                    Trace.TraceInformation(Resource.String22);

					return false;
				}
			}
			finally
			{
				Trace.Unindent();
			}
		}

		/// <summary>
		/// Формирует и сохраняет реплику информации, необходимой для обновления установки.
		/// </summary>
		public static void СохранитьИнформациюДляВыполнения()
		{
			JalmeZoApplicationServerInstallationUpgradeReplica реплика = new JalmeZoApplicationServerInstallationUpgradeReplica();
			реплика.PreviousInstallationFolder = ЛокаторПапкиИнсталляции.Найти();
			Реплика = реплика;
		}
	}
}
