/*
 * Scans pages from a WIA scanner into temporary files and returns their paths, converting each
 * page to JPEG at quality 90 and keeping the BMP when conversion fails. Scan first uses the WIA
 * automation library: the user picks a device and an item, then pages are transferred in a loop
 * that repeats while the device reports a feeder selected and paper ready. If no device is picked,
 * or item selection or transfer throws, _ScanUsingOldWIAlib repeats the job through the older
 * WIALib interface. Both paths share one log list, so the fallback's error form can show every
 * step. A null return means the fallback failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;
using System.Runtime.InteropServices;

namespace Dravodor.ImageScanning
{
  public static class ImageScanning
  {
    /// <summary>
    /// Set to true only while _ScanUsingOldWIAlib runs; the WIA automation path in Scan never sets
    /// it.
    /// </summary>
    private static Boolean _IsScanning;

    public static Boolean IsScanning
    {
      get { return _IsScanning; }
    }

    public static string[] Scan()
    {
      Boolean useOldWIAlib = false; //Определяет алгоритм сканирования.
      List<String> imagePaths = new List<String>(); //Возвращаемый результат. Пути к сканированным страницам.
      string deviceName; //Название сканера (устройства).
      List<String> logMessages = new List<String>(); //Будем сохранять информацию для отчета об ошибках.
      try
      {
        logMessages.Add("Try to start scanning");
        WIA.CommonDialog commonDialog = new WIA.CommonDialog();
        WIA.Device dev = commonDialog.ShowSelectDevice(WIA.WiaDeviceType.ScannerDeviceType, false, false);
        logMessages.Add("Creating device - commonDialog.ShowSelectDevice");
        if (dev != null)
        {
          logMessages.Add("Device != null");
          deviceName = dev.DeviceID;
        }
        else
        {
          logMessages.Add("Device == null. Try to use old WIAlib");
          // The fallback returns null on failure, and that null is passed straight back to the
          // caller rather than an empty array.
          String[] results = _ScanUsingOldWIAlib(logMessages);
          if (results == null) return null;
          imagePaths.AddRange(results);
          logMessages.Add("old WIAlib was used, exiting");
          return imagePaths.ToArray();
        }
        Boolean validScan = true;
        int pageNumber = 0;
        int savedCount = 0;
        logMessages.Add("Create DeviceManager");
        // The dialog only yields a device ID, so the device is reopened by matching that ID in
        // DeviceManager.DeviceInfos; device stays null if no entry matches.
        var deviceManager = new WIA.DeviceManager();
        var device = default(WIA.Device);

        foreach (WIA.DeviceInfo info in deviceManager.DeviceInfos)
        {
          if (info.DeviceID == deviceName)
          {
            var properties = info.Properties;
            logMessages.Add("connect to scanner");
            device = info.Connect();
            break;
          }
        }

        WIA.Items wiaItems = null;
        WIA.Item selItem = null;
        try
        {
          wiaItems = commonDialog.ShowSelectItems(device, WIA.WiaImageIntent.UnspecifiedIntent,
                                                             WIA.WiaImageBias.MinimizeSize, false, true, false);
          if (wiaItems != null && wiaItems.Count > 0)
          {
            // WIA automation collections are indexed from 1, so this takes the first selected
            // item; selItem stays null when nothing was selected.
            selItem = wiaItems[1];
          }
          // Each pass transfers one page, and the finally block below decides whether another pass
          // runs.
          while (validScan)
          {
            logMessages.Add("Start scanning");
            try
            {
              // A temp folder is requested on every pass, and pages are named from pageNumber: the
              // first pass gives Image1.bmp and Image1.jpg.
              string tempFolder = TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "SCAN");
              logMessages.Add(string.Format("Create directory - {0}",tempFolder));

              string saveImageName = Path.Combine(tempFolder, @"Image" + (pageNumber + 1) + ".bmp");
              logMessages.Add("wiaItem.Transfer:" + saveImageName);
              Cursor.Current = Cursors.WaitCursor;
              
              wiaItems = null;
              // Transfers the selected item with a progress dialog, in the format named by the
              // GUID string; the result is saved as a bitmap before conversion.
              WIA.ImageFile img = (WIA.ImageFile)commonDialog.ShowTransfer(selItem, "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}", false);
              logMessages.Add("Scanning succesfull");
              img.SaveFile(saveImageName);
              logMessages.Add(String.Format("Image saved - {0}", saveImageName));
              try
              {
                //Create new temporary name for the saved files
                string jpegFileName = Path.Combine(tempFolder,@"Image" + (pageNumber + 1) + ".jpg");
                BitmapToJpeg bitmapToJpeg = new BitmapToJpeg(saveImageName);
                bitmapToJpeg.Convert(jpegFileName, 90); //Convert to jpg
                imagePaths.Add(jpegFileName);
                logMessages.Add("Image converted to jpg");
              }
              catch (Exception)
              {
                imagePaths.Add(saveImageName);
                logMessages.Add("Image not converted to jpg, stored as original");
              }

              savedCount++;
            }
            catch (Exception ex)
            {
              logMessages.Add(String.Format("Exception in scanning proccess. We will try old WIAlib {0}{1}", Environment.NewLine, ex.ToString()));
              useOldWIAlib = true;
              break; //Выход из цикла новой системы
            }
            finally
            {
              wiaItems = null;
              WIA.Property hasMorePages = null;
              WIA.Property pagesCount = null;
              foreach (WIA.Property p in device.Properties)
              {
                if (p.PropertyID == WIA_PROPERTIES.WIA_DPS_DOCUMENT_HANDLING_SELECT)
                  hasMorePages = p;
                if (p.PropertyID == WIA_PROPERTIES.WIA_DPS_DOCUMENT_HANDLING_STATUS)
                  pagesCount = p;
              }
              validScan = false;
              if (hasMorePages != null)
              {
                // Another page is scanned only when the select value has the FEEDER bit and the
                // status value has FEED_READY. For example, select 3 with status 1 continues,
                // while a flatbed-only select of 2 gives 2 & 1 = 0 and stops after one page.
                if (((Convert.ToUInt32(hasMorePages.Value) & WIA_DPS_DOCUMENT_HANDLING_SELECT.FEEDER) != 0) &&
                    ((Convert.ToUInt32(pagesCount.Value) & WIA_DPS_DOCUMENT_HANDLING_STATUS.FEED_READY) != 0))
                  // bit 0
                {
                  validScan = true;
                }
                logMessages.Add("Checked if has more pages");
              }
              Cursor.Current = Cursors.Default;
            }
            pageNumber++;
          }
          selItem = null;
        }
        catch
        {
          logMessages.Add("General exception in new WIA. We will try old WIAlib {0}{1}" );
          useOldWIAlib = true;
        }
      }
      catch
      {
        logMessages.Add("Exception ex3:{0}{1}");
      }
      if (useOldWIAlib)
      {
        logMessages.Add("Trying to use old WIAlib");
        String[] results = _ScanUsingOldWIAlib(logMessages);
        // As above, a failed fallback returns null and drops any pages the first path had already
        // saved.
        if (results == null) return null;
        imagePaths.AddRange(results);
      }
      return imagePaths.ToArray();
    }

    /// <summary>
    /// Runs the whole scan through the older WIALib COM interface. The user picks pages in its
    /// dialog; each page is saved as Image{n}.bmp in one temp folder and converted to JPEG the same
    /// way as in Scan. Returns null on any failure, and only failures outside the inner try show
    /// the detailed error form.
    /// </summary>
    private static String[] _ScanUsingOldWIAlib(List<String> logMessages)
    {
      var manager = default(WIALib.WiaClass); //Объект для работы со сканером
      var devices = default(WIALib.CollectionClass); //Коллекция поддерживаемых WIA устройств
      var device = default(WIALib.ItemClass); //Устройство по умолчанию
      var collections = default(WIALib.CollectionClass); //Полученнаые страницы
      var currentItem = default(WIALib.ItemClass); //Текущий сканируемый элемент
      List<String> imagePaths = new List<String>();
      try
      {
        _IsScanning = true;
        manager = new WIALib.WiaClass(); //Создаем управляющий объект
        logMessages.Add("WiaClass создан");
        try
        {
          //Проверка поддерживаемых устройств
          devices = manager.Devices as WIALib.CollectionClass;
          if (devices == null || devices.Count == 0)
          {
            // With no WIA devices the user sees a message box and null is returned.
            logMessages.Add(Resources.NoWIADevicesFound);
            MessageBox.Show(Resources.NoWIADevicesFound, Resources.ScanningDocument, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return null;
          }
          //Создаем корень коллекции
          logMessages.Add("wiaManager.Create(ref selectUsingUI)");
          // Missing.Value is passed by reference to leave the optional COM argument unset.
          object selectUsingUI = Missing.Value;
          device = (WIALib.ItemClass)manager.Create(ref selectUsingUI);
          if (device == null)
          {
            logMessages.Add("wiaRoot == null");
            return null;
          }
          //Получим отсканированные страницы
          collections = device.GetItemsFromUI(WIALib.WiaFlag.SingleImage, WIALib.WiaIntent.ImageTypeColor) as WIALib.CollectionClass;
          if (collections == null)
          {
            logMessages.Add("wiaRoot.GetItemsFromUI wiaPics == null");
            return null;
          }

          //Сохраним все фото в папку temp и зарегистрируем в журнале обработки
          Cursor.Current = Cursors.WaitCursor;
          string tempDirectory = TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "SCAN"); //Create temporary directory
          logMessages.Add("temp directory created:" + tempDirectory);
          // index is zero-based for the collection but file names start at 1, so index 0 becomes
          // Image1.bmp.
          for (int index = 0; index < collections.Count; index++)
          {
            // Each collection entry comes back as a plain COM object and is wrapped as ItemClass
            // so that Transfer can be called.
            currentItem = (WIALib.ItemClass)Marshal.CreateWrapperOfType(collections[index], typeof(WIALib.ItemClass));
            string bmpFileName = Path.Combine(tempDirectory, "Image" + (index + 1) + ".bmp");
            currentItem.Transfer(bmpFileName, false); //Сохраняем фото
            logMessages.Add("wiaItem.Transfer:" + bmpFileName);
            try
            {
              string jpegFileName = Path.Combine(tempDirectory, "Image" + (index + 1) + ".jpg");
              BitmapToJpeg bitmapToJpeg = new BitmapToJpeg(bmpFileName);
              bitmapToJpeg.Convert(jpegFileName, 90); //Convert to jpg
              imagePaths.Add(jpegFileName);
            }
            catch (Exception)
            {
              imagePaths.Add(bmpFileName);
            }
            if (currentItem != null)
            {
              // Released and nulled here so the finally block does not release the same item
              // twice; finally only gets an item that was in progress when an exception hit.
              Marshal.ReleaseComObject(currentItem);
              currentItem = null;
            }
          }
        }
        catch (Exception ex)
        {
          logMessages.Add("Exception ex1:" + ex.ToString());
          return null;
        }
      }
      catch (Exception ex)
      {
        logMessages.Add("Exception ex2:" + ex.ToString());
        string messages = String.Empty;
        for (int messagesCount = 0; messagesCount < logMessages.Count; messagesCount++)
        {
          messages += logMessages[messagesCount];
          messages += Environment.NewLine;
        }
        //Нестандартный диалог об ошибке...
        ExceptionForm.ShowException(Resources.ScannerNotDetected, messages, Resources.ScanningDocument);
        return null;
      }
      finally
      {
        // COM references are released in reverse order of creation, and the flag and cursor are
        // reset on every exit, including the early null returns.
        _IsScanning = false;
        if (currentItem != null) Marshal.ReleaseComObject(currentItem);
        if (collections != null) Marshal.ReleaseComObject(collections);
        if (device != null) Marshal.ReleaseComObject(device);
        if (devices != null) Marshal.ReleaseComObject(devices);
        if (manager != null) Marshal.ReleaseComObject(manager);
        Cursor.Current = Cursors.Default;
      }
      return imagePaths.ToArray();
    }
  }
}
