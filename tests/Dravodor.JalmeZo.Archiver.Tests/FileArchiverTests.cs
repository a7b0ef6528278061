using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Dravodor.JalmeZo.Archiver;
using Xunit;

/// <summary>The archiver (129) packs a folder into a zip and unpacks it, through the zip host (057) it starts beside the program.</summary>
public class FileArchiverTests : IDisposable
{
	readonly string _Root = Path.Combine(Path.GetTempPath(), "archiver-" + Guid.NewGuid().ToString("N"));

	public FileArchiverTests()
	{
		Directory.CreateDirectory(Path.Combine(_Root, "in", "sub"));
		File.WriteAllText(Path.Combine(_Root, "in", "a.txt"), "first");
		File.WriteAllText(Path.Combine(_Root, "in", "sub", "b.log"), "second");
	}

	public void Dispose()
	{
		Directory.Delete(_Root, true);
	}

	[Fact]
	public void FolderIsPackedAndUnpackedBack()
	{
		string zip = Path.Combine(_Root, "in.zip");
		string output = Path.Combine(_Root, "out");
		using (var archiver = new FileArchiver { WaitToFinishPack = true })
		{
			archiver.Pack(Path.Combine(_Root, "in"), zip);
			using (ZipArchive archive = ZipFile.OpenRead(zip))
				Assert.Equal(new[] { "a.txt", "sub/", "sub/b.log" }, archive.Entries.Select(e => e.FullName.Replace('\\', '/')).OrderBy(n => n).ToArray());

			archiver.Unpack(zip, output);
		}

		Assert.Equal("first", File.ReadAllText(Path.Combine(output, "a.txt")));
		Assert.Equal("second", File.ReadAllText(Path.Combine(output, "sub", "b.log")));
		Assert.True(File.Exists(Path.Combine(_Root, "in", "a.txt")));
	}
}
