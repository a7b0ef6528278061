using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Dravodor.FUIS.ErrorUI;
using Dravodor.AdministratorWizard.UI;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.AdministratorWizard.UI
{
	public class UnhandledException
	{
		/// <summary> Обработчик не обработанных исключений. </summary>
		/// <remarks> Как правило, обработкой таких исключений только показывают диалог с просьбой перезапустить приложение. </remarks>
		/// <param name="exception"> Исключение для обработки. </param>
		public static bool ProcessUnhandledException(Exception exception)
		{
			// Order matters: each branch returns, so a type matched earlier wins over a more
			// general one checked later.
			if (exception is omg.org.CORBA.COMM_FAILURE)
			{
				// сервер недоступен
				ExceptionForm.ShowException(Resources.ServerConnectionFailure, Resources.ServerConnectionFailureDesc, JalmeZo.ApplicationServer.ProductName.Name);
				return false;
			}
			if (exception is VirtualContainerExeption)
			{
				// отсутствует модуль бизнес логики
				ExceptionForm.ShowException(exception.Message, exception.ToString(), JalmeZo.ApplicationServer.ProductName.Name);
				return false;
			}
			if (exception is AccessDenied)
			{
				// отсутствует доступ
				ExceptionForm.ShowException(Resources.AccessDeniedMessage, exception.ToString(), JalmeZo.ApplicationServer.ProductName.Name);
				return false;
			}
			if (exception is Win32Exception)
			{
				// ошибка win32
				ExceptionForm.ShowException(exception, JalmeZo.ApplicationServer.ProductName.Name);
				return false;
			}
			if (exception is QuotaLimitExceededException)
			{
				// превышены квоты для данного пользователя
				ExceptionForm.ShowException(exception, JalmeZo.ApplicationServer.ProductName.Name);
				return false;
			}
			// Checked after the more specific server exceptions above, which are handled first.
			if (exception is JalmeZoException)
			{
				// исключение JalmeZo
				ExceptionForm.ShowException(exception, JalmeZo.ApplicationServer.ProductName.Name);
				return false;
			}
			if (exception is COMException)
			{
				// OfficeException or anyone else COM exception
				ExceptionForm.ShowException(exception.Message, exception.ToString(), JalmeZo.ApplicationServer.ProductName.Name);
				return false;
			}
			// неожиданное исключение - предложить перезабустить приложение
			ExceptionForm.ShowException(Resources.ServerWasRestarted, exception.ToString(), JalmeZo.ApplicationServer.ProductName.Name);
			// Only unrecognised exceptions return true, signalling that the application should be
			// restarted; every known kind returns false after its dialog.
			return true;
		}
	}
}
