using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo
{
  /// <summary>
  /// Checks the strong-name signatures of the .dll files in one folder. Files that are not .NET
  /// assemblies are skipped and never reported.
  /// </summary>
  internal class StrongNameValidator
  {
    /// <summary>
    /// Валидация сборок в папке
    /// </summary>
    /// <param name="dir">Папка</param>
    /// <param name="searchInSubFolders">Следует ли проверять сборки во вложенных папках</param>
    /// <param name="failedModule">Строка с перечислением сборок, не прошедших проверку подписи</param>
    /// <returns>Признак успешного завершения</returns>
    public bool ValidateModulesStrongName(string dir, bool searchInSubFolders, out string failedModule)
    {
      // failedModule lists the failing file names separated by Environment.NewLine, e.g.
      // "A.dll\r\nB.dll". It stays empty when every file passes.
      failedModule = string.Empty;
      SearchOption searchOption = null == searchInSubFolders || !((bool)searchInSubFolders) ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories;
      bool fSuccess = true;
      // A missing directory throws from here to the caller. Only per-file failures are collected
      // below.
      IEnumerable<string> files = Directory.EnumerateFiles(dir, "*.dll", searchOption);
      if (files != null)
      {
        foreach (string file in files)
        {
          try
          {
            // A native library fails GetAssemblyName, so only managed assemblies reach the
            // signature check.
            if (!_IsNETAssembly(file))
              continue;

            if (!Validate(file))
            {
              if (!string.IsNullOrWhiteSpace(failedModule))
                failedModule = failedModule + Environment.NewLine;

              failedModule = failedModule + Path.GetFileName(file);
              fSuccess = false;
            }

          }
          catch (Exception ex)
          {
            // Это означает, что файл поврежден
            if (!string.IsNullOrWhiteSpace(failedModule))
              failedModule = failedModule + Environment.NewLine;

            // A file that throws during the check is listed the same way as one with a bad
            // signature.
            failedModule = failedModule + Path.GetFileName(file);
            fSuccess = false;
          }
        }
      }

      return fSuccess;
    }

    /// <summary>
    /// Проверка, является ли файл .Net сборкой
    /// </summary>
    /// <param name="dllFileName">Имя файла</param>
    /// <returns>Признак того, что файл является сборкой .Net</returns>
    private bool _IsNETAssembly(string dllFileName)
    {
      // A BadImageFormatException while reading the manifest counts as "not an assembly", and the
      // file is skipped. Other exceptions reach the caller.
      bool result = true;
      try
      {
        AssemblyName.GetAssemblyName(dllFileName);
      }
      catch (BadImageFormatException)
      {
        result = false;
      }

      return result;
    }

    public bool Validate(string dllFileName)
    {
      IClrStrongName nameValidator = (IClrStrongName)RuntimeEnvironment.GetRuntimeInterfaceAsObject(
          new Guid("B79B0ACD-F5CD-409b-B5A5-A16244610B92"), //CLSID_CLRStrongName
          new Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")); //IID_IClrStrongName

      bool verificationForcedOrTested;
      // Only a zero result counts as a valid signature. verificationForcedOrTested is not
      // consulted.
      if (0 ==
          nameValidator.StrongNameSignatureVerificationEx(
              dllFileName,
              true,  // fForceVerification.  Set to true to verify strong name without regard to registry settings.
              out verificationForcedOrTested))
      {
        return true;
      }
      return false;
    }


  }
}
