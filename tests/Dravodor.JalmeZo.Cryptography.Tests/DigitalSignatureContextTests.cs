using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security.Cryptography;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using SignatureManager = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.IManager;

namespace Dravodor.JalmeZo.Cryptography.Tests
{
	public class DigitalSignatureContextTests
	{
		static readonly DS.OID ProviderId = OID.FromString("00000004000000000000000000000000000000AA");
		static readonly DS.OID SignatureRecord = OID.FromString("00000004000000000000000000000000000000BB");

		// The signed object's data as the server gives it; 300 KB, so it reaches the provider in several blocks.
		internal static byte[] ObjectData = new byte[300 * 1024];

		[Fact]
		public void VerifySignature_ChecksTheObjectDataAgainstTheStoredSignature()
		{
			new Random(1).NextBytes(ObjectData);
			byte[] signature = SHA256.Create().ComputeHash(ObjectData);
			FakeSignatureManager.StoredSignature = signature;
			using (var context = new DigitalSignatureContext(_Session(true)))
			{
				Assert.True(context.VerifySignature(SignatureRecord).Result);

				ObjectData[200 * 1024] ^= 1;
				Assert.False(context.VerifySignature(SignatureRecord).Result);
			}
		}

		[Fact]
		public void CreateDefaultProviderInstance_WithoutDefaultProvider_Throws()
		{
			var exception = Assert.Throws<CryptographyException>(() => new Manager(_Session(false)).CreateDefaultProviderInstance());
			Assert.Equal("Default provider not set", exception.Message);
		}

		/// <summary>
		/// A session whose providers dictionary names the digest provider below as the default one, or names none.
		/// </summary>
		static ISession _Session(bool defaultProviderSet)
		{
			var objectDataManager = Fake<IObjectDataManager>.Create((method, args) =>
			{
				var oid = (DS.OID)args[0];
				if (OID.Equals(oid, Objects.ProvidersDictionary))
					return defaultProviderSet ? new[] { ObjectPropertyBuilder.Create(ProviderId, PropertyTags.DefaultProvider) } : null;
				Assert.True(OID.Equals(oid, ProviderId));
				return new[]
				{
					ObjectPropertyBuilder.Create(typeof(DigestProvider).Assembly.FullName, PropertyTags.ProviderFilename),
					ObjectPropertyBuilder.Create(typeof(DigestProvider).FullName, PropertyTags.ProviderClassname)
				};
			});
			return Fake<ISession>.Create((method, args) => method == "get_ObjectDataManager" ? objectDataManager : throw new NotSupportedException(method));
		}
	}

	/// <summary>
	/// A provider whose signature is the SHA-256 digest of the signed data.
	/// </summary>
	public class DigestProvider : IProvider, IProviderContext, IDigitalSignatureVerifierContext
	{
		readonly HashAlgorithm _Hash = SHA256.Create();
		byte[] _Signature;

		public void SetProviderSite(IProviderSite site) => Assert.NotNull(site.Session);
		public IProviderContext CreateProviderContext() => this;
		public IDigitalSignatureVerifierContext CreateDigitalSignatureVerifierContext(byte[] signature) => this;
		public bool SignFileAsSinglePackage => false;
		public bool StoreFileSignatureInSeparateFile => false;
		public SignatureManager Manager => new FakeSignatureManager();
		public void SetSignature(byte[] signature) => _Signature = signature;
		public void UpdateHash(byte[] data) => _Hash.TransformBlock(data, 0, data.Length, null, 0);

		public VerificationInfo VerifySignature()
		{
			_Hash.TransformFinalBlock(new byte[0], 0, 0);
			var result = new VerificationInfo { Result = Convert.ToBase64String(_Hash.Hash) == Convert.ToBase64String(_Signature) };
			_Hash.Initialize();
			return result;
		}

		public void Dispose() { }
		public void Initialize() => throw new NotSupportedException();
		public void TestSign(byte[] testData) => throw new NotSupportedException();
		public void ShowConfigurationUI() => throw new NotSupportedException();
		public bool CanShowVerificationInformation => false;
		public IDigitalSignatureProducerContext CreateDigitalSignatureProducerContext() => throw new NotSupportedException();
		public VerificationInfo VerifySignature(TextWriter textWriter) => throw new NotSupportedException();
		public VerificationInfo ShowVerificationInformation(object parentWindow) => throw new NotSupportedException();
	}

	/// <summary>
	/// The server's signature records: one record, over the test object's "Body".
	/// </summary>
	class FakeSignatureManager : SignatureManager
	{
		internal static byte[] StoredSignature;

		public void GetObjectSignatureData(DS.OID signatureObjectOID, out DS.OID signedObjectOID, out string[] attributeNames, out byte[] signature, out DS.OID authorOID, out string signatureObjectDisplayName, out string[] signableObjectAttributeDisplayNames)
		{
			signedObjectOID = signatureObjectOID;
			attributeNames = new[] { "Body" };
			signature = StoredSignature;
			authorOID = OID.Unspecified;
			signatureObjectDisplayName = "Document";
			signableObjectAttributeDisplayNames = new[] { "Body" };
		}

		public StreamEx GetObjectSignableData2(DS.OID signableObject, DS.OID authorOID, ref string signatureObjectDisplayName, ref string[] signableObjectAttributeDisplayNames, params string[] attributeNames)
		{
			Assert.Equal(new[] { "Body" }, attributeNames);
			return new StreamExWrapper(new MemoryStream(DigitalSignatureContextTests.ObjectData));
		}

		public DS.OID WriteObjectSignature(DS.OID signatureContainerObject, DS.OID signatureAuthor, DS.OID signedObject, string[] signedObjectAttributes, byte[] signature, string signatureObjectDisplayName, string[] signableObjectAttributeDisplayNames) => throw new NotSupportedException();
		public void GetObjectSignableData(StreamEx stream, DS.OID signableObject, DS.OID authorOID, ref string signatureObjectDisplayName, ref string[] signableObjectAttributeDisplayNames, params string[] attributeNames) => throw new NotSupportedException();
		public void GetObjectPropertySignableData(StreamEx stream, params DS.ObjectProperty[] objectProperties) => throw new NotSupportedException();
	}

	/// <summary>
	/// An interface whose calls are answered by a function of the method's name and arguments.
	/// </summary>
	class Fake<T> : RealProxy
	{
		readonly Func<string, object[], object> _Answer;

		Fake(Func<string, object[], object> answer) : base(typeof(T)) { _Answer = answer; }

		public static T Create(Func<string, object[], object> answer) => (T)new Fake<T>(answer).GetTransparentProxy();

		public override IMessage Invoke(IMessage message)
		{
			var call = (IMethodCallMessage)message;
			return new ReturnMessage(_Answer(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
		}
	}
}
