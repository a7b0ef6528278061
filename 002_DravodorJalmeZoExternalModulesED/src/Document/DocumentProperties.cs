using System.Collections.Generic;
using System.IO;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document
{
	/// <summary>
	/// Иплементация IDocumentProperties.
	/// </summary>
	internal class DocumentProperties : IDocumentProperties
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="id">ID документа.</param>
		/// <param name="name">Наименование документа.</param>
		/// <param name="content">Содержание документа.</param>
		/// <param name="useUniversalTemplate">Использовать УШБЛОН.</param>
		/// <param name="templateOwnerCode">Код шаблона владельца документа.</param>
		/// <param name="templateVersion">Версия шаблона.</param>
		/// <param name="templateCode">Код шаблона.</param>
		/// <param name="fieldsUniqueNames">Части пути к данным.</param>
		/// <param name="regDate">Дата регистрации.</param>
		/// <param name="regNum">Номер регистрации.</param>
		/// <param name="docSum">Сумма указанная в документе.</param>
		public DocumentProperties(OID id, string name, string content, string templateOwnerCode, string templateVersion, string templateCode, string[] fieldsUniqueNames, bool useUniversalTemplate, string regDate,  string regNum, string docSum)
		{
			ID = id;
			Name = name;
			Content = content;
			TemplateOwnerCode = templateOwnerCode;
			TemplateVersion = templateVersion;
			TemplateCode = templateCode;
			Fields = fieldsUniqueNames;
			UseUniversalTemplate = useUniversalTemplate;
			RegDate = regDate;
			RegNum = regNum;
			DocSum = docSum;
		}

		/// <see cref="IDocumentProperties.ID"/>
		public OID ID { get; private set; }

		/// <see cref="IDocumentProperties.Name"/>
		public string Name { get; private set; }

		/// <see cref="IDocumentProperties.NameForPDFGeneratedFile"/>
		public string NameForPDFGeneratedFile
		{
			// Built again on every read. Characters that are invalid in either a file name or a
			// path become '_', for example "Act 1/2" gives "Act 1_2.pdf". A null Name throws here.
			get
			{
				var invalid1 = Path.GetInvalidFileNameChars();
				var invalid2 = Path.GetInvalidPathChars();
				// A dictionary is used as a set, so characters that appear in both invalid lists
				// are merged.
				var notContains = new Dictionary<char, object>();
				foreach (var inv in invalid1)
				{
					notContains[inv] = null;
				}
				foreach (var inv in invalid2)
				{
					notContains[inv] = null;
				}
				var res = new StringBuilder(Name.Length);
				for (var i = 0; i < Name.Length; i++)
				{
					var chr = Name[i];
					if (notContains.ContainsKey(chr))
					{
						chr = '_';
					}
					res.Append(chr);
				}
				res.Append(".pdf");
				return res.ToString();
			}
		}

		/// <see cref="IDocumentProperties.Content"/>
		public string Content { get; private set; }

		/// <see cref="IDocumentProperties.TemplateOwnerCode"/>
		public string TemplateOwnerCode { get; private set; }

		/// <see cref="IDocumentProperties.TemplateVersion"/>
		public string TemplateVersion { get; private set; }

		/// <see cref="IDocumentProperties.TemplateCode"/>
		public string TemplateCode { get; private set; }

		/// <see cref="IDocumentProperties.Fields"/>
		public string[] Fields { get; private set; }

		/// <see cref="IDocumentProperties.UseUniversalTemplate"/>
		public bool UseUniversalTemplate {get; private set;}

		/// <see cref="IDocumentProperties.RegDate"/>
		public string RegDate { get; private set; }

		/// <see cref="IDocumentProperties.RegNum"/>
		public string RegNum { get; private set; }

		/// <see cref="IDocumentProperties.DocSum"/>
		public string DocSum { get; private set; }
	}
}
