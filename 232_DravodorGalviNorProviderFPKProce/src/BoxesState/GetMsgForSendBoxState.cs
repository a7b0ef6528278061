/*
 * Reads box names one per line, asks QueueManager for each box's send status, reports any returned
 * errors and then an OK code, and writes one "box=status" line per box to the result file.
 */
using System.IO;
using Dravodor.GalviNor.RPCInvoke;

namespace Dravodor.GalviNor.Provider.FPKProcessor.BoxesState
{
	class GetMsgForSendBoxState
	{
		public GetMsgForSendBoxState()
		{
		}

		public void Process(string apfName, string boxesListFilePath, string resultListFileName)
		{
			string[] boxes = File.ReadAllLines(boxesListFilePath);
			// The results are indexed like the boxes, so output order matches input order; an
			// empty list file yields an empty result file.
			string[] results = new string[boxes.Length];
			for (int i = 0; i < boxes.Length; i++)
			{
				string boxName = boxes[i];
				string[] errors = null;
				int status = QueueManager.GetMessageForSend(apfName, boxName, ref errors);
				results[i] = string.Format("{0}={1}", boxName, status);
				if (errors != null && errors.Length > 0)
				{
					QueueManager.ReportSendEx(apfName, boxName, errors, QueueManager.ReportSendReportCode.TCPAPF_LASYTOWORK);
				}
				// This runs for every box, including boxes whose errors were just reported.
				QueueManager.ReportSend(apfName, boxName, string.Empty, QueueManager.ReportSendReportCode.TCPAPF_OK);
			}
			File.WriteAllLines(resultListFileName, results);
		}
	}
}
