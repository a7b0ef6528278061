/*
 * Loads and checks a signed XML license file for the plugin and exposes its values. The
 * constructor resolves the file name, the XML tag names and the error messages through
 * Resources.Load from byte arrays. Load reads the file from the application base folder, verifies
 * its XML signature against the embedded RSA public key and checks the root element name. It then
 * fills the properties and rejects a license that has expired by the session's clock, and every
 * rejection is a TermsViolatedException. ValidateDocument compares a document's registration date
 * with the loaded expiry, so Load must run first.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;

using DS;

namespace BrimeTro.Express.Plugin
{
internal class Organization : IOrganization
{
    private readonly string _XML_FILE;
    
    private const string _PUBLIC_KEY = "<RSAKeyValue><Modulus>ndAiZDrzR1acPttZdwhe4/gIxbdaR/CqWI8JsL2KFeEIdOilzPoHsCGk0J03aruGKf03G7gzxntBqfIelFKSosd/ljjqzPUJwrnJ7z+NJ1+vI+tQFkp/svMlBORyexScQgEh3OWDAAKvo1qZr6Wc7mzMQWyAHwxkRwei7tsvWG1U2+MItolccs6AW4/vnt2ODVSeXmEJsW7bYBOUrZSMEdPT4mn0auc2/Lmquk0pxrUI47Sw897pVSY2BQgrHLNR3Esx+caN0bJwL7Z6tvt9DaRXL4l+MriNteakp4ii1CV0+iyMhkwrPZKdW20vuV7KHVcicnJS/cotP8Accx8o7Q==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

    private readonly string _SIGN_TAG;
    private readonly string _BRIMETRO_ROOT;
    internal readonly string INVALID;
    private readonly string _NODE_OWNER;
    private readonly string _NODE_ID;
    private readonly string _NODE_DEPARTMENT_ID;
    private readonly string _NODE_EXP_DATE;
    private readonly string _NODE_DOCS_PER_MONTH;
    private readonly string _FileNotFound;

    /// <summary>
    /// All strings are resolved once here; _FileNotFound is a message with the license file name
    /// appended.
    /// </summary>
    public Organization()
    {
        Resources r = new Resources();
        this._XML_FILE = r.Load(new byte[] { 0x46, 0x6f, 0x73, 0x73, 0x44, 0x6f, 0x63, 0x4d, 0x61, 0x69, 0x6c, 0x4c, 0x69, 0x63, 0x65, 0x6e, 0x73, 0x65, 0x2e, 0x78, 0x6d, 0x6c });
        this._SIGN_TAG = r.Load(new byte[] { 0x53, 0x69, 0x67, 0x6e, 0x61, 0x74, 0x75, 0x72, 0x65 });

        this._BRIMETRO_ROOT = r.Load(new byte[] { 0x46, 0x6f, 0x73, 0x73, 0x44, 0x6f, 0x63, 0x4d, 0x61, 0x69, 0x6c, 0x4c, 0x69, 0x63, 0x65, 0x6e, 0x73, 0x65 });
        this.INVALID = r.Load(new byte[] { 0xd0, 0x9f, 0xd0, 0xbe, 0xd0, 0xbc, 0xd0, 0xb8, 0xd0, 0xbb, 0xd0, 0xba, 0xd0, 0xb0, 0x20, 0xd0, 0xbf, 0xd0, 0xb5, 0xd1, 0x80, 0xd0, 0xb5, 0xd0, 0xb2, 0xd1, 0x96, 0xd1, 0x80, 0xd0, 0xba, 0xd0, 0xb8, 0x20, 0xd0, 0xbb, 0xd1, 0x96, 0xd1, 0x86, 0xd0, 0xb5, 0xd0, 0xbd, 0xd0, 0xb7, 0xd1, 0x96, 0xd1, 0x97 });
        this._NODE_OWNER = r.Load(new byte[] { 0x4c, 0x69, 0x63, 0x65, 0x6e, 0x73, 0x65, 0x4f, 0x77, 0x6e, 0x65, 0x72 });
        this._NODE_ID = r.Load(new byte[] { 0x4f, 0x72, 0x67, 0x61, 0x6e, 0x69, 0x7a, 0x61, 0x74, 0x69, 0x6f, 0x6e, 0x49, 0x44 });
        this._NODE_DEPARTMENT_ID = r.Load(new byte[] { 0x44, 0x65, 0x70, 0x61, 0x72, 0x74, 0x6d, 0x65, 0x6e, 0x74, 0x49, 0x44 });
        this._NODE_EXP_DATE = r.Load(new byte[] { 0x45, 0x78, 0x70, 0x69, 0x72, 0x65, 0x44, 0x61, 0x74, 0x65 });
        this._NODE_DOCS_PER_MONTH = r.Load(new byte[] { 0x44, 0x6f, 0x63, 0x75, 0x6d, 0x65, 0x6e, 0x74, 0x73, 0x50, 0x65, 0x72, 0x4d, 0x6f, 0x6e, 0x74, 0x68 });
        this._FileNotFound = r.Load(new byte[] { 0xd0, 0xa4, 0xd0, 0xb0, 0xd0, 0xb9, 0xd0, 0xbb, 0x20, 0xd0, 0xbb, 0xd1, 0x96, 0xd1, 0x86, 0xd0, 0xb5, 0xd0, 0xbd, 0xd0, 0xb7, 0xd1, 0x96, 0xd1, 0x97, 0x20, 0xd0, 0xbd, 0xd0, 0xb5, 0x20, 0xd0, 0xb7, 0xd0, 0xbd, 0xd0, 0xb0, 0xd0, 0xb9, 0xd0, 0xb4, 0xd0, 0xb5, 0xd0, 0xbd, 0xd0, 0xbe, 0x3a, 0x20 }) + this._XML_FILE;
    }

    #region IOrganization Members

    /// <summary>
    /// Set only by Load, from the text of a child element of the license root, or to an empty
    /// string when that element is absent.
    /// </summary>
    public string OrganizationID { get; private set; }

    /// <summary>
    /// ID внутренного представителя
    /// </summary>
    public string DepartmentID { get; private set; }

    public string Name { get; private set; }

    /// <summary>
    /// Дата истечения лицензии
    /// </summary>
    public DateTime Expires { get; private set; }
    
    /// <summary>
    /// Количество документов в месяц
    /// </summary>
    public int DocumentsPerMonth { get; private set; }

    /// <summary>
    /// Returns false unless the document holds exactly one element with the signature tag name.
    /// Otherwise it verifies that element with an RSA key built from the XML key string, then
    /// removes it from the root whatever the result.
    /// </summary>
    private bool _CheckSignature(XmlDocument xmlDocument, string licensePublicKeyXmlString)
    {
        // Create a new SignedXml object and pass it
        // the XML document class.
        SignedXml signedXml = new SignedXml(xmlDocument);

        // Find the "Signature" node and create a new
        // XmlNodeList object.
        XmlNodeList nodeList = xmlDocument.GetElementsByTagName(this._SIGN_TAG);
        if (nodeList.Count != 1) return false;

        // Load the signature node.
        XmlElement signatureElement = (XmlElement)nodeList[0];
        signedXml.LoadXml(signatureElement);

        // Check the signature and return the result.
        bool result;
        using (RSACryptoServiceProvider csp = new RSACryptoServiceProvider())
        {
            csp.FromXmlString(licensePublicKeyXmlString);
            result = signedXml.CheckSignature(csp);
        }
        
        // remove signature in order to prevent unrecognized nodes
        xmlDocument.DocumentElement.RemoveChild(signatureElement);
        return result;
    }

    /// <summary>
    /// The signature is checked before any value is read, and the root name is checked after that.
    /// The session supplies only the current UTC time for the expiry check.
    /// </summary>
    public void Load(Dravodor.JalmeZo.ApplicationServer.ISession session)
    {
        string dllDir = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, this._XML_FILE);
        XmlDocument xDoc = new XmlDocument();
        try
        {
            xDoc.Load(dllDir);
        }
        catch (FileNotFoundException)
        {
            // Only a missing file becomes a license error; other load failures, such as malformed
            // XML, propagate unchanged.
            throw new TermsViolatedException(this._FileNotFound);
        }
        if (!this._CheckSignature(xDoc, _PUBLIC_KEY))
        {
            throw new TermsViolatedException(INVALID);
        }
        XmlElement licenseElement = xDoc.DocumentElement;
        if (licenseElement.Name != this._BRIMETRO_ROOT)
        {
            throw new TermsViolatedException(INVALID);
        }
        
        XmlElement owner = licenseElement[this._NODE_OWNER];
        // When the element exists, its value is taken from its first child node.
        this.Name = owner != null ? owner.FirstChild.Value : string.Empty;
        
        XmlElement orgId = licenseElement[this._NODE_ID];
        this.OrganizationID = orgId != null ? orgId.FirstChild.Value : string.Empty;
        
        XmlElement depId = licenseElement[_NODE_DEPARTMENT_ID];
        this.DepartmentID = depId != null ? depId.FirstChild.Value : string.Empty;
        
        XmlElement exp = licenseElement[_NODE_EXP_DATE];
        // A missing expiry element leaves an empty string, which DateTime.Parse rejects with a
        // FormatException, so this element is in practice required.
        string expStr = exp != null ? exp.FirstChild.Value : string.Empty;
        DateTime dt = DateTime.Parse(expStr, DateTimeFormatInfo.InvariantInfo);
        // ToLocalTime treats a parsed value with no time zone as UTC, so both sides of the
        // comparison below end up in local time.
        this.Expires = dt.ToLocalTime();

        // check license expires
        dt = session.UTCTime;
        // A license is rejected only once the session time is strictly later than the expiry.
        if (dt.ToLocalTime() > Expires)
        {
            throw new TermsViolatedException(INVALID);
        }
        
        XmlElement docCount = licenseElement[_NODE_DOCS_PER_MONTH];
        // A missing element or non-integer text gives 0 rather than an error.
        this.DocumentsPerMonth = Int32.TryParse(docCount != null ? docCount.FirstChild.Value : string.Empty, out int res) ? res : 0;
    }

    /// <summary>
    /// Throws when the registration date is later than Expires. Before Load runs, Expires is
    /// DateTime.MinValue, so any later date fails.
    /// </summary>
    internal void ValidateDocument(Header msg)
    {
        // check document registration date against license expiration
        if (msg.Document.RegNumber.regdate > this.Expires) throw new TermsViolatedException(this.INVALID);
    }

    #endregion
    
}
}
