/*
 * Scans a document into a PDF by driving Acrobat through COM. It shows the application, runs its
 * Scan menu command, takes the active document and saves it into a new temp folder, then returns a
 * one-element array with that path. Null is returned when no document results, the save fails or
 * any call throws; only a failure to create the Acrobat application object shows a message.
 * _IsScanningPDF marks the call as in progress, and the finally block releases the COM objects.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Dravodor.ImageScanning
{
  public static class PDFScanning
  {
    private static Boolean _IsScanningPDF;
    public static Boolean IsScanningPDF
    {
      get { return _IsScanningPDF; }
    }

    public static string[] Scan()
    {
      var acroApp = default(AcrobatLib.AcroApp);
      var activeDoc = default(AcrobatLib.AcroAVDoc);
      var curDoc = default(AcrobatLib.AcroPDDoc);
      string fileName = string.Empty;
      try
      {
        _IsScanningPDF = true;
        acroApp = new AcrobatLib.AcroAppClass();
        try
        {
          acroApp.Show();
          acroApp.MenuItemExecute("Scan");
          activeDoc = (AcrobatLib.AcroAVDoc)acroApp.GetActiveDoc();
          // Each early exit closes all documents and quits Acrobat before returning null.
          if (activeDoc == null)
          {
            acroApp.CloseAllDocs();
            acroApp.Exit();
            return null;
          }
          curDoc = (AcrobatLib.AcroPDDoc)activeDoc.GetPDDoc();
          if (curDoc == null)
          {
            acroApp.CloseAllDocs();
            acroApp.Exit();
            return null;
          }
          string fileNameTemp = curDoc.GetFileName();
          // The temp file's name has .tmp replaced with .pdf, so scan.tmp is saved as scan.pdf in
          // the new temp folder.
          fileName = Path.Combine(TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "SCAN"),
                                      fileNameTemp.Replace(".tmp", ".pdf"));
          if (!curDoc.Save(1, fileName))
          {
            acroApp.CloseAllDocs();
            acroApp.Exit();
            return null;
          }
          curDoc.Close();
          activeDoc.Close(1);
          acroApp.Hide();
          acroApp.CloseAllDocs();
          acroApp.Exit();
        }
        catch
        {
          return null;
        }
      }
      catch
      {
        MessageBox.Show(Resources.AcrobatReaderProfessionalNotInstalled, Resources.ScanToPDF,
            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return null;
      }
      finally
      {
        _IsScanningPDF = false;
        if (curDoc != null)
          Marshal.ReleaseComObject(curDoc);
        if (activeDoc != null)
          Marshal.ReleaseComObject(activeDoc);
        if (acroApp != null)
          Marshal.ReleaseComObject(acroApp);
      }
      return new String[]{fileName};
    }
  }
}
