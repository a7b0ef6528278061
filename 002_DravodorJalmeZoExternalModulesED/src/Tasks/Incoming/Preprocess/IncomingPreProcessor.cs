/*
 * Routes an incoming document to one of two processors by its DocType string. "1" goes to the
 * document processor and "2" to the acknowledgement processor, and each receives the same
 * credentials, department, document and version and sets responseDocVer.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Preprocess
{
	/// <summary>
	/// Передача вхідного документа процесору за його типом
	/// </summary>
	/// <remarks>
	/// Internal class
	/// </remarks>
	internal class IncomingPreProcessor : IIncomingPreProcessor
	{
		private IProcessor _DocumentProcessor;
		private IProcessor _AcknowledgementProcessor;

		public IncomingPreProcessor(IProcessor documentProcessor, IProcessor acknowledgementProcessor)
		{
			_DocumentProcessor = documentProcessor ?? throw new ArgumentNullException("documentProcessor");
			_AcknowledgementProcessor = acknowledgementProcessor ?? throw new ArgumentNullException("acknowledgementProcessor");
		}

		public void Process(DepartmentCreds creds, IDepartmentInfo departmentInfo, Core.Document document, long docVer, out long responseDocVer)
		{
			switch (document.DocType)
			{
				case "1":
					_DocumentProcessor.Process(creds, departmentInfo, document, docVer, out responseDocVer);
					break;
				case "2":
					_AcknowledgementProcessor.Process(creds, departmentInfo, document, docVer, out responseDocVer);
					break;
				default:
					// Any other type code, including null, throws NotSupportedException.
					// DocumentsTask catches it, logs it and moves to the next document.
					throw new NotSupportedException("document.DocType: " + document.DocType);
			}
		}
	}
}
