/*
 * Supplies the license for the Server type through the .NET LicenseProvider mechanism. At design
 * time it returns a fixed design-time license. Otherwise it opens License.xml in the server's
 * instance configuration folder and passes it, with the embedded RSA public key, to
 * License.FromXml. The static constructor points License tracing at the licensing trace source
 * before any license is loaded, and allowExceptions decides whether a failure is thrown or turned
 * into null.
 */
using System;
using System.ComponentModel;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing
{
  class Provider : LicenseProvider
  {
    /// <summary>
    /// RSA public key in XML key form, handed to License.FromXml together with the license file
    /// stream.
    /// </summary>
    private const string _LicensePublicKeyXmlString =
      "<RSAKeyValue>" +
      "<Modulus>" +
      "wiohgYytTV6JKG6it5iNeS2QR7LI+/tl04qJdJZdDSrizWLdAZ+lTrv/oG65iOf4" +
      "BO+UOcK6p2FWD7+MOVoAXuwUbJv8wJWUe0omSckUkmzE2Q84rZ1G0+9ccjg8otoM" +
      "3+KttEhSfB0DsGNriz9QvsCZNKuAZNKR/Hh8l76Bqul5TmyWa989XQN4Ye78TO3A" +
      "3TjJNwM/vwErzBbcJlWXeApkw/TOGaMeEu25mFVoceTCGGQfTm+6t9q+2KLNz8f/" +
      "13w1jUwpmjgchylu8OkUhObvJKQDOzBGkbNlzy8AF1jb88d83rEhXrA1wvw9XmZl" +
      "W+j1+VvHBLEKst9bLCDffQ==" +
      "</Modulus>" +
      "<Exponent>AQAB</Exponent>" +
      "</RSAKeyValue>";

    /// <summary>
    /// Runs once, before the first GetLicense call, so that License already traces through the
    /// licensing source when it parses a file.
    /// </summary>
    static Provider()
    {
      License.TraceSource = TraceSource.Instance;
    }

    public override System.ComponentModel.License GetLicense( LicenseContext context, Type type, object instance, bool allowExceptions )
    {
      try
      {
        // Only Server is licensed here; any other type is thrown into the catch block below and so
        // ends up thrown or null like every other failure.
        if( type != typeof( ApplicationServer.Server ) )
          throw new ArgumentOutOfRangeException( "type", type, Resource.UnsupportedLicensingType );
        if( context.UsageMode == LicenseUsageMode.Designtime )
          return License.Designtime;
        using
        (
          Stream stream = File.OpenRead
          (
            Path.Combine
            (
              ApplicationServer.Server.InstanceConfigurationPath,
              "License.xml"
            )
          )
        )
          return License.FromXml( stream, _LicensePublicKeyXmlString );
      }
      catch( Exception ex )
      {
        // With allowExceptions, a LicenseException becomes a LicenseViolatedException that keeps
        // only its message, and other exceptions are rethrown unchanged; without it any failure, a
        // missing License.xml included, returns null.
        if( allowExceptions )
        {
          if( ex is LicenseException )
            throw new LicenseViolatedException( ex.Message );
          else
            throw;
        }
        else
          return null;
      }
    }
  }
}
