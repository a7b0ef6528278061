/*
 * Loads the registry of named connection strings into an editable grid, tracks which rows were
 * edited, and on Save rewrites the registry from the rows that pass validation. On load, each
 * entry's scope value is turned into the scope column's display text by using it as an index into
 * that column's items; Save turns the text back into a scope with IndexOf. The grid checks name
 * and connection-string cells as it draws them and shows the info panel once any check fails. If
 * saving throws, the registry is reloaded and the error is rethrown wrapped.
 */
using Dravodor.JalmeZo.ApplicationServer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI
{
	partial class KnownConnectionStringsRegistryControl: UserControl, ISaveable
	{
		/// <summary>
		/// Row model for the grid; each setter marks the row dirty only when the value actually
		/// changes, so assigning the same text leaves it clean.
		/// </summary>
		private class Item
		{
			private bool _Dirty = false;
			private bool _New = false;
			public void Invalidate()
			{
				_Dirty = true;
			}
			public void ClearInvalidation()
			{
				_Dirty = false;
			}
			public bool Invalidated
			{
				get
				{
					return _Dirty;
				}
			}
			public bool New
			{
				get
				{
					return _New;
				}
				set
				{
					// Setting New to true also marks the row dirty, but setting it back to false
					// does not clear that mark.
					_New = value;
					if(_New)
					{
						Invalidate();
					}
				}
			}
			public bool Valid
			{
				get
				{
					// Any exception from either check makes the row invalid, so Save skips it
					// instead of failing; the connection string is completed before it is checked,
					// as in the cell check below.
					try
					{
						KnownConnectionStringsRegistry.ValidateName(_Name);
						Connection.ConnectionString.Validate(Connection.ConnectionString.ComplementConnectionString(_ConnectionString));
					}
					catch
					{
						return false;
					}
					return true;
				}
			}
			private string _Name;
			private string _ConnectionString;
			private string _Scope;
			public Item(string name, string connectionString, string scope)
			{
				_Name = name;
				_ConnectionString = connectionString;
				_Scope = scope;
			}
			public Item()
			{
			}
			public string Name
			{
				get
				{
					return _Name;
				}
				set
				{
					if(value == _Name)
					{
						return;
					}
					_Name = value;
					Invalidate();
				}
			}
			public string ConnectionString
			{
				get
				{
					return _ConnectionString;
				}
				set
				{
					if(value == _ConnectionString)
					{
						return;
					}
					_ConnectionString = value;
					Invalidate();
				}
			}
			public string Scope
			{
				get
				{
					return _Scope;
				}
				set
				{
					if(value == _Scope)
					{
						return;
					}
					_Scope = value;
					Invalidate();
				}
			}
		}
		private IList<Item> _Items;
		/// <summary>
		/// Constructor.
		/// </summary>
		public KnownConnectionStringsRegistryControl()
		{
			InitializeComponent();
		}
		private void KnownConnectionStringsControl_Load(object sender, EventArgs e)
		{
			if (DesignMode)
			{
				return;
			}
			Dictionary<string, KnownConnectionStringsRegistry.ConnectionStringAndScope> connectionStringsAndScopes = KnownConnectionStringsRegistry.ConnectionStringsAndScopes;
			_Items = new BindingList<Item>();
			foreach(KeyValuePair<string, KnownConnectionStringsRegistry.ConnectionStringAndScope> pair in connectionStringsAndScopes)
			{
				// The scope value cast to int picks the column item, so scope 0 shows the first
				// item's text and scope 1 the second's.
				_Items.Add(new Item(pair.Key, pair.Value.ConnectionString, (string) _ScopeDataGridViewComboBoxCell.Items[(int) pair.Value.Scope]));
			}
			_BindingSource.DataSource = _Items;
		}
		private void _BindingSource_AddingNew(object sender, AddingNewEventArgs e)
		{
			Item item = new Item();
			item.New = true;
			// New rows start with the first scope item, the same text that scope 0 maps to on
			// load.
			item.Scope = (string) _ScopeDataGridViewComboBoxCell.Items[0];
			e.NewObject = item;
		}
		public void Save()
		{
			try
			{
				// _Items stays null until Load runs outside design mode; in that case Save leaves
				// the registry untouched.
				if(_Items != null)
				{
					// The registry is cleared first and only valid rows are added back, so rows
					// that fail validation are dropped on save.
					KnownConnectionStringsRegistry.Clear();
					foreach(Item item in _Items)
					{
						if(item.Valid)
						{
							KnownConnectionStringsRegistry.Add(item.Name, item.ConnectionString, (KnownConnectionStringsRegistry.Scope) _ScopeDataGridViewComboBoxCell.Items.IndexOf(item.Scope));
						}
					}
					KnownConnectionStringsRegistry.Save();
				}
			}
			catch(Exception e)
			{
				try
				{
					// Reloading undoes the partial Clear and Add in memory; a failure here is
					// swallowed so the original error is the one reported.
					KnownConnectionStringsRegistry.Reload();
				}
				catch
				{
				}
				throw new ApplicationException(String.Format(Resource.ErrorSavingSettingsToServersRegistry, Dravodor.JalmeZo.ApplicationServer.ProductName.Name), e);
			}
		}
		private static string _GetCellErrorTextFromException(Exception e)
		{
			// Trailing periods and line breaks are trimmed, so "Bad name.\r\n" becomes "Bad name".
			return ExceptionText.GetBrief(e).TrimEnd('.', '\n', '\r');
		}
		private void _DataGridView_CellErrorTextNeeded(object sender, DataGridViewCellErrorTextNeededEventArgs e)
		{
			// Skips the last grid row, the one for entering a new item.
			if(e.RowIndex == _DataGridView.Rows.Count - 1)
			{
				return;
			}
			try
			{
				if(e.ColumnIndex == _ConnectionStringDataGridViewTextBoxColumn.Index)
				{
					ConnectionString.Validate(ConnectionString.ComplementConnectionString((String) _DataGridView[e.ColumnIndex, e.RowIndex].Value));
				}
				else if(e.ColumnIndex == _NameDataGridViewTextBoxColumn.Index)
				{
					KnownConnectionStringsRegistry.ValidateName((string) _DataGridView[e.ColumnIndex, e.RowIndex].Value);
				}
			}
			catch(Exception e2)
			{
				e.ErrorText = _GetCellErrorTextFromException(e2);
				// The panel is shown here but never hidden in this control.
				_InformationAboutErrorsPanel.Show();
			}
		}
	}
}
