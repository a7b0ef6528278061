/*
 * Declares stdcall P/Invoke bindings to two native libraries. keymanager.dll splits a PFX into
 * PKCS#8 key and certificate bytes, then decodes each into parameters and raw key bytes.
 * crtvalidation.dll checks a certificate against a CA, optionally with a CRL. Each buffer comes
 * with a length, and output lengths are passed by ref so the native side can change them.
 */
using System;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter
{
    public static class SyderioKeyManagerLib
    {
        [DllImport("keymanager.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int parsepfx(string pass, Byte[] pfx, int pfxlen, Byte[] pkcs8, ref int pkcs8len, Byte[] cert, ref int certlen);
        [DllImport("keymanager.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int decodepkcs8(string pass,
                    Byte[] pkcs8data, int pkcs8len,
                    Byte[] parameters, ref int paramslen,
                    Byte[] privatekey, ref int privatekeylen);
        [DllImport("keymanager.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int decodex509cert(Byte[] cert, int certlen,
                    Byte[] parameters, ref int paramslen,
                    Byte[] publickey, ref int publickeylen);
    }
    /// <summary>
    /// The values follow the names of the two crtvalidation.dll entry points.
    /// </summary>
    enum SyderioFunction
    {
        basiccrtverify = 0,
        /// <summary>
        /// Implicitly numbered 1, one after basiccrtverify.
        /// </summary>
        verifystatuscrl
    }
    public static class SyderioCrtValidationLib
    {
        [DllImport("crtvalidation.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int verifystatuscrl(Byte[] cert, int certlen, Byte[] crl, int crllen,
                                                Byte[] ca,int calen, ref int resp);
        [DllImport("crtvalidation.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int basiccrtverify(Byte[] cert, int certlen, Byte[] ca, int calen);
    }
}
