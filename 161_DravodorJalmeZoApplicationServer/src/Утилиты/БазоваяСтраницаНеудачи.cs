/*
 * Shows a finish page that displays an exception. Showing the page sets the program's exit code to
 * the value given to the constructor. The exit code defaults to 1, and the exception defaults to
 * null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.Wizard;

using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты
{
	public class БазоваяСтраницаНеудачи : Page
	{
		private int _КодВыходаПриложения;
		private IContainer components;
		private Label _МеткаТекстаИнформации;
		private ToolTip _ToolTip;
		private ExceptionControl _ExceptionControl;

		public БазоваяСтраницаНеудачи() : this(null) {}

		public БазоваяСтраницаНеудачи(Exception исключение) : this(исключение, 1) {}

		public БазоваяСтраницаНеудачи(Exception исключение, int кодВыходаПриложения)
		{
			InitializeComponent();
			_ExceptionControl.Exception = исключение;
			_КодВыходаПриложения = кодВыходаПриложения;
		}
		#region Методы

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(БазоваяСтраницаНеудачи));
			this._МеткаТекстаИнформации = new System.Windows.Forms.Label();
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this._ExceptionControl = new Dravodor.FUIS.ErrorUI.ExceptionControl();
			this.SuspendLayout();
			resources.ApplyResources(this._МеткаТекстаИнформации, "_МеткаТекстаИнформации");
			this._МеткаТекстаИнформации.Name = "_МеткаТекстаИнформации";
			this._ExceptionControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this._ExceptionControl, "_ExceptionControl");
			this._ExceptionControl.Name = "_ExceptionControl";
			this.AutoSelectPageControl = false;
			this.Controls.Add(this._ExceptionControl);
			this.Controls.Add(this._МеткаТекстаИнформации);
			this.Finished = true;
			this.Name = "БазоваяСтраницаНеудачи";
			resources.ApplyResources(this, "$this");
			this.PageTitleImage = Properties.Resources.CriticalError;
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.СтраницаНеудачи_ShowPage);
			this.Controls.SetChildIndex(this._МеткаТекстаИнформации, 0);
			this.Controls.SetChildIndex(this._ExceptionControl, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Обработчики событий

		private void СтраницаНеудачи_ShowPage(object sender, Page.ShowEventArgs e)
		{
            // The exit code is set when the page is shown, not when it is built. A failure page
            // that is created but never displayed leaves the exit code unchanged.
            Программа.КодВыхода = _КодВыходаПриложения;
		}

		#endregion
	}
}
