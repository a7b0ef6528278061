/*
 * Backs one wizard page where a server instance's name, license file path and base network port
 * are edited. On the first show the page copies values from the ЭкземплярСервера object into the
 * controls. Any control change reruns the three validators, which remember their last input and
 * result, show errors through the ErrorProvider and turn the wizard's Next button on or off. When
 * the page is validated it writes the values back to the instance and chains the data storage
 * provider page as the next step.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
	using Localization;
	using Dravodor.FUIS.Linguistics;
	using Wizard = Dravodor.FUIS.Wizard;
	using КомпонентыНастройки;

	partial class СтраницаОбщихНастроекЭкземпляраСервера
		: Wizard.Page,
		Wizard.Blocks.IActionsConfirmationPageSupplier
	{
		Контроллер _КонтроллерЭкземпляровСервера;
		ЭкземплярСервера _ЭкземплярСервера;
		СтраницаЗагрузки _СтраницаЗагрузкиКомпонентовНастройки;
		ФабрикаПоследнихСтраниц _ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока;
		СтраницаВыбораДействия.Действия _ВыбранноеДействие;
		/// <summary>
		/// False until the controls have been filled from the instance; cleared when a different
		/// instance is assigned, so the next show reloads.
		/// </summary>
		bool _НастройкиЭкземпляраСервераПолучены;
		/// <summary>
		/// Each validator keeps the last input it checked and the result; a matching input returns
		/// the stored result without checking again.
		/// </summary>
		string _ПоследнееВалидированноеИмяЭкземпляра;
		bool _ПоследнийРезультатВалидацииИмениЭкземпляра;
		string _ПоследнееВалидированноеИмяФайлаЛицензии;
		bool _ПоследнийРезультатВалидацииИмениФайлаЛицензии;
		int _ПоследнийВалидированныйСетевойПорт;
		bool _ПоследнийРезультатВалидацииСетевогоПорта;
		/// <summary>
		/// Re-entrancy guard: the port validator changes the numeric field, which raises
		/// ValueChanged and would otherwise call the validator again.
		/// </summary>
		bool _ВПроцессеВалидацииСетевогоПорта;


		/// <summary>
		/// Builds the controls, then puts the product name into the license dialog's filter and
		/// title and into the page title.
		/// </summary>
		СтраницаОбщихНастроекЭкземпляраСервера()
			: base()
		{
			this.InitializeComponent();

			_ДиалогВыбораФайлаЛицензии.Filter = string.Format(Resource.СтраницаОбщихНастроекЭкземпляраСервера_ДиалогВыбораФайлаЛицензии_Filter, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_ДиалогВыбораФайлаЛицензии.Title = string.Format(Resource.СтраницаОбщихНастроекЭкземпляраСервера_ДиалогВыбораФайлаЛицензии_Title, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			this.PageTitle = string.Format(Resource.СтраницаОбщихНастроекЭкземпляраСервера_PageTitle, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
		}


		public СтраницаОбщихНастроекЭкземпляраСервера(Контроллер контроллерЭкземпляровСервера, СтраницаЗагрузки страницаЗагрузкиКомпонентовНастройки, ФабрикаПоследнихСтраниц фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока)
			: this()
		{
			this._КонтроллерЭкземпляровСервера = контроллерЭкземпляровСервера;
			this._СтраницаЗагрузкиКомпонентовНастройки = страницаЗагрузкиКомпонентовНастройки;
			this._ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока = фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока;

			// When the controller reports that the set of instances changed, the name and port
			// caches are cleared, because name uniqueness may now differ.
			this._КонтроллерЭкземпляровСервера.ЭкземплярыСервераИзменёны += this._КонтроллерЭкземпляровСервера_ЭкземплярыСервераИзменёны;
		}

		private void _КонтроллерЭкземпляровСервера_ЭкземплярыСервераИзменёны(object sender, EventArgs e)
		{
			this._Сбросить();
		}

		/// <summary>
		/// Adds the instance to edit and the action chosen earlier; both feed the name uniqueness
		/// check.
		/// </summary>
		public СтраницаОбщихНастроекЭкземпляраСервера(Контроллер контроллерЭкземпляровСервера, ЭкземплярСервера экземплярСервера, СтраницаЗагрузки страницаЗагрузкиКомпонентовНастройки, ФабрикаПоследнихСтраниц фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока, СтраницаВыбораДействия.Действия выбранноеДействие)
			: this(контроллерЭкземпляровСервера, страницаЗагрузкиКомпонентовНастройки, фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока)
		{
			this._ЭкземплярСервера = экземплярСервера;
			this._ВыбранноеДействие = выбранноеДействие;
		}


		public СтраницаВыбораДействия.Действия ВыбранноеДействие
		{
			get
			{
				return this._ВыбранноеДействие;
			}
			// A changed action clears the name cache, because the duplicate check depends on
			// whether an existing instance is being edited.
			set
			{
				if(this._ВыбранноеДействие == value)
				{
					return;
				}

				this._ВыбранноеДействие = value;

				this._СброситьКешВалидацииИмениЭкземпляра();
			}
		}

		public ЭкземплярСервера ЭкземплярСервера
		{
			get
			{
				return this._ЭкземплярСервера;
			}
			// A new instance forces a reload on the next show and clears the name cache; assigning
			// the same reference does nothing.
			set
			{
				if(this._ЭкземплярСервера == value)
				{
					return;
				}

				this._ЭкземплярСервера = value;

				this._НастройкиЭкземпляраСервераПолучены = false;
				this._СброситьКешВалидацииИмениЭкземпляра();
			}
		}

		private void _КнопкаВыбораФайлаЛицензии_Click(object sender, EventArgs e)
		{
			// A cancelled dialog leaves the current path and its error state as they were.
			if(this._ДиалогВыбораФайлаЛицензии.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			using(new FUIS.SystemWaitCursor())
			{
				// Lets pending window messages run, such as repainting after the dialog closes,
				// while the wait cursor is shown.
				Application.DoEvents();

				string имяФайлаЛицензии = this._ДиалогВыбораФайлаЛицензии.FileName;

				try
				{
					ЭкземплярСервера.УбедитьсяВПравильностиФайлаЛицензии(имяФайлаЛицензии);
				}
				catch(Exception ex)
				{
					StringBuilder sbТекстСообщенияОбОшибке = new StringBuilder();

					sbТекстСообщенияОбОшибке.AppendLine(Sentence.EnsureDeclarativeSentenceEndSign(ex.Message));
					sbТекстСообщенияОбОшибке.AppendFormat(Resource.String39, имяФайлаЛицензии);

					// The file is rejected in a message box and the text box keeps its old path.
					MessageBox.Show(sbТекстСообщенияОбОшибке.ToString(), this.Master.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

					return;
				}

				// The file has already passed the check, so it is stored in the cache as valid
				// before the text changes; the TextChanged handler then finds it there and does
				// not check it again.
				this._СброситьКешВалидацииФайлаЛицензии(имяФайлаЛицензии, null);

				this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.Text = имяФайлаЛицензии;
			}
		}

		private void СтраницаОбщихНастроекЭкземпляраСервера_ShowPage(object sender, ShowEventArgs e)
		{
			// Only the first show copies from the instance; later shows keep the user's edits and
			// just revalidate them.
			if(!this._НастройкиЭкземпляраСервераПолучены)
			{
				this._ПолучитьНастройкиЭкземпляраСервера();
			}
			else
			{
				this._ВалидироватьВсеНастройки();
			}
		}

		private void _ПолучитьНастройкиЭкземпляраСервера()
		{
			this._ТекстовоеПолеНазванияЭкземпляра.Text = this._ЭкземплярСервера.Имя;
			this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.Text = this._ЭкземплярСервера.ИмяФайлаЛицензии;
			// The instance holds the port as a string; decimal.Parse throws on non-numeric text,
			// and NumericUpDown throws if the value is outside 1024..65535.
			this._ЧисловоеПолеНомераСетевогоПорта.Value = decimal.Parse(this._ЭкземплярСервера.БазовыйСетевойПорт);
			this._НастройкиЭкземпляраСервераПолучены = true;
            
			this._ВалидироватьВсеНастройки();
		}

		private void _СохранитьНастройкиЭкземпляраСервера()
		{
			// Marshals to the UI thread, because the control values must be read on the thread
			// that owns them.
			if(this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(this._СохранитьНастройкиЭкземпляраСервера));
			}
			else
			{
				this._ЭкземплярСервера.Имя = this._ТекстовоеПолеНазванияЭкземпляра.Text;
				this._ЭкземплярСервера.ИмяФайлаЛицензии = this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.Text;
				this._ЭкземплярСервера.БазовыйСетевойПорт = this._ЧисловоеПолеНомераСетевогоПорта.Value.ToString();
			}
		}

		private void _СброситьКешВалидацииИмениЭкземпляра()
		{
			this._ПоследнееВалидированноеИмяЭкземпляра = null;
		}

		private bool _ВалидироватьНазваниеЭкземпляра()
		{
			string новоеИмя = this._ТекстовоеПолеНазванияЭкземпляра.Text;

			// A null cache never equals TextBox.Text, which is never null, so clearing the cache
			// forces a fresh check.
			if(новоеИмя == this._ПоследнееВалидированноеИмяЭкземпляра)
			{
				return this._ПоследнийРезультатВалидацииИмениЭкземпляра;
			}

			string текстОшибки = null;

            const string regexPattern = @"\p{IsCyrillic}";
            // Any Cyrillic letter rejects the name, and the instance's own rules are then not
            // checked: "Сервер1" fails here, while "Server1" goes on to the next checks.
            MatchCollection cyrillicMatches = Regex.Matches(новоеИмя, regexPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (cyrillicMatches != null && cyrillicMatches.Count > 0)
            {
                текстОшибки = Resource.IsCyrillicTextError;
            }
            else
            {
                try
                {
                    this._ЭкземплярСервера.УбедитьсяВПравильностиИмени(новоеИмя);
                }
                catch (ApplicationException exInvalidInstanceName)
                {
                    // Trailing periods are dropped from the message, so "Invalid name." shows as
                    // "Invalid name".
                    текстОшибки = exInvalidInstanceName.Message.TrimEnd(new char[] { '.' });
                }

                if (текстОшибки == null)
                {
                    // The duplicate check is skipped only when an existing instance is edited and
                    // its name is unchanged, so the instance is not reported as a duplicate of
                    // itself.
                    if ((this._ВыбранноеДействие != СтраницаВыбораДействия.Действия.ИзменитьЭкземплярСервера)
                        ||
                        (новоеИмя != this._ЭкземплярСервера.ОригинальноеИмя)
                    )
                    {
                        if (this._КонтроллерЭкземпляровСервера.ЭкземплярСервераСуществует(новоеИмя))
                        {
                            текстОшибки = string.Format(Resource.String38, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
                        }
                    }
                }
            }

			this._ПоставщикОшибок.SetError(this._ТекстовоеПолеНазванияЭкземпляра, текстОшибки);

			this._ПоследнееВалидированноеИмяЭкземпляра = новоеИмя;

			// Stores the result for the cache and returns it.
			return this._ПоследнийРезультатВалидацииИмениЭкземпляра = (текстОшибки == null);
		}

		private bool _ВалидироватьФайлЛицензииЭкземпляра()
		{
			string новоеИмяФайлаЛицензии = this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.Text;

			if(новоеИмяФайлаЛицензии == this._ПоследнееВалидированноеИмяФайлаЛицензии)
			{
				return this._ПоследнийРезультатВалидацииИмениФайлаЛицензии;
			}

			string текстОшибки = null;

			try
			{
				// An empty path is thrown as an exception so that it builds the same two-part
				// message as a bad file.
				if(string.IsNullOrEmpty(новоеИмяФайлаЛицензии))
				{
					throw new ApplicationException(Resource.String37);
				}

				ЭкземплярСервера.УбедитьсяВПравильностиФайлаЛицензии(новоеИмяФайлаЛицензии);
			}
			catch(Exception ex)
			{
				StringBuilder sbТекстСообщенияОбОшибке = new StringBuilder();

				sbТекстСообщенияОбОшибке.AppendLine(ex.Message);
				sbТекстСообщенияОбОшибке.Append(string.Format(Resource.String36, Dravodor.JalmeZo.ApplicationServer.ProductName.Name));

				текстОшибки = sbТекстСообщенияОбОшибке.ToString();
			}

			this._СброситьКешВалидацииФайлаЛицензии(новоеИмяФайлаЛицензии, текстОшибки);

			return this._ПоследнийРезультатВалидацииИмениФайлаЛицензии;
		}

		private void _СброситьКешВалидацииФайлаЛицензии()
		{
			this._ПоследнееВалидированноеИмяФайлаЛицензии = null;
		}

		private void _СброситьКешВалидацииФайлаЛицензии(string имяФайлаЛицензии, string текстОшибки)
		{
			this._ПоследнееВалидированноеИмяФайлаЛицензии = имяФайлаЛицензии;
			this._ПоследнийРезультатВалидацииИмениФайлаЛицензии = (текстОшибки == null);

			// The error icon is attached to the browse button, not to the read-only text box.
			this._ПоставщикОшибок.SetError(this._КнопкаВыбораФайлаЛицензии, текстОшибки);
		}

		private bool _ВалидироватьСетевойПорт()
		{
			if(this._ВПроцессеВалидацииСетевогоПорта)
			{
				return true;
			}

			this._ВПроцессеВалидацииСетевогоПорта = true;

			decimal новыйБазовыйСетевойПортD;

			try
			{
				// Reading Value first commits any text still being typed into the field.
				новыйБазовыйСетевойПортD = this._ЧисловоеПолеНомераСетевогоПорта.Value;

				// Setting the field to Minimum and back makes the control show the committed value
				// again. Each assignment that changes the value raises ValueChanged: for 8080 the
				// first port is set to 1024 and then back to 8080. If the value already equals
				// Minimum, neither assignment raises the event.
				this._ЧисловоеПолеНомераСетевогоПорта.Value = this._ЧисловоеПолеНомераСетевогоПорта.Minimum;
				this._ЧисловоеПолеНомераСетевогоПорта.Value = новыйБазовыйСетевойПортD;
			}
			finally
			{
				// The flag is cleared even if an assignment throws, so later validation is not
				// blocked.
				this._ВПроцессеВалидацииСетевогоПорта = false;
			}

			// The control's range of 1024..65535 means the cast cannot overflow.
			int новыйБазовыйСетевойПорт = (int)новыйБазовыйСетевойПортD;

			string текстОшибки = null;
			try
			{
				// The new port is not passed here; the instance checks its own state, which the
				// ValueChanged handler has already updated.
				this._ЭкземплярСервера.ВалидироватьНовыйБазовыйСетевойПорт();
			}
			catch(System.Threading.ThreadAbortException)
			{
				// A thread abort is passed on rather than shown as a port error.
				throw;
			}
			catch(InvalidOperationException exInvalidOperation)
			{
				// InvalidOperationException text is wrapped in a resource format; any other
				// exception's message is shown with its final sentence mark removed.
				текстОшибки = string.Format(Resource.InvalidOperationException, Sentence.RemoveDeclarativeSentenceEndSign(exInvalidOperation.Message));
			}
			catch(Exception exСетевойПорт)
			{
				текстОшибки = Sentence.RemoveDeclarativeSentenceEndSign(exСетевойПорт.Message);
			}

			this._ПоставщикОшибок.SetError(this._ЧисловоеПолеНомераСетевогоПорта, текстОшибки);

			this._ПоследнийВалидированныйСетевойПорт = новыйБазовыйСетевойПорт;

			return this._ПоследнийРезультатВалидацииСетевогоПорта = (текстОшибки == null);
		}

		private void _СброситьКешВалидацииСетевогоПорта()
		{
			this._ПоследнийВалидированныйСетевойПорт = 0;
		}

		private bool _ВалидироватьВсеНастройки()
		{
			// A page that is not attached to a wizard master validates nothing and reports itself
			// incomplete.
			if(this.HasNoMaster)
			{
				return false;
			}

			// Each validator is called on its own line, so all three run and update their error
			// icons even when an earlier one fails.
			bool завершениеЗаполненияНазванияПапки = this._ВалидироватьНазваниеЭкземпляра();
			bool завершениеЗаполненияФайлаЛицензии = this._ВалидироватьФайлЛицензииЭкземпляра();
			bool завершениеЗаполненияСетевогоПорта = this._ВалидироватьСетевойПорт();

			bool завершениеЗаполнения = (завершениеЗаполненияНазванияПапки && завершениеЗаполненияФайлаЛицензии && завершениеЗаполненияСетевогоПорта);

			// Only the visible page may set the shared Next button.
			if(this.IsCurrentPage)
			{
				this.Master.NextEnabled = завершениеЗаполнения;
			}

			return завершениеЗаполнения;
		}

		private void _ТекстовоеПолеНазванияЭкземпляра_TextChanged(object sender, EventArgs e)
		{
			this._ВалидироватьВсеНастройки();
		}

		private void _ТекстовоеПолеИмениИспользуемогоФайлаЛицензии_TextChanged(object sender, EventArgs e)
		{
			this._ВалидироватьВсеНастройки();
		}

		private void _ЧисловоеПолеНомераСетевогоПорта_ValueChanged(object sender, EventArgs e)
		{
			this._ВалидироватьВсеНастройки();
			// Runs after validation and copies the port into the first channel; AllChannels must
			// contain at least one element.
			this._ЭкземплярСервера.AllChannels[0].port = (int)this._ЧисловоеПолеНомераСетевогоПорта.Value;
		}

		private void СтраницаОбщихНастроекЭкземпляраСервера_ValidatePage(object sender, CancelEventArgs e)
		{
			// Invalid settings cancel the move to the next page and the instance is left
			// unchanged.
			if(!this._ВалидироватьВсеНастройки())
			{
				e.Cancel = true;

				return;
			}

			this._СохранитьНастройкиЭкземпляраСервера();
		}

		/// <summary>
		/// Creates the next page once and reuses it, updating its instance each time it is read.
		/// </summary>
		СтраницаВыбораПоставщикаХранилищаДанных _СтраницаВыбораПоставщикаХранилищаДанных
		{
			get
			{
				if(this.__СтраницаВыбораПоставщикаХранилищаДанных == null)
				{
					this.__СтраницаВыбораПоставщикаХранилищаДанных = new СтраницаВыбораПоставщикаХранилищаДанных(this._СтраницаЗагрузкиКомпонентовНастройки.КонтроллерКонфигураторовПоставщиковХранилищДанных, this._ЭкземплярСервера, this._ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока);
				}
				else
				{
					this.__СтраницаВыбораПоставщикаХранилищаДанных.ЭкземплярСервера = this._ЭкземплярСервера;
				}

				return this.__СтраницаВыбораПоставщикаХранилищаДанных;
			}
		}
		СтраницаВыбораПоставщикаХранилищаДанных __СтраницаВыбораПоставщикаХранилищаДанных;

		private void СтраницаОбщихНастроекЭкземпляраСервера_ValidatedPage(object sender, EventArgs e)
		{
			// Sets the next page in the sequence only after this page has passed validation.
			this.SetSequence(this._СтраницаВыбораПоставщикаХранилищаДанных);
		}

		/// <summary>
		/// A product header, then three tab-indented lines: the name and license path as currently
		/// typed, and the set of ports reported by the instance.
		/// </summary>
		public string[] ActionConfirmationDescriptions
		{
			get
			{
				return new string[] { 
					string.Format(Resource.String35, Dravodor.JalmeZo.ApplicationServer.ProductName.Name),
					"\t" + string.Format(Resource.String34, this._ТекстовоеПолеНазванияЭкземпляра.Text),
					"\t" + string.Format(Resource.String33, this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.Text),
					"\t" + string.Format(Resource.String32, this._ЭкземплярСервера.ПолучитьПредставлениеНабораИспользуемыхПортов()),
				};
			}
		}

		public string Description
		{
			get
			{
				return string.Format(Resource.String31, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			}
		}

		public void BeginTransaction()
		{
		}

		public void Perform(FUIS.ActionProgress.INotificatable actionProgressNotificatable)
		{
		}

		public void CommitTransaction()
		{
		}

		public void RollbackTransaction()
		{
		}


		/// <summary>
		/// Clears the name and port caches but not the license cache, because the license check
		/// does not depend on other instances.
		/// </summary>
		private void _Сбросить()
		{
			this._СброситьКешВалидацииИмениЭкземпляра();
			this._СброситьКешВалидацииСетевогоПорта();
		}

		private void СтраницаОбщихНастроекЭкземпляраСервера_ResetPage(object sender, EventArgs e)
		{
			this._Сбросить();
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (AdvancedPortSettings advancedPortSettings = new AdvancedPortSettings())
			{
				// The dialog works on a copy of the channels, so Cancel leaves the instance's
				// channels untouched.
				advancedPortSettings.Channels = Channel.Clone(this._ЭкземплярСервера.AllChannels);
                advancedPortSettings.Path = this._ЭкземплярСервера.ИмяПапкиЭкземпляраСервера;
                advancedPortSettings.PFXfiles = this._ЭкземплярСервера.PFXfiles;

                if (advancedPortSettings.ShowDialog(this) == DialogResult.OK)
                {
                    this._ЭкземплярСервера.AllChannels = advancedPortSettings.Channels;
                    this._ЭкземплярСервера.PFXfiles = advancedPortSettings.PFXfiles;
                    
                    // Showing the first channel's port raises ValueChanged when the value differs,
                    // which revalidates and writes the port back to the first channel.
                    this._ЧисловоеПолеНомераСетевогоПорта.Value = advancedPortSettings.Channels[0].port;
			        
                    this._ВалидироватьВсеНастройки();

                    // Sets the advanced flag if any channel has status true; this code never sets
                    // it back to false.
                    foreach (Channel channel in advancedPortSettings.Channels)
                    {
                        if (channel.status == true) 
                        {
                            this._ЭкземплярСервера.AdvancedChannelSettings = true;
                            break;
                        } 
                    }
                }
			}
		}
	}
}
