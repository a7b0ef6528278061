using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.DigitalSignature;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using AttachmentSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using ObjectWithDigitalSignatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures;
using DSType = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType;
using SX = System.Security.Cryptography.X509Certificates;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.DigitalSignature.Plugin.Tests
{
	// The digital signature plug-in (099 with 201, signing library 061), loaded by the client from its Plugins folder, in a client logged in to a
	// server with the business-logic module (134) running beside it, which deploys its digital-signature schema (its signature types, the
	// providers dictionary's Microsoft provider) as it starts: an attached file signed with the default provider and a certificate made for the test verifies in the plug-in's verifier; once its signed
	// field is altered, the same signature does not.
	public class SignatureJobTests : IClassFixture<BusinessLogicClient>
	{
		readonly PluginClient _Client;
		readonly Assembly _Plugin;

		public SignatureJobTests(BusinessLogicClient client)
		{
			_Client = client;
			_Plugin = PluginClient.LoadPlugin("Dravodor.JalmeZo.DigitalSignature.Plugin");
		}

		/// <summary>A self-signed RSA certificate with its private key, put in the user's personal store (Mono's own store).</summary>
		static SX.X509Certificate2 MakeCertificate(out Mono.Security.X509.X509Certificate stored)
		{
			// Mono's certificate store (BTLS) gives a certificate back without a private key one of whose CRT parameters begins with a
			// zero byte (a random 2048-bit key about once in forty): such a key is drawn again.
			RSACryptoServiceProvider key;
			RSAParameters parameters;
			do
			{
				key = new RSACryptoServiceProvider(2048);
				parameters = key.ExportParameters(true);
			}
			while (new[] { parameters.D, parameters.P, parameters.Q, parameters.DP, parameters.DQ, parameters.InverseQ }.Any(p => p[0] == 0));
			var builder = new Mono.Security.X509.X509CertificateBuilder(3)
			{
				SerialNumber = Guid.NewGuid().ToByteArray(),
				IssuerName = "CN=Signature job test",
				SubjectName = "CN=Signature job test",
				NotBefore = DateTime.Now.AddDays(-1),
				NotAfter = DateTime.Now.AddDays(30),
				SubjectPublicKey = key,
				Hash = "SHA256",
			};
			stored = new Mono.Security.X509.X509Certificate(builder.Sign(key)) { RSA = key };
			Mono.Security.X509.X509StoreManager.CurrentUser.Open("MY", true).Import(stored);
			return new SX.X509Certificate2(stored.RawData);
		}

		/// <summary>The key pairs in Mono's user key store (where the certificate's private key is kept).</summary>
		static string[] KeyPairs()
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "keypairs");
			return Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
		}

		/// <summary>The state the plug-in's verifier gives a signature.</summary>
		SignatureState Verify(DS.OID signature, out string description)
		{
			object verifier = _Plugin.GetType("Dravodor.JalmeZo.DigitalSignature.Plugin.Verification.Verifier", true).GetConstructors().Single()
				.Invoke(new object[] { _Client.Session.Session, new[] { signature } });
			verifier.GetType().GetMethod("ThreadProc").Invoke(verifier, new object[] { null });
			object states = verifier.GetType().GetProperty("States").GetValue(verifier);
			object[] args = { signature, null };
			var state = (SignatureState)states.GetType().GetMethod("GetState").Invoke(states, args);
			description = (string)args[1];
			((IDisposable)verifier).Dispose();
			return state;
		}

		[Fact]
		public void ASignedFileVerifiesAndNoLongerOnceAltered()
		{
			var data = _Client.Session.Session.ObjectDataManager;
			// The administrator's choice of what the attached-file signature type signs (the plug-in's signature type form): the file's name.
			data.SetProperties(DSType.Objects.AttachedFileID, new[] { ObjectPropertyBuilder.Create(new[] { ObjectsSchema.AttributeUniqueNames.DisplayName }, DSType.Attributes.FieldsToBeSigned.Tag) });
			DS.OID file = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(AttachmentSchema.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Contract " + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt", ObjectsSchema.PropertyTags.DisplayName));

			string[] keyPairs = KeyPairs();
			Mono.Security.X509.X509Certificate stored;
			SX.X509Certificate2 certificate = MakeCertificate(out stored);
			try
			{
				// The signer's certificate, chosen in the default (Microsoft) provider's configuration.
				using (var provider = new Cryptography.Manager(_Client.Session.Session).CreateDefaultProviderInstance())
				{
					Assert.Equal("Dravodor.JalmeZo.Cryptography.Microsoft.Provider", provider.GetType().FullName);
					object options = provider.GetType().GetProperty("Options", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(provider);
					options.GetType().GetProperty("Certificate").SetValue(options, certificate);
				}
				using (var holder = _Client.Session.OpenObject(file))
					new Sign.Manager(_Client.Session).Sign(holder, OID.Unspecified, false);
				DS.OID[] signatures = data.GetChildren(file, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag);
				Assert.Single(signatures);

				string description;
				Assert.True(Verify(signatures[0], out description) == SignatureState.Valid, description);

				data.SetProperties(file, new[] { ObjectPropertyBuilder.Create("Contract (changed).txt", ObjectsSchema.PropertyTags.DisplayName) });
				Assert.Equal(SignatureState.Invalid, Verify(signatures[0], out description));
			}
			finally
			{
				using (var provider = new Cryptography.Manager(_Client.Session.Session).CreateDefaultProviderInstance())
				{
					object options = provider.GetType().GetProperty("Options", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(provider);
					options.GetType().GetMethod("Reset").Invoke(options, null);
				}
				Mono.Security.X509.X509StoreManager.CurrentUser.Open("MY", true).Remove(stored);
				foreach (string keyPair in KeyPairs().Except(keyPairs))
					File.Delete(keyPair);
			}
		}
	}
}
