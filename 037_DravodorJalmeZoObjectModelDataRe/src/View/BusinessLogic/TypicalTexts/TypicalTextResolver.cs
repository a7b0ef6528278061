/*
 * Inserts typical texts into registered text boxes when a plain Insert key is pressed.
 * AppendTextBox registers each box once with a default text group and hooks its KeyDown and
 * Disposed events. On Insert, the selection or the word before the caret is looked up as a
 * shortcut. If nothing matches, the texts dictionary is shown modally, preset to the default
 * group, and the choice arrives through the selection event in _ResolvedTextOID. The resolved text
 * replaces the word or goes in at the caret, and the result is cut to MaxLength. A null Session
 * makes Insert pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;
using System.ComponentModel;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.TypicalTexts;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts {
	using Schema =
			Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema;

	class TypicalTextResolver : ITypicalTextResolver {
		/// <summary>
		/// Maps each registered box to its default text group; a box is added once, and later
		/// registrations of it are ignored.
		/// </summary>
		private Dictionary<TextBox, DS.OID> _TextBoxs = new Dictionary<TextBox, DS.OID>();

		private IJalmeZoSession _Session;
		/// <summary>
		/// Shared by the key handler, the dialog and the selection handler; it carries the chosen
		/// text's OID from the dialog back to the insertion.
		/// </summary>
		private DS.OID _ResolvedTextOID;

		public IJalmeZoSession Session {
			get { return this._Session; }
			set { this._Session = value; }
		}

		public void AppendTextBox(TextBox textBox, DS.OID defaultTextGroupOID) {
			if(this._TextBoxs.ContainsKey(textBox)) {
				return;
			}
			this._TextBoxs[textBox] = defaultTextGroupOID;

			textBox.KeyDown += this.textBox_KeyDown;
			textBox.Disposed += this.textBox_Disposed;
		}

		private void textBox_KeyDown(object sender, KeyEventArgs e) {
			// Insert with a modifier key is left alone, so the standard Shift+Insert paste and
			// Ctrl+Insert copy still work.
			if(e.Alt || e.Shift || e.Control) {
				return;
			}

			//Обработатываем только клавишу Insert
			if(e.KeyCode != Keys.Insert) {
				return;
			}

			if(null == this.Session) {
				return;
			}

			TextBox tb = sender as TextBox;
			if(null == tb || tb.ReadOnly || false == tb.Enabled) {
				return;
			}

			// Set only after all checks, so the key keeps its default behaviour wherever no
			// insertion can happen.
			e.Handled = true;

			string f = null;
			// Слово, вокруг которого курсор
			int initialStart = tb.SelectionStart;

			// Позиция слова, вокруг которого курсор
			int i = initialStart;
			// i and j give the start and length of the word to replace; with a selection they are
			// its start and length.
			int j = 0;

			// Определение слова, вокруг которого курсор:
			if (tb.SelectionLength != 0) {
				j = tb.SelectionLength;
				f = tb.SelectedText;
			} else if (initialStart != 0) {
				// With no selection and the caret at 0, there is no word, so control goes straight
				// to the dialog.
				f = TypicalTextsResolverHelper.GetWord(tb.Text, ref i, out j);
			}
			bool syncronousResolverFound = false;
			if (false == string.IsNullOrEmpty(f)) {
				this._ResolvedTextOID = TypicalTextsResolverHelper.FindResolveTextOID(
					this.Session, f);
				syncronousResolverFound = false == OID.IsEmptyOrUnspecified(this._ResolvedTextOID);
			}

			if(false == syncronousResolverFound) { //Словарь не найден
				DS.OID textGroupOID = OID.Unspecified;
				this._TextBoxs.TryGetValue(tb, out textGroupOID);

				// Нужно показать форму выбора шаблонного текста:
				if (false == this._ShowTypicalTextDictionary(textGroupOID)) {
					// A closed dialog without a choice ends here; the key stays handled, so
					// nothing else happens.
					return;
				}
			}

			// Шаблонный текст:
			string n =
				TypicalTextsResolverHelper.GetResolveText(this.Session, this._ResolvedTextOID);

			// A blank resolved text leaves the box unchanged.
			if (string.IsNullOrWhiteSpace(n)) {
				return;
			}

			// Вставляем текст в нужный контрол:
			if(syncronousResolverFound) {
				tb.Text = TypicalTextsResolverHelper.ReplaceText(tb.Text, n, i, j);
				// The caret goes to i + n.Length; for example, a word at 3 and a 5-character text
				// put it at 8.
				tb.SelectionStart = i + n.Length;
			} else {
				tb.Text = TypicalTextsResolverHelper.InsertText(tb.Text, n, initialStart);
				tb.SelectionStart = initialStart + n.Length;
			}

			// Text set in code ignores MaxLength, so the result is cut here; the cursor position
			// set above is kept, limited to the new end.
			if(tb.Text.Length > tb.MaxLength) {
				int caret = tb.SelectionStart;
				tb.Text = tb.Text.Substring(0, tb.MaxLength);
				// For example, MaxLength 10 with a 12-character result and caret 11 leaves 10
				// characters with the caret at 10.
				tb.SelectionStart = Math.Min(caret, tb.Text.Length);
			}
		}

		private bool _ShowTypicalTextDictionary(DS.OID defaultTextGroupOID) {
			// The form manager and the dialog are disposed when this method returns; the dialog
			// uses the session's server culture.
			using(FormManager fm = new FormManager(this.Session.ViewSite)) {
				fm.ServerCultureInfo = this.Session.ServerCultureInfo;
				using(IWindowForm observer = fm.OpenForm(this.Session, null, Schema.Objects.TextsDictionary, null, false)) {
					if(null == observer) {
						return false;
					}

					if(false == OID.IsEmptyOrUnspecified(defaultTextGroupOID)) {
						IDefaultWindowForm dwform = observer as IDefaultWindowForm;
						if(null != dwform) {
							// The first inplace form found under
							// RecordContainerInplaceForm.UniqueName gets the default group as its
							// preset.
							var ifwList = dwform.InplaceFormCollectionContainer.FindFormView(RecordContainerInplaceForm.UniqueName);
							if(null != ifwList && 0 != ifwList.Length) {
								//В классе RecordContainerInplaceForm определено свойство InitialTextGroupOID
								var rcif = ifwList[0].InplaceForm as RecordContainerInplaceForm;
								rcif.InitialTextGroupOID = defaultTextGroupOID;
							}
						}
					}

					IPersistComponentSettings persistable = observer as IPersistComponentSettings;
					if(null != persistable) {
						// Dialogs opened from here share one settings key, so their layout is
						// loaded and saved as one set.
						persistable.SettingsKey = typeof(TypicalTextResolver).FullName;
						persistable.LoadComponentSettings();
					}

					ISelectionProvider selectionProvider = observer as ISelectionProvider;
					if(null == selectionProvider) {
						// Without a selection provider, no choice could be returned, so the dialog
						// is not shown.
						return false;
					}

					selectionProvider.SelectedObjectsChoosed += this.selectionProvider_SelectedObjectsChoosed;
					// Reset before showing, so closing the dialog without a choice yields false
					// instead of reusing an earlier result.
					this._ResolvedTextOID = OID.Unspecified;
					observer.ShowModal();

					if(null != persistable && persistable.SaveSettings) {
						persistable.SaveComponentSettings();
					}

					if(OID.IsEmptyOrUnspecified(this._ResolvedTextOID)) {
						return false;
					}
				}
			}

			return true;
		}

		private void selectionProvider_SelectedObjectsChoosed(object sender, CancelEventArgs e) {
			IWindowForm observer = sender as IWindowForm;
			if(null == observer) {
				return;
			}

			ISelectionProvider selectionProvider = sender as ISelectionProvider;
			// A negative index means nothing is selected, and the dialog stays open.
			int index = selectionProvider.GetFirstSelectedIndex();
			if(0 <= index) {
				this._ResolvedTextOID = selectionProvider.GetObjectOID(index);
				
				// The OID is stored even if the user cancels the save query; in that case the
				// dialog simply stays open.
				if(ShutdownStatus.UserCancel != observer.QueryShutdown(ShutdownMode.QuerySaveChanges)) {
					observer.Shutdown();
				}
			}
		}

		private void textBox_Disposed(object sender, EventArgs e) {
			TextBox tb = sender as TextBox;
			if(null == tb) {
				return;
			}

			tb.KeyDown -= this.textBox_KeyDown;
			tb.Disposed -= this.textBox_Disposed;
			// Unhooks the handlers and drops the entry, so disposed boxes are not kept in the map.
			this._TextBoxs.Remove(tb);
		}
	}
}
