/*
 * Supplies cell values, tooltips, clicks and cursor handling for a grid of signature objects,
 * layered over the base checkbox column provider. Column 0 shows each row's state image and
 * tooltip from the state calculator. Attribute columns can show certificate text, the verification
 * timestamp, the signed object's name or the third-party signer, and anything not handled falls
 * through to the base provider. Clicking column 0 opens verification details once a check has run.
 * CellMouseMove and MouseMove cooperate through _CurrentCursor to show a hand cursor over the
 * column 0 area and restore the default cursor outside it.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
//
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Encryption.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

using DS;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin.Verification
{
	class DigitalSignatureViewColumnValueProvider : CheckBoxColumnValueProvider
	{
		/// <summary>
		/// This form's CheckState decides whether clicks on column 0 are acted on.
		/// </summary>
		IDigitalSignatureInplaceForm _DigitalSignatureInplaceForm = null;
		/// <summary>
		/// Non-null while this provider has set the hand cursor; MouseMove clears it when the
		/// pointer leaves the column 0 area.
		/// </summary>
		Cursor _CurrentCursor = null;

		/// <summary>
		/// Created from the first session passed to _GetDigitalSignatureContext and reused for
		/// every later row.
		/// </summary>
		Cryptography.DigitalSignatureContext _DigitalSignatureContext = null;

		/// <summary>
		/// The default calculator starts empty, so every row shows the None state until a caller
		/// supplies a calculator that has results.
		/// </summary>
		ISignatureStateCalculator _SignaturesStatesCalculator = new SignaturesStatesCalculator();
		public ISignatureStateCalculator SignaturesStatesCalculator
		{
			get { return _SignaturesStatesCalculator; }
			set { _SignaturesStatesCalculator = value; }
		}

		public DigitalSignatureViewColumnValueProvider(IObjectContainerView containerView,
													   IColumnValueProvider columnValueProvider,
													   IDigitalSignatureInplaceForm digitalSignatureInplaceForm)
			: base(containerView, columnValueProvider)
		{
			if (digitalSignatureInplaceForm == null) { throw new ArgumentNullException("digitalSignatureInplaceForm"); }
			_DigitalSignatureInplaceForm = digitalSignatureInplaceForm;
		}

		public override object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
		{
			if (0 == e.ColumnIndex)
			{
				string text;
				SignatureState state = SignaturesStatesCalculator.GetState(rowObject.Id, out text);
				// The None state keeps the not-checked text. For Valid or Invalid, the stored
				// description wins, and the generic text is used only when the description is
				// empty.
				string toolTipText = Resource.SignatureNotChecked;
				switch (state)
				{
					case SignatureState.Valid:
						toolTipText = text;
						if (string.IsNullOrEmpty(toolTipText))
							toolTipText = Resource.SignatureValid;
						break;
					case SignatureState.Invalid:
						toolTipText = text;
						if (string.IsNullOrEmpty(toolTipText))
							toolTipText = Resource.SignatureInvalid;
						break;
					case SignatureState.CheckProcessing:
						toolTipText = Resource.SignatureChecking;
						break;
				}
				columnFieldSettings.DataGridViewColumn.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = toolTipText;

				return SignaturesStatesCalculator.GetStateImage(state);
			}
			else if (columnFieldSettings != null && columnFieldSettings.Attribute != null)
			{
				// Certificate text comes from the provider only when it supports it; an error is
				// shown as the cell text instead of being thrown.
				if (columnFieldSettings.Attribute.Tag.IsEquals(Certificate.Attributes.ID.Tag))
				{
					Cryptography.DigitalSignatureContext digitalSignatureContext = _GetDigitalSignatureContext(rowObject.Session.Session);
					IProvider2 provider = digitalSignatureContext.Provider as IProvider2;
					if (provider != null && provider.CanDisplayCertificateInformation)
					{
						try
						{
							return digitalSignatureContext.GetCertificateInformation(rowObject.Id);
						}
						catch (Exception exc)
						{
							return exc.Message;
						}
					}
				}
				// For this column, the stored verification timestamp is shown if the provider
				// supports it. DateTime.MinValue, meaning no stored result, becomes an empty cell.
				if (columnFieldSettings.Attribute.Tag.IsEquals(PropertyTag.FromString("0x81C20040")))
				{
					IProvider2 provider = _GetDigitalSignatureContext(rowObject.Session.Session).Provider as IProvider2;
					if (provider != null && provider.CanDisplaySignTimeStamp)
					{
						try
						{
							DateTime timeStamp = SignaturesStatesCalculator.GetTimeStamp(rowObject.Id);
							if (timeStamp != DateTime.MinValue)
								return timeStamp;
							else
								return string.Empty;
						}
						catch (Exception exc)
						{
							return exc.Message;
						}
					}
				}
				if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(columnFieldSettings.Attribute.Tag, PropertyTags.SignedObject))
				{
					string signedObjectName = string.Empty;

					// The signed object is opened only to read its display name, and it is
					// disposed right away.
					IObjectPropertyHolder signedObjectPropHolder = rowObject[PropertyTags.SignedObject];
					if (signedObjectPropHolder.Exists)
					{
						using (IObjectHolder signedObjectHolder = signedObjectPropHolder.OpenObject())
						{
							signedObjectName = signedObjectHolder.DisplayName;
						}
					}

					return signedObjectName;
				}

				if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(columnFieldSettings.Attribute.Tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag))
				{
					//при наличии TSP значение поля становится пустым
					IObjectPropertyHolder signPropHolder = rowObject[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag];
					// When the author property is absent, the third-party signer's value is shown
					// instead. Otherwise the base provider supplies the author.
					if ((signPropHolder == null || false == signPropHolder.Exists))
					{
						var tspSignerProp = rowObject[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.ThirdPartySigner.Tag];
						if (tspSignerProp != null && tspSignerProp.Exists)
							return tspSignerProp.StringValue;
					}
				}
			}
			return base.QueryCellValue(rowObject, columnFieldSettings, e);
		}

		public override void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
		{
			if (0 == e.ColumnIndex)
			{
				// Clicks are ignored while a check runs or before any check has run, and this
				// early return also skips base.CellClick.
				if (_DigitalSignatureInplaceForm.CheckState == SignatureState.CheckProcessing || _DigitalSignatureInplaceForm.CheckState == SignatureState.None)
				{
					return;
				}

				try
				{
					var digitalSignatureContext = _GetDigitalSignatureContext(rowObject.Session.Session);

					if (digitalSignatureContext.Provider.CanShowVerificationInformation)
					{
						var result = digitalSignatureContext.ShowVerificationInformation(rowObject.Id, ContainerView.DataGridView).Result;
					}
				}
				catch (CryptographyException exc)
				{
					ExceptionForm.ShowException(exc, Resource.Caption);
				}
				catch (DigitalSignatureException exc)
				{
					ExceptionForm.ShowException(exc, Resource.Caption);
				}
				catch (FileNotFoundException exc)
				{
					ExceptionForm.ShowException(exc, Resource.Caption);
				}
			}



			base.CellClick(rowObject, columnFieldSettings, e);
		}

		public override void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
		{
			if (0 == e.ColumnIndex)
			{
				try
				{
					// Errors from the provider are swallowed so that hovering never raises. The
					// cursor is assigned only once, until MouseMove resets it.
					if (_GetDigitalSignatureContext(rowObject.Session.Session).Provider.CanShowVerificationInformation)
					{
						if (null == _CurrentCursor)
						{
							_CurrentCursor = Cursors.Hand;
							columnFieldSettings.DataGridViewColumn.DataGridView.Cursor = _CurrentCursor;
						}
					}
				}
				catch (Exception)
				{
				}
			}

			base.CellMouseMove(rowObject, columnFieldSettings, e);
		}

		public override void MouseMove(DataGridView dataGridView, MouseEventArgs e)
		{
			if (0 != dataGridView.RowCount)
			{
				// The hand-cursor area is column 0's displayed width, from the top of the first
				// displayed row to the bottom of the last.
				Rectangle columnRect = dataGridView.GetColumnDisplayRectangle(0, true);//колонка с признаком подписи
				Rectangle firstRowRect = dataGridView.GetRowDisplayRectangle(0, true);//первая строка
				Rectangle lastRowRect = dataGridView.GetRowDisplayRectangle(dataGridView.RowCount - 1, true);//последняя строка
				
				if (null != _CurrentCursor)//курсор обрабатывается нами
				{
					//если в точке ввода курсора мыши нет открываемой ссылки - возвращаем курсор в состояние по умолчанию
					if (e.X < columnRect.X || e.X > columnRect.X + columnRect.Width
						|| e.Y < firstRowRect.Y || e.Y > lastRowRect.Y + lastRowRect.Height)
					{
						dataGridView.Cursor = Cursors.Default;
						_CurrentCursor = null;
					}
				}
			}

			base.MouseMove(dataGridView, e);
		}

		/// <summary>
		/// The session argument is used only on the first call; later calls return the cached
		/// context even for a different session.
		/// </summary>
		Cryptography.DigitalSignatureContext _GetDigitalSignatureContext(ISession session)
		{
			if (null == _DigitalSignatureContext)
			{
				_DigitalSignatureContext = new global::Dravodor.JalmeZo.Cryptography.DigitalSignatureContext(session);
			}

			return _DigitalSignatureContext;
		}
	}
}
