using System;
using System.Diagnostics;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;

using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
	/// <summary>
	/// Элемент управления настройкой видимости маршрутов по умолчанию.
	/// </summary>
	internal partial class WorkflowVisibilityControl : UserControl, IRouteManagementSettingsControl
	{
		/// <summary>
		/// Сохранённое значение признака видимости маршрутов всем по умолчанию.
		/// </summary>
		private bool _RoutesVisibleToALLByDefault;
		/// <summary>
		/// Сессия работы с СД.
		/// </summary>
		private IJalmeZoSession _Session;
		
		/// <summary>
		/// Инициализирует экземпляр класса.
		/// </summary>
		public WorkflowVisibilityControl()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Получить или установить ссылку на страницу свойств.
		/// </summary>
		public IRouteManagementHostForm HostForm
		{
			get;
			set;
		}
		
		/// <summary>
		/// Подключает свойство объекта к элементам управления окна.
		/// </summary>
		/// <param name="objectHolder">Свойство объекта.</param>
		public void ActivateRoutine(IObjectHolder objectHolder)
		{
			// Reset first, so a missing property on the routes root means "not visible to all" and
			// nothing carries over from an earlier activation.
			_RoutesVisibleToALLByDefault = false;
			_Session = ((ISessionHolder)objectHolder).Session;
			IPropertyValueHolder[] values = _Session.GetObjectProperties(RoutesRoot.OID,
				new DS.TPropertyTag[] { RoutesRoot.Attributes.RoutesVisibleToAllDefaultState.Tag });
			// One tag was requested, so the only entry is that property; when it does not exist,
			// the default false is kept.
			if (values[0].Exists)
			{
				_RoutesVisibleToALLByDefault = values[0].Property.GetbVal();
			}
			// The box is set before the handler is attached, so loading the saved value does not
			// mark the page as changed.
			_CheckBoxRoutesVisibleToALLByDefault.Checked = _RoutesVisibleToALLByDefault;
			_CheckBoxRoutesVisibleToALLByDefault.CheckedChanged += new EventHandler(_CheckBoxRoutesVisibleToALLByDefault_CheckedChanged);
		}
		
		/// <summary>
		/// Получить булевое значение - были ли изменения в элементе управления.
		/// </summary>
		public bool Dirty
		{
			get
			{
				// Compared with the saved value, so checking and then unchecking the box makes the
				// page clean again.
				return _CheckBoxRoutesVisibleToALLByDefault.Checked != _RoutesVisibleToALLByDefault;
			}
		}
		
		private void _CheckBoxRoutesVisibleToALLByDefault_CheckedChanged(object sender, EventArgs e)
		{
			HostForm.RaiseDirtyChanged();
		}
		
		private void _LinkLabelRoutesVisibleToALLByDefault_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Any failure to get or open the help address is ignored, and the link then does
			// nothing.
			try
			{
				string helpUrl = HelpManager.GetHelpUrl("00000000630F6A2E3BC944509479944CCF5146CD", _Session);
				if (!string.IsNullOrEmpty(helpUrl))
				{
					Process.Start(helpUrl);
				}
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Выполняет действия после сохранения изменений.
		/// </summary>
		public void SaveCompleted()
		{
			// The saved value becomes the new baseline, so Dirty turns false and the next save
			// does not write again.
			_RoutesVisibleToALLByDefault = _CheckBoxRoutesVisibleToALLByDefault.Checked;
		}
		
		/// <summary>
		/// Сохраняет свойство в объект СМ.
		/// </summary>
		public void SaveRoutine()
		{
			// Written only when the box differs from the saved value.
			if (_CheckBoxRoutesVisibleToALLByDefault.Checked != _RoutesVisibleToALLByDefault)
			{
				DS.ObjectProperty property = ObjectPropertyBuilder.Create(_CheckBoxRoutesVisibleToALLByDefault.Checked,
					RoutesRoot.Attributes.RoutesVisibleToAllDefaultState.Tag);
				_Session.ObjectDataManager.SetProperties(RoutesRoot.OID, new DS.ObjectProperty[] { property });
			}
		}
		
		/// <summary>
		/// Останавливает элемент управления при закрытии страницы.
		/// </summary>
		public void Shutdown()
		{
			// A new delegate still removes the handler, because delegates compare equal by target
			// and method.
			_CheckBoxRoutesVisibleToALLByDefault.CheckedChanged -= new EventHandler(_CheckBoxRoutesVisibleToALLByDefault_CheckedChanged);
		}
	}
}
