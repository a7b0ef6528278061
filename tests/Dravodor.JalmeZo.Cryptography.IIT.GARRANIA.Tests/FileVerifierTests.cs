using System;
using System.IO;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Xunit;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA.Tests
{
	public class FileVerifierTests
	{
		[Fact]
		public void UnwrappedFileIsTheAttachment_WhenTheServerStreamHandsItOverInSmallerPieces()
		{
			byte[] content = new byte[300000];
			new Random(1).NextBytes(content);
			string file = Path.GetTempFileName();
			try
			{
				File.WriteAllBytes(file, content);
				var objectDataManager = Fake<IObjectDataManager>.Create((method, args) =>
				{
					Assert.Equal("UpdateBinaryStream", method);
					return new ServerStream(content, 4096);
				});
				var session = Fake<ISession>.Create((method, args) => method == "get_ObjectDataManager" ? objectDataManager : throw new NotSupportedException(method));

				Type verifierType = typeof(Provider).Assembly.GetType("Dravodor.JalmeZo.Cryptography.IIT.GARRANIA.FileVerifier", true);
				object verifier = Activator.CreateInstance(verifierType, session);
				MethodInfo compare = verifierType.GetMethod("_CompareBinaryFileBody", BindingFlags.Instance | BindingFlags.NonPublic);

				Assert.True((bool)compare.Invoke(verifier, new object[] { OID.FromString("00000004000000000000000000000000000000BB"), file }));
			}
			finally
			{
				File.Delete(file);
			}
		}
	}

	/// <summary>
	/// An attachment's binary stream as the server hands it out: each Read gives at most a piece of the bytes asked for.
	/// </summary>
	class ServerStream : StreamEx
	{
		readonly MemoryStream _Data;
		readonly int _Piece;

		public ServerStream(byte[] data, int piece)
		{
			_Data = new MemoryStream(data, false);
			_Piece = piece;
		}

		public override int Read(byte[] buffer, int offset, int count) => _Data.Read(buffer, offset, Math.Min(count, _Piece));
		public override bool CanRead => true;
		public override bool CanSeek => false;
		public override bool CanWrite => false;
		public override long Length => _Data.Length;
		public override long Position { get => _Data.Position; set => throw new NotSupportedException(); }
		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();
		public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
		public override float Progress => 0;
		public override byte[] ReadData(int Size) => throw new NotSupportedException();
		public override long Size { get => _Data.Length; set => throw new NotSupportedException(); }
		public override void WriteData(byte[] Bulk) => throw new NotSupportedException();
		public override void WriteDataComplete() => throw new NotSupportedException();
		public override void AddRef() { }
		public override void Destroy() { }
		public override int LifeTime { get; set; }
		public override void RemoveRef() { }
		public override void OnewayPing() { }
		public override void Ping() { }
	}
}
