/*
 * Keeps an account password until the owning object holder reports a successful save to the
 * server, then writes it through the security supplier in encrypted form. The constructor
 * subscribes to AfterSave, SetData supplies the supplier and the plain password, and Dispose
 * unsubscribes. The isSmtp flag picks either the SMTP or the POP3 password changer.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address.AdvancedIMAP
{
  internal class DefferedPasswordSaver : IDisposable
  {
    private ISecuritySupplier _SecuritySupplier;
    private string _Pwd;
    private IObjectHolder _ObjectHolder;
    private bool _IsSmtp;
    
    public DefferedPasswordSaver(IObjectHolder objectHolder, bool isSmtp)
    {
      _IsSmtp = isSmtp;
      _ObjectHolder = objectHolder;
      _ObjectHolder.AfterSave += _ObjectHolder_AfterSave;
    }
    
    private void _ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
    {
      // Local saves and failed saves leave the password unsent.
      if (!e.SavingToServer)
      {
        return;
      }

      if (!e.Succeeded)
      {
        return;
      }

      Save();
    }

    internal void SetData(ISecuritySupplier securitySupplier, string pwd)
    {
      _SecuritySupplier = securitySupplier;
      _Pwd = pwd;
    }

    /// <summary>
    /// Throws if SetData was not called first, because the supplier is null. It encrypts the UTF-8
    /// bytes with RSA using the algorithm name and XML key given by the changer. The false argument
    /// selects PKCS#1 v1.5 padding instead of OAEP.
    /// </summary>
    internal void Save()
    {
      using (var changer = _IsSmtp
        ? _SecuritySupplier.QueryExternalAccountSmtpPwdSecurePropertyChanger(_ObjectHolder.Id)
        : _SecuritySupplier.QueryExternalAccountPop3PwdSecurePropertyChanger(_ObjectHolder.Id)
        )
      {
        using(var rsaProvider = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create(changer.ScramblingAlgorithmName))
        {
          rsaProvider.FromXmlString(changer.ScramblingKeyXmlString);
          changer.ScrambledPassword = rsaProvider.Encrypt(Encoding.UTF8.GetBytes(_Pwd), false);
        }
      }
    }

    public void Dispose()
    {
      if (_ObjectHolder != null)
      {
        _ObjectHolder.AfterSave -= _ObjectHolder_AfterSave;
      }
    }
  }
}
