/*
 * Wizard page that checks the operating system and configures the firewall on a background task.
 * For any action other than uninstallation it requires a Win32NT platform, makes sure the event
 * log service is running and validates MSXML2, reporting progress at fixed percentages. Firewall
 * configuration runs for every action: installation and recovery add four allowed programs,
 * uninstallation removes the same four. Firewall errors are only traced, while check failures
 * throw and end the work with an exception, which this page turns into a БазоваяСтраницаНеудачи.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using PS = Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ПроверкаИНастройкаОС;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
using System.ServiceProcess;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ПроверкаИНастройкаОС
{
	internal class Страница : БазоваяСтраницаВыполненияФоновойЗадачи
	{
		private РежимРаботы _РежимРаботы;
		private System.ComponentModel.IContainer components;


		private Страница()
		{
			InitializeComponent();
		}

		public Страница(РежимРаботы режимРаботы)
		{
			InitializeComponent();

			_РежимРаботы = режимРаботы;

			ЗапуститьФоновуюЗадачу();
		}


		protected override string ПолучитьСообщениеОВнутреннейОшибке()
		{
			return Properties.LocalizableResources.OSVerificationAndTuningInternalError;
		}


		protected override Dravodor.FUIS.Wizard.Page СоздатьСтраницуНеудачи(
			Exception исключение)
		{
			return new БазоваяСтраницаНеудачи(исключение);
		}

		protected override void ВыполнитьРаботу()
		{
			// Uninstallation skips every check and goes straight to the firewall step.
			if (_РежимРаботы.Действие != РежимРаботы.Действия.Деинсталляция)
			{ // Секция выполнения при установке и обновлении
				ФоноваяЗадача.ReportProgress(5, PS.Resource.String20);

				// Non-NT platforms are rejected before any service or component check runs.
				if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				{
					throw new ИсключениеОНесоответствииОСТребованиям(
						String.Format(PS.Resource.String19, Dravodor.JalmeZo.ApplicationServer.ProductName.Name));
				}

				_ВалидацияСлужбыЖурналирования();

				_ВалидацияMSXML2();
			}

			_НастройкаСетевогоЭкрана();
		}

		private void _ВалидацияСлужбыЖурналирования()
		{
			ФоноваяЗадача.ReportProgress(40, PS.Resource.String18);

			using (ServiceController службаЖурналирования = new ServiceController("Eventlog"))
			{
				// A running service passes at once; only a stopped or pending one is started.
				if (службаЖурналирования.Status != ServiceControllerStatus.Running)
				{
					ФоноваяЗадача.ReportProgress(45);

					Exception исключение = null;

					bool проваленЗапуск = false;
					// A failed Start is kept as the inner exception of the requirements exception
					// thrown below.
					try
					{
						службаЖурналирования.Start();
					}
					catch (Exception исключ)
					{
						исключение = исключ;
						проваленЗапуск = true;
					}

					if (!проваленЗапуск)
					{
						ФоноваяЗадача.ReportProgress(50);
						// Waits up to Валидация.ТаймаутЗапускаСлужб for the service to reach
						// Running.
						службаЖурналирования.WaitForStatus(
							ServiceControllerStatus.Running, Валидация.ТаймаутЗапускаСлужб);
						ФоноваяЗадача.ReportProgress(60);

						// A service that still isn't running after the wait also fails, with a
						// null inner exception.
						if (службаЖурналирования.Status != ServiceControllerStatus.Running)
							проваленЗапуск = true;
					}

					if (проваленЗапуск)
					{
						throw new ИсключениеОНесоответствииОСТребованиям(
							String.Format(Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ПроверкаИНастройкаОС.Валидация.СообщениеОНевозможностиЗапускаСлужбы,
							PS.Resource.String17), исключение);
					}
				}
			}

			ФоноваяЗадача.ReportProgress(65);
		}

		private void _ВалидацияMSXML2()
		{
			ФоноваяЗадача.ReportProgress(98, PS.Resource.String13);

			Валидация.ВалидацияMSXML2();
		}

		private void _НастройкаСетевогоЭкрана()
		{
			ФоноваяЗадача.ReportProgress(98, PS.Resource.String7);

			Trace.TraceInformation(PS.Resource.String6);

			// Any exception other than ThreadAbortException is traced and swallowed, so a firewall
			// problem never fails the page.
			try
			{
				if (Deployment.InstallRetinue.Firewall.Supported)
				{
					// Any other action value leaves the firewall unchanged.
					switch (_РежимРаботы.Действие)
					{
						case РежимРаботы.Действия.Инсталляция:
						case РежимРаботы.Действия.Восстановление:
							Deployment.InstallRetinue.Firewall.AddAllowedProgram(
								СборИнформации.ЛокаторПриложений.СерверПриложенийJalmeZo, // name
								String.Format(PS.Resource.String4, Dravodor.JalmeZo.ApplicationServer.ProductName.Name)); // friendlyName

							Deployment.InstallRetinue.Firewall.AddAllowedProgram(
								СборИнформации.ЛокаторПриложений.УтилитаИмпортаЭкспортаРешенийJalmeZo, // name
								String.Format(PS.Resource.String3, Dravodor.JalmeZo.ApplicationServer.ProductName.Name)); // friendlyName

							Deployment.InstallRetinue.Firewall.AddAllowedProgram(
								СборИнформации.ЛокаторПриложений.BuiltInMySQLServer, // name
								String.Format(PS.Resource.String21, Dravodor.JalmeZo.ApplicationServer.ProductName.Name)); // friendlyName

							Deployment.InstallRetinue.Firewall.AddAllowedProgram(
								СборИнформации.ЛокаторПриложений.DigitalSignatureProcessor, // name
								String.Format(PS.Resource.DigitalSignatureProcessor, Dravodor.JalmeZo.ApplicationServer.ProductName.Name)); // friendlyName
							break;
						// Removes the same four programs that installation and recovery add.
						case РежимРаботы.Действия.Деинсталляция:
							Deployment.InstallRetinue.Firewall.DeleteAllowedProgram(
								СборИнформации.ЛокаторПриложений.СерверПриложенийJalmeZo);

							Deployment.InstallRetinue.Firewall.DeleteAllowedProgram(
								СборИнформации.ЛокаторПриложений.УтилитаИмпортаЭкспортаРешенийJalmeZo);

							Deployment.InstallRetinue.Firewall.DeleteAllowedProgram(
								СборИнформации.ЛокаторПриложений.BuiltInMySQLServer);

							Deployment.InstallRetinue.Firewall.DeleteAllowedProgram(
								СборИнформации.ЛокаторПриложений.DigitalSignatureProcessor);
							break;
					}
				}
				else
					Trace.TraceInformation(PS.Resource.String5);
			}
			catch (System.Threading.ThreadAbortException) { throw; }
			catch (Exception исключение)
			{
				Trace.TraceError(PS.Resource.String2, исключение);
			}

			// Traced on every path, including after a swallowed error or an unsupported firewall.
			Trace.TraceInformation(PS.Resource.String1);
		}


		protected override void Dispose(
			bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Страница));
			((System.ComponentModel.ISupportInitialize)(this.Картинка)).BeginInit();
			this.SuspendLayout();
			// 
			// Картинка
			// 
			this.Картинка.Image = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.FINDCOMP_00;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "Страница";
			this.PageTitleImage = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.SearchAndProcess;
			((System.ComponentModel.ISupportInitialize)(this.Картинка)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
