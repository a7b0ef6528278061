/*
 * Runs one job on a BackgroundWorker inside a wizard page, shows its progress, and when the job
 * ends takes the page out of the wizard and moves on, putting a failure page next if the job
 * threw. A subclass starts the job with ЗапуститьФоновуюЗадачу and supplies the work and the
 * internal-error text. The completion handler and the ShowPage handler both call
 * _ОбновитьСостояниеКнопкиДалее. If the job ends before the page is shown, the ShowPage call
 * advances the wizard; if the page is shown first, Next stays disabled until the job completes.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;

using Dravodor.FUIS;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты
{
	internal class БазоваяСтраницаВыполненияФоновойЗадачи : Page
	{
		#region Поля

		/// <summary>
		/// Null until the first start. After that it holds the label's designer text, so a rerun
		/// can put back the text that progress messages replaced.
		/// </summary>
		private string _ОригинальныйТекстМеткиОписанияДействия;
		private bool _СтраницаОтображена;
		private bool _ПроизошлаОшибкаПриВыполненииФоновойЗадачи;
		/// <summary>
		/// Null until the worker completes. ПолучитьОтображаемуюСтраницу uses null to tell that the
		/// job has not finished yet.
		/// </summary>
		private RunWorkerCompletedEventArgs _РезультатВыполненияФоновойЗадачи;
		private IContainer components;
		protected Label МеткаОписанияДействия;
		protected BackgroundWorker ФоноваяЗадача;
		private ProgressBar _ИндикаторПрогресса;
		protected PictureBox Картинка;

		#endregion

		public БазоваяСтраницаВыполненияФоновойЗадачи()
		{	
			InitializeComponent();
		}

		#region Свойства

		[Browsable(false)]
		public bool ПроизошлаОшибкаПриВыполненииФоновойЗадачи
		{
			get { return _ПроизошлаОшибкаПриВыполненииФоновойЗадачи; }
		}

		#endregion

		#region Обработчики событий

		private void _ФоноваяЗадача_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			_РезультатВыполненияФоновойЗадачи = e;
			_ПроизошлаОшибкаПриВыполненииФоновойЗадачи = e.Error != null;
			_ОбновитьСостояниеКнопкиДалее();
		}

		private void БазоваяСтраницаВыполненияФоновойЗадачи_ShowPage(object sender, Page.ShowEventArgs e)
		{
			_СтраницаОтображена = true;
			СтраницаПоказана();
			_ОбновитьСостояниеКнопкиДалее();
		}

		private void _ОбновитьСостояниеКнопкиДалее()
		{
			// Nothing happens until the page has been shown and has a wizard. A completion that
			// arrives earlier is handled by the later ShowPage call.
			if (!_СтраницаОтображена || HasNoMaster)
				return;

			// чтобы задачу выполнить только один раз
			Master.BackEnabled = false;

			if (!ФоноваяЗадача.IsBusy)
			{
				Page страницаНеудачи = _СоздатьСтраницуНеудачиЕслиНужно();
				if (страницаНеудачи != null)
					SetSequence(страницаНеудачи);

				// The page removes itself so the wizard has no step that leads back to a job that
				// has already finished.
				Master.RemovePage(this);

				if (IsCurrentPage)
				{
					Master.NextEnabled = true;
					Master.MoveNext();
				}

				// Clearing the flag makes any later call return at once, so the wizard cannot be
				// moved on a second time.
				_СтраницаОтображена = false;
			}
			else
			{
				Master.NextEnabled = false;
			}
		}

		Page _СоздатьСтраницуНеудачиЕслиНужно()
		{
			if (_ПроизошлаОшибкаПриВыполненииФоновойЗадачи)
			{
				return СоздатьСтраницуНеудачи(_РезультатВыполненияФоновойЗадачи.Error);
			}
			return null;
		}

		/// <summary>
		/// Returns this page while the job is pending. After completion it returns a new failure
		/// page if the job threw, or null if it succeeded.
		/// </summary>
		public Page ПолучитьОтображаемуюСтраницу()
		{
			if (_РезультатВыполненияФоновойЗадачи == null)
			{
				return this;
			}
			return _СоздатьСтраницуНеудачиЕслиНужно();
		}

		private void _ФоноваяЗадача_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				Локализация.ПрименитьКТекущемуПотоку();
				ВыполнитьРаботу();
				// Progress 100 switches the bar to blocks and fills it, and the label shows the
				// success text.
				ФоноваяЗадача.ReportProgress(100, Properties.LocalizableResources.AllActionsHavePerformedSuccessfully);
			}
			catch (ThreadAbortException)
			{
				// Exceptions that are already ApplicationException, and thread aborts, pass
				// through unchanged. Any other exception is wrapped with the subclass's message
				// and the support text. All of them reach RunWorkerCompleted as e.Error.
				throw;
			}
			catch (ApplicationException)
			{
				throw;
			}
			catch (Exception исключение)
			{
				throw new ApplicationException(Dravodor.FUIS.Linguistics.Sentence.Combine(ПолучитьСообщениеОВнутреннейОшибке(), Properties.LocalizableResources.PleaseMakeFeedbackToTechnicalSupportAndAcceptExcuses), исключение);
			}
		}

		private void _ФоноваяЗадача_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// A report of 0 keeps the marquee running, which suits steps that report text only. A
			// nonzero value must fit the bar's range, 0 to 100 by default, or the Value setter
			// throws.
			if (e.ProgressPercentage != 0)
			{
				_ИндикаторПрогресса.Style = ProgressBarStyle.Blocks;
				_ИндикаторПрогресса.Value = e.ProgressPercentage;
			}

			if (e.UserState is string)
			{
				МеткаОписанияДействия.Text = (string)e.UserState;
			}
		}

		#endregion

		#region Пользовательские методы

		protected void ЗапуститьФоновуюЗадачу()
		{
			if (!ФоноваяЗадача.IsBusy)
			{
				_ИндикаторПрогресса.Value = 0;
				_ИндикаторПрогресса.Style = ProgressBarStyle.Marquee;
				// The first call stores the designer text. Later calls restore it, so a repeated
				// run starts from the original description instead of the last progress message.
				if (_ОригинальныйТекстМеткиОписанияДействия == null)
				{
					_ОригинальныйТекстМеткиОписанияДействия = МеткаОписанияДействия.Text;
				}
				else
				{
					МеткаОписанияДействия.Text = _ОригинальныйТекстМеткиОписанияДействия;
				}
			}
			ФоноваяЗадача.RunWorkerAsync();
		}

		#endregion

		#region Виртуальные методы

		protected virtual void СтраницаПоказана()
		{}

		protected virtual void ВыполнитьРаботу()
		{
			throw new NotSupportedException();
		}

		protected virtual string ПолучитьСообщениеОВнутреннейОшибке()
		{
			throw new NotSupportedException();
		}

		protected virtual Page СоздатьСтраницуНеудачи(Exception исключение)
		{
			return new БазоваяСтраницаНеудачи(исключение);
		}

		#endregion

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(БазоваяСтраницаВыполненияФоновойЗадачи));
			this._ИндикаторПрогресса = new System.Windows.Forms.ProgressBar();
			this.МеткаОписанияДействия = new System.Windows.Forms.Label();
			this.ФоноваяЗадача = new System.ComponentModel.BackgroundWorker();
			this.Картинка = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.Картинка)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this._ИндикаторПрогресса, "_ИндикаторПрогресса");
			this._ИндикаторПрогресса.Name = "_ИндикаторПрогресса";
			this._ИндикаторПрогресса.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			resources.ApplyResources(this.МеткаОписанияДействия, "МеткаОписанияДействия");
			this.МеткаОписанияДействия.BackColor = System.Drawing.Color.Transparent;
			this.МеткаОписанияДействия.Name = "МеткаОписанияДействия";
			this.ФоноваяЗадача.WorkerReportsProgress = true;
			this.ФоноваяЗадача.DoWork += new System.ComponentModel.DoWorkEventHandler(this._ФоноваяЗадача_DoWork);
			this.ФоноваяЗадача.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._ФоноваяЗадача_RunWorkerCompleted);
			this.ФоноваяЗадача.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this._ФоноваяЗадача_ProgressChanged);
			this.Картинка.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.Картинка, "Картинка");
			this.Картинка.Name = "Картинка";
			this.Картинка.TabStop = false;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ИндикаторПрогресса);
			this.Controls.Add(this.МеткаОписанияДействия);
			this.Controls.Add(this.Картинка);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.Name = "БазоваяСтраницаВыполненияФоновойЗадачи";
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.БазоваяСтраницаВыполненияФоновойЗадачи_ShowPage);
			this.Controls.SetChildIndex(this.Картинка, 0);
			this.Controls.SetChildIndex(this.МеткаОписанияДействия, 0);
			this.Controls.SetChildIndex(this._ИндикаторПрогресса, 0);
			((System.ComponentModel.ISupportInitialize)(this.Картинка)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
