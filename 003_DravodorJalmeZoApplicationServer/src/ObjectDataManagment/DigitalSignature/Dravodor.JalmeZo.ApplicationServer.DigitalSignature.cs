namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature
{
	  using System;
	  using Ch.Elca.Iiop.Idl;
	  using FD;
	  using DS;
	  using Dravodor.JalmeZo.ApplicationServer.IO;
	  
	  /// <summary> HelperInterface: IManager </summary>
	  public interface IManager {  
	    /// <summary> Proxied method: WriteObjectSignature </summary>
	    OID WriteObjectSignature(OID signatureContainerObject, OID signatureAuthor, OID signedObject, string[] signedObjectAttributes, byte[] signature, string signatureObjectDisplayName, string[] signableObjectAttributeDisplayNames);
	    /// <summary> Proxied method: GetObjectSignableData </summary>
	    void GetObjectSignableData(StreamEx stream, OID signableObject, OID authorOID, ref string signatureObjectDisplayName, ref string[] signableObjectAttributeDisplayNames, params string[] attributeNames);
	    /// <summary> Proxied method: GetObjectSignableData2 </summary>
	    StreamEx GetObjectSignableData2(OID signableObject, OID authorOID, ref string signatureObjectDisplayName, ref string[] signableObjectAttributeDisplayNames, params string[] attributeNames);
	    /// <summary> Proxied method: GetObjectPropertySignableData </summary>
	    void GetObjectPropertySignableData(StreamEx stream, params ObjectProperty[] objectProperties);
	    /// <summary> Proxied method: GetObjectSignatureData </summary>
	    void GetObjectSignatureData(OID signatureObjectOID, out OID signedObjectOID, out string[] attributeNames, out byte[] signature, out OID authorOID, out string signatureObjectDisplayName, out string[] signableObjectAttributeDisplayNames);
	  }


	  /// <summary> HelperInterface: IManager2 </summary>
	  public interface IManager2 : IManager {  
	    /// <summary> Proxied method: GetProviderContext </summary>
	    ICryptoProviderContext GetProviderContext(OID providerId);
	    /// <summary> Proxied method: IsUserLicensedToUseDigitalSignature </summary>
	    bool IsUserLicensedToUseDigitalSignature();
	  }

	  /// <summary> HelperInterface: ICryptoProvider </summary>
	  public interface ICryptoProvider {  
	    /// <summary> Proxied method: SetProviderSite </summary>
	    void SetProviderSite(ICryptoProviderSite site);
	    /// <summary> Proxied method: CreateHashContext </summary>
	    ICryptoProviderContext CreateHashContext(ICryptoProviderContextSite site);
	  }


	  /// <summary> HelperInterface: ICryptoProviderContext </summary>
	  public interface ICryptoProviderContext : System.IDisposable {  
	    /// <summary> Proxied method: Manager </summary>
	    IManager Manager { get; }
	    /// <summary> Proxied method: SetCertificate </summary>
	    void SetCertificate(byte[] rawData);
	  }



	  /// <summary> HelperInterface: ICryptoProviderContextSite </summary>
	  public interface ICryptoProviderContextSite {  
	    /// <summary> Proxied method: Session </summary>
	    ISession Session { get; }
	  }


	  /// <summary> HelperInterface: ICryptoProviderSite </summary>
	  public interface ICryptoProviderSite {  
	    /// <summary> Proxied method: ProviderOID </summary>
	    OID ProviderOID { get; }
	  }

	  
}
