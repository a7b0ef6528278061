/*
 * Acts as the signing provider for a host site: it loads the signing library, applies session
 * parameters, reads private keys and runs a test signature through IEUSignCP. It also holds the
 * signer list and the multi-key overlay flag, which the configuration dialog edits. Mobile signing
 * is allowed only when a license value and a started external module both agree. Per-user values
 * (mobile flag, phone, operator) are read from the user settings stream again on every property
 * read. The server URL and the polling count come from properties of a library object.
 * SetProviderSite must run before any member that touches _Site.
 */
using System;
using EUSignCP;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
  public class Provider : InitializeEUSignCP, IProvider3
  {

    /// <summary>
    /// Host site from SetProviderSite; every session, settings, license and property access goes
    /// through it.
    /// </summary>
    private IProviderSite _Site;
    /// <summary>
    /// Built on the first read of either packaging property from the _Site of that moment, then
    /// reused.
    /// </summary>
    private SingleFileStore _SingleFileStore;

    private const string LICENSE_MOBILE_ID = "MobileID";

    private string _PrivateKeyFilePath;
    private string _PrivateKeyFilePassword;
    private SignerInfo[] _SignerInfos;
    private bool _OverlaySigningWithMultipleKeys;

    /// <summary>
    /// Инициализация провайдера ЭЦП
    /// </summary>
    public void Initialize()
    {
      InitializeLibrary();

      // The library is initialized first; session-specific parameters are applied after it.
      SetIITParametersIfNeed(_Site.Session.Session);
    }

    private Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData _GetMobileSettings()
    {
      Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData data;
      try
      {
        // Opens the user settings read-only; the using block disposes the wrapped stream.
        using (System.IO.Stream aStream = Dravodor.JalmeZo.ApplicationServer.IO.StreamAccessOptimizer.WrapStream(_Site.Session.Session.UserSettings.UpdateUserSettings(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read)))
        {
          data = Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData.LoadFromStream(aStream);
        }
      }
      catch
      {
        // Any failure to open or parse the settings yields fresh, initialized defaults instead of
        // an exception.
        data = new Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData();
        data.Initialize();
      }
      return data;
    }

    private void _SetMobileSettings(Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData userSettingsData)
    {
      // Writes only when the digital signature section is marked dirty.
      if (userSettingsData.DigitalSignature.Dirty)
      {
        using (System.IO.Stream aStream = Dravodor.JalmeZo.ApplicationServer.IO.StreamAccessOptimizer.WrapStream(_Site.Session.Session.UserSettings.UpdateUserSettings(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.ReadAndWrite)))
        {
          Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData.SaveToStream(userSettingsData, aStream);
          // Truncates at the end of the new data so no tail of older, longer content is left.
          // Example: 120 old bytes, 100 written, length becomes 100.
          aStream.SetLength(aStream.Position);
        }
      }
    }

    public void ShowConfigurationUI()
    {

      // The dialog starts from the current values; they are copied back only on OK, so Cancel
      // leaves them unchanged.
      using (NewConfigurationUIForm form = new NewConfigurationUIForm(this, _Site.Session.Session))
      {
        form.SignerInfos = this.SignerInfos;
        form.OverlaySigningWithMultipleKeys = this.OverlaySigningWithMultipleKeys;
        if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
          return;
        this.SignerInfos = form.SignerInfos;
        this.OverlaySigningWithMultipleKeys = form.OverlaySigningWithMultipleKeys;
      }
    }

    public void InitializeAndReadKey()
    {
      InitializeLibrary();
      ReadIndividualKey();
      IEUSignCP.ShowOwnCertificate();
    }


    public IProviderContext CreateProviderContext()
    {
      return new ProviderContext(this, _Site);
    }

    public void SetProviderSite(IProviderSite site)
    {
      _Site = site;
    }

    // Определяет, может ли показывать засвидетельствованное время
    public bool CanShowVerificationInformation
    {
      get { return true; }
    }

    /// <summary>
    /// Определяет, что окончательная реализация подписи файла должна содержашь подпись файла как единый файл.
    /// </summary>
    public bool SignFileAsSinglePackage
    {
      get
      {
        if (_SingleFileStore == null)
          _SingleFileStore = new SingleFileStore(_Site);
        return _SingleFileStore.SignFileAsSinglePackage;
      }
    }

    /// <summary>
    /// Определяет, что окончательная реализация подписи файла должна храниться в отдельном файле.
    /// </summary>
    public bool StoreFileSignatureInSeparateFile
    {
      get
      {
        if (_SingleFileStore == null)
          _SingleFileStore = new SingleFileStore(_Site);
        return _SingleFileStore.FileSignatureInSeparateFile;
      }
    }

    public void TestSign(byte[] testData)
    {
      // In mobile mode the test signature is skipped and the library is never touched.
      if (this.UseMobileID)
      {
        return;
      }

      InitializeLibrary();

      // The test data is fed into the hash before the key is read; HashDataEnd then yields the
      // digest that is signed.
      IEUSignCP.HashDataContinue(testData);
      // The key file is used only when both path and password are non-empty; otherwise the library
      // reads the key itself.
      if (!string.IsNullOrEmpty(PrivateKeyFilePath) &&
          !String.IsNullOrEmpty(PrivateKeyFilePassword))
      {
        ReadPrivateKeyFile(PrivateKeyFilePath, PrivateKeyFilePassword);
      }
      else
      {
        ReadIndividualKey();
      }
      byte[] hash;
      byte[] sign;
      IEUSignCP.HashDataEnd(out hash);

      // UI is turned off for the signing call and turned back on afterwards; a nonzero SignHash
      // result drops the loaded private key.
      IEUSignCP.SetUIMode(false);
      if (IEUSignCP.SignHash(hash, out sign) != 0)
        IEUSignCP.ResetPrivateKey();
      IEUSignCP.SetUIMode(true);
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Возвращает состояние разрешения использовать модуль MobileID
    /// </summary>
    public bool AllowMobileIDModule
    {
      get
      {
        //Проверяем, есть ли лицензия на использование модуля "MobileID"   
        string ret = _Site.Session.Session.LicensingManager.GetLicenseUserValue(LICENSE_MOBILE_ID);
        bool ret2 = false;
        // bool.TryParse sets false on anything it cannot parse. Example: "True" gives true, "1" or
        // null gives false.
        bool.TryParse(ret, out ret2);
        // Лицензия есть?
        if (ret2 == true)
        {
          Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation aModuleInformation = null;
          try
          {
            // A lookup exception, a null result or any status other than Started all give false.
            // The result is true only with a true license and a started module.
            aModuleInformation = _Site.Session.Session.ExternalModulesManager.GetExternalModuleByName(LICENSE_MOBILE_ID);
          }
          catch (Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModulesException)
          {
            return false;
          }

          if (aModuleInformation == null || aModuleInformation.Status != ApplicationServer.ExternalModules.ExternalModuleInformation.StatusEnum.Started)
            return false;
        }
        return ret2;
      }
    }

    /// <summary>
    /// Возвращает состояние разрешения использовать модуль MobileID
    /// Только  для вызова из окон подписи и отображения свойств электронной подписи
    /// </summary>
    public bool UseMobileID
    {
      get
      {
        //Проверяем, есть ли лицензия на использование модуля "MobileID"   
        if (!AllowMobileIDModule)
          return false;
        try
        {
          using (System.IO.Stream aStream = Dravodor.JalmeZo.ApplicationServer.IO.StreamAccessOptimizer.WrapStream(_Site.Session.Session.UserSettings.UpdateUserSettings(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read)))
          {
            Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData data =
              Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData.LoadFromStream(aStream);

            return data.DigitalSignature.UseMobileID;
          }
        }
        catch { }
        //Возвращаем значение по умолчанию
        return false;
      }
    }


    /// <summary>
    /// Возвращает номер телефона абонента
    /// </summary>
    public string PhoneNumber
    {
      get
      {
        try
        {
          // Any failure to read the settings returns an empty string.
          using (System.IO.Stream aStream = Dravodor.JalmeZo.ApplicationServer.IO.StreamAccessOptimizer.WrapStream(_Site.Session.Session.UserSettings.UpdateUserSettings(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read)))
          {
            Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData data =
              Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData.LoadFromStream(aStream);

            return data.DigitalSignature.PhoneNumber;
          }
        }
        catch { }
        //Возвращаем значение по умолчанию
        return string.Empty;
      }
    }

    /// <summary>
    /// Возвращает код мобильного оператора
    /// </summary>
    public int MobileOperator
    {
      get
      {
        try
        {
          // -1 stands for an unreadable operator code.
          using (System.IO.Stream aStream = Dravodor.JalmeZo.ApplicationServer.IO.StreamAccessOptimizer.WrapStream(_Site.Session.Session.UserSettings.UpdateUserSettings(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read)))
          {
            Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData data =
              Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData.LoadFromStream(aStream);

            return data.DigitalSignature.MobileOperator;
          }
        }
        catch { }
        //Возвращаем значение по умолчанию
        return -1;
      }
    }

    /// <summary>
    /// Возвращает адрес сервера подписи
    /// </summary>
    public string SigningServerUrl
    {
      get
      {
        string url = string.Empty;

        // Asks for one property and uses it only when the first returned tag matches the requested
        // one; otherwise the URL stays empty.
        DS.ObjectProperty[] aProps = _Site.Session.ObjectDataManager.GetProperties(Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Objects.LibraryOID, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Attributes.SigningServerUrl.Tag });

        if (aProps != null && aProps.Length > 0)
          if (DS.TPropertyTagExtensions.IsEquals(aProps[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Attributes.SigningServerUrl.Tag))
            url = aProps[0].Value.GetstrVal();

        return url;
      }
    }
    /// <summary>
    /// Возвращает число попыток в вопрос-ответ модели 
    /// </summary>
    public int NumberServerPollingCalls
    {
      get
      {
        // Defaults to 25 polling calls.
        int NumberPollingCalls = 25;

        DS.ObjectProperty[] aProps = _Site.Session.ObjectDataManager.GetProperties(Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Objects.LibraryOID,
                                                                                   new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Attributes.NumberServerPollingCalls.Tag });
        if (aProps != null && aProps.Length > 0)
          if (DS.TPropertyTagExtensions.IsEquals(aProps[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Attributes.NumberServerPollingCalls.Tag))
            NumberPollingCalls = aProps[0].Value.GetlVal();

        // A stored 0 counts as unset. Example: 0 gives 25, 10 stays 10.
        if (NumberPollingCalls == 0)
          NumberPollingCalls = 25;

        return NumberPollingCalls;
      }
    }

    // Определяет, может ли показывать информацию об ЭЦП
    public bool CanDisplayCertificateInformation
    {
      get { return false; }
    }

    // Определяет, может ли показывать информацию о штампе времени
    public bool CanDisplaySignTimeStamp
    {
      get { return true; }
    }

    public string PrivateKeyFilePath
    {
      // Read by TestSign together with the password to choose between the key file and the
      // library's own key reading.
      get { return _PrivateKeyFilePath; }
      set { _PrivateKeyFilePath = value; }
    }

    public string PrivateKeyFilePassword
    {
      get { return _PrivateKeyFilePassword; }
      set { _PrivateKeyFilePassword = value; }
    }



    public SignerInfo[] SignerInfos
    {
      get { return _SignerInfos; }
      set { _SignerInfos = value; }
    }

    public bool OverlaySigningWithMultipleKeys
    {
      get { return _OverlaySigningWithMultipleKeys; }
      set { _OverlaySigningWithMultipleKeys = value; }
    }

  }

}
