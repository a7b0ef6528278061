/*
 * Accepts every server certificate offered during an SSL handshake and records certificates in a
 * process-wide dictionary keyed by serial number, compared case-insensitively. ValidateCertificate
 * returns true on every path. Outside updater mode it simply stores each certificate. With
 * _CallFromUpdater set, it stores only error-free certificates, and publishes any other not yet
 * approved certificate and its errors in the public static fields for the caller to inspect. After
 * AddApprovedCertificate, the same serial number is accepted without being reported. _LockRoot
 * guards all static state, and it is public so callers can take the same lock around reading the
 * published fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Ch.Elca.Iiop.Security.Ssl;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
public class ClientSSLAuthentication: ISslValidation
{
    #region Приватные статические поля
    // Статический словарь утвержденных или автоматически добавленных сертификатов:
    // ключ - строковый серийный номер сертификата, значение - объект сертификата.
    private static Dictionary<string, X509Certificate> _ValidCertificates
                        = new Dictionary<string, X509Certificate>(StringComparer.CurrentCultureIgnoreCase);
    #endregion

    #region Открытые статические поля
    // Объект сертификата, чья проверка закончилась неудачей (для вызывающего кода):
    public static X509Certificate _CertificateForCheck = null;
    // Ошибка проверки сертификата (для вызывающего кода):
    public static SslPolicyErrors _SslPolicyErrorsForCheck = SslPolicyErrors.None;
    // Объект синхронизации, используемый при обращении к статическому словарю утвержденных сертификатов и к прочим статическим полям этого класса:
    public static object _LockRoot = new object();

    // Признак вызова метода "ValidateCertificate()" из модуля "UpdateDesignRelatedInApplication" (там дополнительная
    // обработка ошибок, возникающих при проверке сертификата):
    public static bool _CallFromUpdater = false;
    #endregion

    #region Приватные не являющиеся статическими поля
    private StreamWriter _LogFile;
    #endregion

    #region Конструкторы
    /// <summary>
    /// Opens a debug log in DEBUG builds only; elsewhere the call is compiled away and _LogFile
    /// stays null.
    /// </summary>
    public ClientSSLAuthentication()
    { _InitLog(); }
    #endregion

    #region Приватные не являющиеся статическими методы
    [Conditional("DEBUG")]
    private void _InitLog()
    {
        // A new GUID in the file name gives each instance its own log; CreateDirectory returns the
        // existing folder when it is already there.
        string dir = Path.Combine(
                            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Dravodor-On-Line")).FullName,
                            "SSL_Authentication_" + Guid.NewGuid().ToString() + ".log"
                          );
        _LogFile = File.CreateText(dir);
    }

    [Conditional("DEBUG")]
    private void _Log(string msg, params object[] args)
    {
        if (_LogFile == null) return;

        string str = String.Format(msg, args);
        // Write failures are swallowed, so logging cannot break certificate validation.
        try
        {
            _LogFile.WriteLine(str);
            _LogFile.Flush();
        }
        catch (Exception) {}
    }
    #endregion

    #region Открытые не являющиеся статическими методы
    public void SetupOptions(IDictionary options) { }

    public bool ValidateCertificate(
                        X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors
                    )
    {
        lock (_LockRoot)
        {
            // Outside updater mode each certificate is stored whatever its policy errors,
            // replacing any entry with the same serial number.
            if (!_CallFromUpdater)
            {
                _AddCertificateToApproved(certificate);
                return true;
            }

            string str = certificate.GetSerialNumberString();
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                if (!_ValidCertificates.ContainsKey(str))
                    _AddCertificateToApproved(certificate);

                // A clean handshake clears any earlier report, so the caller sees null and None
                // after it.
                _CertificateForCheck = null;
                _SslPolicyErrorsForCheck = SslPolicyErrors.None;

                return true;
            }

            // An already approved serial number is accepted without touching the published fields.
            if (_ValidCertificates.ContainsKey(str)) return true;

            // An unapproved certificate with errors is copied from its raw data and published with
            // its errors; true is still returned, leaving the decision to the caller.
            _CertificateForCheck = new X509Certificate(certificate.GetRawCertData());
            _SslPolicyErrorsForCheck = sslPolicyErrors;

            return true;
        }
    }

    // Возможное поведение - возвращается <null>.
    public X509Certificate GetCertificate(
                               string targetHost,
                               X509CertificateCollection localCertificates,
                               X509Certificate remoteCertificate,
                               string[] acceptableIssuers
                           )
    { return null; }
    #endregion

    #region Открытые статические методы
    public static int GetValidCertificatesCount()
    { lock (_LockRoot) return _ValidCertificates.Count; }

    public static X509Certificate[] GetApprovedCertificates()
    {
        lock (_LockRoot)
        {
            // Returns null rather than an empty array when nothing is stored.
            if (_ValidCertificates == null || _ValidCertificates.Count == 0)
                return null;

            return Sets.GetValueArray(_ValidCertificates);
        }
    }

    // Метод предназначен для вызова из модуля "UpdateDesignRelatedInApplication".
    public static void AddApprovedCertificate(X509Certificate certificate)
    { _AddCertificateToApproved(certificate); }

    /// <summary>
    /// Stores a new certificate built from the raw data, overwriting any entry with the same serial
    /// number; the monitor is re-entrant, so calls made inside ValidateCertificate's lock do not
    /// block.
    /// </summary>
    private static void _AddCertificateToApproved(X509Certificate certificate)
    {
        lock (_LockRoot)
        {
            string str = certificate.GetSerialNumberString();
            X509Certificate cert = new X509Certificate(certificate.GetRawCertData());
            _ValidCertificates[str] = cert;
        }
    }
    #endregion
}
}
