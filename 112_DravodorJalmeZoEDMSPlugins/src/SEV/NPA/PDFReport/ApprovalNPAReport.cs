/*
 * Builds a PDF report on a draft act's progress with MigraDoc and writes it to a file. Build is
 * the only public entry point, and it appends every element to one section in the order it runs.
 * It adds a title block, a two-column table of general details and an approval table with one row
 * per sent outgoing letter, each paired with that letter's latest matching incoming answer.
 * Depending on the stage value, it then adds a legal-expertise block and a registration block. The
 * object data manager passed to the constructor is used only to resolve correspondent display
 * names.
 */
using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using OID = DS.OID;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV.NPA.PDFReport
{
	internal class ApprovalNPAReport
	{
		public const string DOVIDKA = "ДОВІДКА";
		public const string PRO = "про проходження проекту нормативно-правового акта (проект акта)";
		public const string COMMON_INFO = "Загальна інформація";
		public const string PROP_NAME = "Назва проекту:";
		public const string PROP_AUTHOR = "Головний розробник:";
		public const string PROP_START_DATE = "Дата початку:";
		public const string PROP_URN = "Унікальний реєстраційний номер:";
		public const string PROP_GUID = "Ідентифікаційний номер(GUID-НПА):";
		public const string PROP_CONTENT = "Короткий зміст:";
		public const string TITLE_ABOUT_APPROVAL = "Інформація про погодження проекту акта";
		public const string TITLE_ORGANZ = "Заінтересовані органи";
		public const string TITLE_SEND_TO_APPROVAL_DATE = "Дата надсилання на погодження";
		public const string TITLE_APPROVAL_DUE_DATE = "Строк погодження";
		public const string TITLE_COMPLEX_RESULT = "Результат опрацювання";
		public const string TITLE_RESULT = "Позиція заінтересованого органу";
		public const string TITLE_RESULT_DATE = "Дата";

		public const string INFO_ABOUT_LAW_EXPERTISE = "Інформація по проходженню проектом акта правової експертизи";
		public const string LAW_EXPERTISE_NOT_REQUIRED = "На підставі пункту 1 § 44 Регламенту Кабінету Міністрів України проект акта не потребує проведення правової експертизи";
		public const string STATE_REG_NUMBER = "Державний реєстраційний номер";
		public const string STATE_REG_DATE = "Дата державної реєстрації";

		public const string TERM_FORMAT_DATE = "Строк: {0:dd.MM.yyyy}";
		public const string VISNOVOK_REPORT_DATE = "Висновок надіслано: {0:dd.MM.yyyy}";
		public const string SENT_TO_EXPERTISE = "Дата подання на правову експертизу: {0:dd.MM.yyyy HH:mm:ss}";

		public const string VNESENNYA_ACT_TO_KMU = "Внесення проекту акта на розгляд Кабінету Міністрів";
		public const string VIPUSK_ACT = "Випуск акта";

		/// <summary>
		/// Inner padding that _AddTable applies on all four sides of every table in the report.
		/// </summary>
		private static readonly Unit _TABLES_PADDING = new Unit(2);

		private IObjectDataManager _Obj;

		/// <summary>
		/// Rejects null up front, so the display-name lookups inside Build can rely on _Obj being
		/// set.
		/// </summary>
		public ApprovalNPAReport(IObjectDataManager obj)
		{
			if (obj == null) throw new ArgumentNullException("obj");

			_Obj = obj;
		}

		/// <summary>
		/// Appends the table at the section's current position, so each table lands after whatever
		/// paragraphs were added before it.
		/// </summary>
		private Table _AddTable(Section section)
		{
			var table = section.AddTable();
			
			table.LeftPadding = _TABLES_PADDING;
			table.RightPadding = _TABLES_PADDING;
			table.TopPadding = _TABLES_PADDING;
			table.BottomPadding = _TABLES_PADDING;

			return table;
		}

		/// <summary>
		/// Adds a 14 pt centred heading, then a bordered table with two 9 cm columns: a full-width
		/// top row followed by one or two rows of paired cells. row1Texts, and row2Texts when
		/// given, must hold at least two strings, or the indexing throws. Passing null for
		/// row2Texts leaves the table at two rows.
		/// </summary>
		private void _AddThreeCellsTable(Section section, string mainTitle, string topRowText, string[] row1Texts, string[] row2Texts)
		{
			var par = section.AddParagraph();
			par.Format.Alignment = ParagraphAlignment.Center;
			par.Format.Font.Size = new Unit(14, UnitType.Point);
			par.AddFormattedText(mainTitle);
			
			var table = _AddTable(section);
			table.Borders.Visible = true;
			table.AddColumn(new Unit(9, UnitType.Centimeter));
			table.AddColumn(new Unit(9, UnitType.Centimeter));
			
			var topRow = table.AddRow();
			topRow.Cells[0].AddParagraph(topRowText);
			topRow.Cells[0].Format.Alignment = ParagraphAlignment.Center;
			// MergeRight = 1 joins cell 0 with the cell to its right, so topRowText is centred
			// across the whole 18 cm width.
			topRow.Cells[0].MergeRight = 1;
			
			var row1 = table.AddRow();
			row1.Cells[0].AddParagraph(row1Texts[0]).Format.Alignment = ParagraphAlignment.Center;
			row1.Cells[1].AddParagraph(row1Texts[1]).Format.Alignment = ParagraphAlignment.Center;
			
			if (row2Texts != null)
			{
				var row2 = table.AddRow();
				row2.Cells[0].AddParagraph(row2Texts[0]).Format.Alignment = ParagraphAlignment.Center;
				row2.Cells[1].AddParagraph(row2Texts[1]).Format.Alignment = ParagraphAlignment.Center;
			}
		}



		/// <summary>
		/// Returns the cell so callers can extend it with MergeDown or MergeRight after filling it.
		/// </summary>
		private Cell _AddCellText(Row row, string text, int cellIndex)
		{
			var cell = row.Cells[cellIndex];
			cell.AddParagraph(text).Format.Alignment = ParagraphAlignment.Center;

			return cell;
		}

		/// <summary>
		/// Puts the caption in column 0 and the value in column 1, so the table needs at least two
		/// columns.
		/// </summary>
		private void _AddPropertiesTableRow(Table table, string caption, string text)
		{
			var row = table.AddRow();
			row.Cells[0].AddParagraph(caption);
			row.Cells[1].AddParagraph(text);
		}

		private string _GetDateOnlyStr(DateTime dt)
		{
			return string.Format("{0:dd.MM.yyyy}",dt);
		}

		private string _GetDateTimeStr(DateTime dt)
		{
			return string.Format("{0:dd.MM.yyyy HH:mm:ss}", dt);
		}

		/// <summary>
		/// stage decides which optional blocks appear: 1 adds neither, 2 or 3 adds only the
		/// expertise block, and 4 or higher adds both the expertise and registration blocks. A null
		/// approvalStatus leaves the approval table with only its header rows.
		/// </summary>
		public void Build(string destFileName,
			string npaName, 
			string author, 
			DateTime startDate, 
			string urn, 
			string npaGuid,
			string content, 
			int stage,
			ExternalModules.EDMS.SEV.NPAStatus approvalStatus,
			ExternalModules.EDMS.SEV.ExpertiseInfo expertiseInfo,
			string stateRegNumber,
			DateTime stateRegDate)
		{
			var doc = new Document();
			var section = doc.AddSection();
			var margin = new Unit(1.5, UnitType.Centimeter);
			section.PageSetup.LeftMargin = margin;
			section.PageSetup.RightMargin = margin;
			section.PageSetup.TopMargin = margin;
			section.PageSetup.BottomMargin = margin;
			
			var par = section.AddParagraph();
			par.Format.Font.Size = new Unit(16, UnitType.Point);
			par.Format.Alignment = ParagraphAlignment.Center;
			par.AddFormattedText(DOVIDKA);
			
			var par2 = section.AddParagraph();
			par2.Format.Alignment = ParagraphAlignment.Center;
			par2.AddFormattedText(PRO);
			
			section.AddParagraph();
			section.AddParagraph();
			
			var par3 = section.AddParagraph();
			par3.Format.Alignment = ParagraphAlignment.Center;
			par3.Format.Font.Size = new Unit(14, UnitType.Point);
			par3.AddFormattedText(COMMON_INFO);
			
			section.AddParagraph();
			
			// Two 9 cm columns give the same 18 cm total width as the other tables in the report.
			var genInfoTable = _AddTable(section);
			genInfoTable.AddColumn(new Unit(9, UnitType.Centimeter));
			genInfoTable.AddColumn(new Unit(9, UnitType.Centimeter));
			_AddPropertiesTableRow(genInfoTable, PROP_NAME, npaName);
			_AddPropertiesTableRow(genInfoTable, PROP_AUTHOR, author);
			_AddPropertiesTableRow(genInfoTable, PROP_START_DATE, _GetDateOnlyStr(startDate));
			_AddPropertiesTableRow(genInfoTable, PROP_URN, urn);
			_AddPropertiesTableRow(genInfoTable, PROP_GUID, npaGuid);
			_AddPropertiesTableRow(genInfoTable, PROP_CONTENT, content);
			// Borders are set after the rows are added; the setting belongs to the table, so it
			// covers all existing rows.
			genInfoTable.Borders.Visible = true;
			section.AddParagraph();

			var infoAboutApproval = section.AddParagraph();
			infoAboutApproval.Format.Alignment = ParagraphAlignment.Center;
			infoAboutApproval.Format.Font.Size = new Unit(14, UnitType.Point);
			infoAboutApproval.AddFormattedText(TITLE_ABOUT_APPROVAL);
			
			var approvalInfoTable = _AddTable(section);
			approvalInfoTable.Borders.Visible = true;
			// The widths add up to 6 + 3 + 3 + 3 + 3 = 18 cm, which matches the other tables.
			approvalInfoTable.AddColumn(new Unit(6, UnitType.Centimeter));
			approvalInfoTable.AddColumn(new Unit(3, UnitType.Centimeter));
			approvalInfoTable.AddColumn(new Unit(3, UnitType.Centimeter));
			approvalInfoTable.AddColumn(new Unit(3, UnitType.Centimeter));
			approvalInfoTable.AddColumn(new Unit(3, UnitType.Centimeter));
			
			// The header spans two rows. Cells 0–2 use MergeDown = 1 to fill both rows, while cell
			// 3 uses MergeRight = 1 to carry a group caption over columns 3 and 4. The second
			// header row then fills only cells 3 and 4 with their sub-captions.
			var infoAboutApprovalCellsRow1 = approvalInfoTable.AddRow();
			var organzCell = _AddCellText(infoAboutApprovalCellsRow1, TITLE_ORGANZ, 0);
			organzCell.MergeDown = 1;
			
			var sendToApprovalDateCell  = _AddCellText(infoAboutApprovalCellsRow1, TITLE_SEND_TO_APPROVAL_DATE, 1);
			sendToApprovalDateCell.MergeDown = 1;
			
			var approvalDueDate = _AddCellText(infoAboutApprovalCellsRow1, TITLE_APPROVAL_DUE_DATE, 2);
			approvalDueDate.MergeDown = 1;
			
			var approvalResult = infoAboutApprovalCellsRow1.Cells[3];
			approvalResult.AddParagraph(TITLE_COMPLEX_RESULT).Format.Alignment = ParagraphAlignment.Center;
			approvalResult.MergeRight = 1;

			var infoAboutApprovalCellsRow2 = approvalInfoTable.AddRow();
			infoAboutApprovalCellsRow2.Cells[3].AddParagraph(TITLE_RESULT).Format.Alignment = ParagraphAlignment.Center;
			infoAboutApprovalCellsRow2.Cells[4].AddParagraph(TITLE_RESULT_DATE).Format.Alignment = ParagraphAlignment.Center;

			if (approvalStatus!=null)
			{
				// Indexes the incoming letters by ID so each outgoing letter can find its answers.
				// If IDs repeat, the later letter overwrites the earlier one.
				var incomingLetsIndex = new System.Collections.Generic.Dictionary<OID,ExternalModules.EDMS.SEV.IncomingNPA>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
				if (approvalStatus.IncomingLetters!=null)
				{
					foreach (var l in approvalStatus.IncomingLetters)
					{
						incomingLetsIndex[l.ID] = l;
					}
				}
				
				if (approvalStatus.OutgoingLetters!=null)
				{
					// Rows come out in ascending RegDate order. A letter whose SentRecord is null
					// gets no row at all.
					foreach (var letter in approvalStatus.OutgoingLetters.OrderBy(x => x.RegDate).ToArray())
					{
						var sentRecord = letter.SentRecord;
						if (sentRecord != null)
						{
							var corrName = _Obj.GetObjectDisplayName(letter.CorrespondentID);
							var sentDate = sentRecord.Sent;
							var dueDate = letter.DueDate;

							var row = approvalInfoTable.AddRow();

							_AddCellText(row, corrName, 0);
							_AddCellText(row, _GetDateTimeStr(sentDate), 1);
							_AddCellText(row, _GetDateOnlyStr(dueDate), 2);
							// Only answer IDs present in the index count. Of those, the answer
							// with the latest RegDateSource supplies the result and date cells; if
							// no ID matches, both cells stay empty. The sort is stable, so when
							// dates tie, the first matching ID wins.
							if (letter.IncomingAnswersIDs != null)
							{
								var letters = new System.Collections.Generic.List<ExternalModules.EDMS.SEV.IncomingNPA>();
								foreach (var incLetId in letter.IncomingAnswersIDs)
								{
									ExternalModules.EDMS.SEV.IncomingNPA incLet;
									if (incomingLetsIndex.TryGetValue(incLetId, out incLet))
									{
										letters.Add(incLet);
									}
								}
								var incLetter = letters.OrderByDescending(itLett => itLett.RegDateSource).FirstOrDefault();
								if (incLetter != null)
								{
									_AddCellText(row, incLetter.ApprovalResult, 3);
									_AddCellText(row, _GetDateOnlyStr(incLetter.RegDateSource), 4);
								}
							}
						}
					}
				}
			}

			section.AddParagraph();

			// Non-null expertiseInfo produces the bordered dates table; null produces a heading
			// plus a fixed text paragraph instead.
			if (stage>=2)
			{
				if (expertiseInfo != null)
				{
					var termText = string.Empty;
					// DateTime.MinValue marks a date as not set, and such a date leaves its cell
					// text empty instead of showing a placeholder date.
					if (expertiseInfo.DueDate != DateTime.MinValue)
					{
						termText = string.Format(TERM_FORMAT_DATE, expertiseInfo.DueDate);
					}

					var visnovokReport = string.Empty;
					if (expertiseInfo.ReportDate != DateTime.MinValue)
					{
						visnovokReport = string.Format(VISNOVOK_REPORT_DATE, expertiseInfo.ReportDate);
					}

					// Term on the left, conclusion-sent date on the right. Each is an empty string
					// when its date is unset.
					var row1 = new[] { termText, visnovokReport };
					
					var sendToExpertiseDate = string.Empty;
					if (expertiseInfo.SendDate != DateTime.MinValue)
					{
						sendToExpertiseDate = String.Format(SENT_TO_EXPERTISE, expertiseInfo.SendDate);
					}

					// Passing null as row2 makes the expertise table two rows: the submission date
					// spanning the full width, then the term and report date.
					_AddThreeCellsTable(section, INFO_ABOUT_LAW_EXPERTISE, sendToExpertiseDate, row1, null);
				}
				else
				{
					var infoAboutExpertise = section.AddParagraph();
					infoAboutExpertise.Format.Alignment = ParagraphAlignment.Center;
					infoAboutExpertise.Format.Font.Size = new Unit(14, UnitType.Point);
					infoAboutExpertise.AddFormattedText(INFO_ABOUT_LAW_EXPERTISE);
				
					section.AddParagraph();

					section.AddParagraph(LAW_EXPERTISE_NOT_REQUIRED).Format.Alignment = ParagraphAlignment.Center;
				}

				section.AddParagraph();
			}
			
			// Because the test is stage > 3, stage 3 still gets the expertise block but not this
			// registration table.
			if (stage > 3)
			{
				var row1 = new[] { STATE_REG_NUMBER, STATE_REG_DATE };
				// A second data row under the captions holds the registration number and its date.
				var row2 = new[] { stateRegNumber, _GetDateOnlyStr(stateRegDate) };

				_AddThreeCellsTable(section, VNESENNYA_ACT_TO_KMU, VIPUSK_ACT, row1, row2);
			}
			
			// The true argument makes the renderer embed fonts with Unicode encoding, which the
			// Cyrillic captions need to render.
			var pdfRenderer = new PdfDocumentRenderer(true);
			pdfRenderer.Document = doc;
			pdfRenderer.RenderDocument();
			// Rendering has to finish before PdfDocument is saved to destFileName.
			pdfRenderer.PdfDocument.Save(destFileName);
		}
	}
}
