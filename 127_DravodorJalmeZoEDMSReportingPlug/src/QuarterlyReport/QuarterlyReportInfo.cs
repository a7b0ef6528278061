using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport
{
	/// <summary>
	/// Информация плагина.
	/// </summary>
	public class QuarterlyReportInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp
	{
		#region IFormInfo Members

		/// <summary>
		/// Контекст, в котором возможен запуск формы.
		/// </summary>
		public FormContext Context
		{
			get
			{
				// The form is offered only when an object is opened for editing or viewing.
				return FormContext.Inplace | FormContext.Inplace;
			}
		}

		/// <summary>
		/// Приоритет формы (0-низкий, i-выше).
		/// </summary>
		public FormPriority Priority
		{
			get
			{
				return FormPriority.Normal;
			}
		}

		/// <summary>
		/// Создание экземпляра формы.
		/// </summary>
		/// <returns></returns>
		public IForm CreateInstance()
		{
			return new QuarterlyReport();
		}

		/// <summary>
		/// Копирование элемента.
		/// </summary>
		/// <returns></returns>
		public IFormInfo Clone()
		{
			// Cloning is not supported; the caller receives null.
			return null;
		}

		/// <summary>
		/// Иконка формы.
		/// </summary>
		public System.Drawing.Image Icon
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Уникальное имя формы. Используется для запуска формы.
		/// </summary>
		public string UniqueName
		{
			get
			{
				return QuarterlyReport.UniqueName;
			}
		}

		/// <summary>
		///  Имя формы, отображаемое пользователю.
		/// </summary>
		public string Name
		{
			get
			{
				return Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.Resource.PointRouteQuarterlyReportDescription;
			}
		}

		/// <summary>
		/// Описание формы, отображаемое пользователю.
		/// </summary>
		public string Description
		{
			get
			{
				return Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.Resource.PointRouteQuarterlyReportDescription;
			}
		}

		/// <summary>
		/// Категории формы.
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				// The category name is derived from UniqueName, so renaming the form changes its
				// category too.
				return new string[] { @"JalmeZo.EDMS.Reporting." + QuarterlyReport.UniqueName };
			}
		}

		/// <summary>
		///  Возвращение имен атрибутов класса формы по имени категории
		/// </summary>
		/// <param name="categoryName"> имя категории</param>
		/// <returns>Имена атрибутов</returns>
		public string[] GetCategoryAttributeNames( string categoryName )
		{
			return null;
		}

		/// <summary>
		///   URI модуля, к которому принадлежит форма. См. схему URI JalmeZo.
		/// </summary>
		public string URL
		{
			get
			{
				// This module URI ties the form to its module, so it must stay in step with the
				// module registration.
				return "000000045CCF704812E94B38BF4465EC622CB46E";
			}
		}
		#endregion

		#region ICommandsInfo Members

		/// <summary>
		///  Возвращение списка команд процессинга входящих сообщений
		/// </summary>
		public IActionInfo[] ActionInfos
		{
			get
			{
				System.Collections.Generic.List<IActionInfo> actionInfos = new System.Collections.Generic.List<IActionInfo>();
				// The standard property-control actions come first, then the two report actions,
				// which are ordered by the values 20/21 and 1/2.
				actionInfos.AddRange( Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos );

				//Генератор отчетов для процессинга обращений.
				ActionInfo actionGenerateReport = new ActionInfo(
					QuarterlyReport.ActionGenerateReportName,
					Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.Resource.ActionGenerateReport_Description,
					Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.Resource.ActionGenerateReport_Description,
					Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl.Resource.document_gear,
					20, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile,
					null, false, Shortcut.None, 1 );
				actionInfos.Add( actionGenerateReport );



				ActionInfo actionReportSettings = new ActionInfo(
					QuarterlyReport.ActionReportSettingsName,
					Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.Resource.ActionReportSettings_Description,
					Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.Resource.ActionReportSettings_Description,
					Resource.document_gear,
					21, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile,
					null, false, Shortcut.None, 2 );
				actionInfos.Add( actionReportSettings );
				return actionInfos.ToArray();
				
			}
		}
		#endregion
	}
}
