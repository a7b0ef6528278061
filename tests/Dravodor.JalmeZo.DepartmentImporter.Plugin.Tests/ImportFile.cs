using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;

namespace Dravodor.JalmeZo.DepartmentImporter.Plugin.Tests
{
	/// <summary>Writes a small .xlsx workbook (Office Open XML) with sheets of text cells, as an import file.</summary>
	static class ImportFile
	{
		public static void Write(string path, params (string Name, string[][] Rows)[] sheets)
		{
			using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
			{
				_Add(zip, "[Content_Types].xml",
					"<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
					+ "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
					+ "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
					+ "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
					+ string.Concat(sheets.Select((s, i) => $"<Override PartName=\"/xl/worksheets/sheet{i + 1}.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>"))
					+ "</Types>");
				_Add(zip, "_rels/.rels",
					"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
					+ "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/>"
					+ "</Relationships>");
				_Add(zip, "xl/workbook.xml",
					"<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets>"
					+ string.Concat(sheets.Select((s, i) => $"<sheet name=\"{SecurityElement.Escape(s.Name)}\" sheetId=\"{i + 1}\" r:id=\"rId{i + 1}\"/>"))
					+ "</sheets></workbook>");
				_Add(zip, "xl/_rels/workbook.xml.rels",
					"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
					+ string.Concat(sheets.Select((s, i) => $"<Relationship Id=\"rId{i + 1}\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet{i + 1}.xml\"/>"))
					+ "</Relationships>");
				for (int i = 0; i < sheets.Length; i++)
				{
					var data = new StringBuilder();
					for (int r = 0; r < sheets[i].Rows.Length; r++)
					{
						data.Append($"<row r=\"{r + 1}\">");
						for (int c = 0; c < sheets[i].Rows[r].Length; c++)
						{
							data.Append($"<c r=\"{(char)('A' + c)}{r + 1}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(sheets[i].Rows[r][c])}</t></is></c>");
						}
						data.Append("</row>");
					}
					_Add(zip, $"xl/worksheets/sheet{i + 1}.xml",
						"<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" + data + "</sheetData></worksheet>");
				}
			}
		}

		private static void _Add(ZipArchive zip, string name, string xml)
		{
			using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
			{
				writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
			}
		}
	}
}
