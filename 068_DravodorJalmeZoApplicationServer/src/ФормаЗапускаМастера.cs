using System;
using System.Windows.Forms;

using Dravodor.FUIS.Localization;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer
{
	/// <summary>
	/// Представляет форму-индикатор запуска мастера.
	/// </summary>
	internal class ФормаЗапускаМастера : System.Windows.Forms.Form
	{
		// поскольку при любой из троек действий: запуск - закрытие мастера; запуск мастера - исключение при запуске мастера; исключение при запуске мастера - закрытие мастера форма не закрывается, вынуждая пользователя запускать "Диспетчер задач" и завершать форму дополнительным процессом, укладываем такого рода формы в статические переменные и будем на них оперировать соответствующе.
		private static ФормаЗапускаМастера _ФормаЗапускаМастера;

		// Set by Спрятать; if the window did not exist yet, the form closes itself once loaded.
		private volatile bool _НужноСпрятать;

		/// <summary>
		/// Создаёт новый экземпляр формы <see cref="ФормаЗапускаМастера">ФормаЗапускаМастера</see>.
		/// </summary>
		public ФормаЗапускаМастера()
		{
			InitializeComponent();

			_МеткаТекста.Text = string.Format(Resource.ФормаЗапускаМастера_МеткаТекста_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
		}

		/// <summary>
		/// Отображает форму запуска мастера (если она еще не была отображена).
		/// </summary>
		public static void Показать()
		{
			// While a splash is tracked, further calls do nothing.
			if (_ФормаЗапускаМастера != null)
				return;

			_ФормаЗапускаМастера = new ФормаЗапускаМастера();

			// The splash gets its own STA thread and message loop, so it keeps painting while the
			// main thread is blocked configuring remoting and building the wizard. As a background
			// thread it does not keep the process alive.
			System.Threading.Thread thread = new System.Threading.Thread(_Работать)
			{
				IsBackground = true,
				Priority = System.Threading.ThreadPriority.AboveNormal,
			};
			thread.SetApartmentState(System.Threading.ApartmentState.STA);
			thread.Start();
		}

		// по задумке данный метод должен быть в отдельном потоке
		private static void _Работать()
		{
            LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
			// пока форма не будет закрыта, данный метод будет держать поток.
			System.Windows.Forms.Application.Run(_ФормаЗапускаМастера);
		}

		/// <summary>
		/// Прячет форму запуска мастера (после того, как мастер выведен на экран).
		/// </summary>
		/// <returns></returns>
		public static bool Спрятать()
		{
			if (_ФормаЗапускаМастера == null)
				return false;

			_ФормаЗапускаМастера._НужноСпрятать = true;

			try
			{
				// The form belongs to the splash thread, so it must be disposed there through
				// Invoke. Disposing closes it and ends Application.Run on that thread.
				_ФормаЗапускаМастера.Invoke(new MethodInvoker(_ФормаЗапускаМастера.Dispose));
			}
			catch (InvalidOperationException)
			{
				// на случай, если к моменту вызова события форма-то убоина! 
			}

			// Cleared even when Invoke failed, so a later Показать creates a new splash and a
			// second Спрятать returns false.
			_ФормаЗапускаМастера = null;

			return true;
		}

		/// <summary>
		/// Закрывает форму сразу после загрузки, если её уже велели спрятать.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (_НужноСпрятать)
				BeginInvoke(new MethodInvoker(Dispose));
		}

		#region IDisposable Members

		/// <summary>
		/// Очищает все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">Истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (ФормаЗапускаМастера));
			this._МеткаТекста = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _МеткаТекста
			// 
			resources.ApplyResources(this._МеткаТекста, "_МеткаТекста");
			this._МеткаТекста.AutoEllipsis = true;
			this._МеткаТекста.Name = "_МеткаТекста";
			// 
			// ФормаЗапускаМастера
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this._МеткаТекста);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ФормаЗапускаМастера";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _МеткаТекста;
		#endregion
	}
}
