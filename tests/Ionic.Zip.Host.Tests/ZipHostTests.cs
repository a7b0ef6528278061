using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Ionic.Zip.Host.Tests
{
    public class ZipHostTests : IDisposable
    {
        readonly string _Root = Path.Combine(Path.GetTempPath(), "ziphost-" + Guid.NewGuid().ToString("N"));

        public ZipHostTests()
        {
            Directory.CreateDirectory(Path.Combine(_Root, "src", "sub"));
            File.WriteAllText(Path.Combine(_Root, "src", "a.txt"), "hello");
            var bytes = new byte[70000];
            new Random(1).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(_Root, "src", "sub", "b.bin"), bytes);
        }

        public void Dispose()
        {
            Directory.Delete(_Root, true);
        }

        static int Run(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ionic.Zip.Host.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void ArchiveThenExtractGivesTheFilesBack()
        {
            var archive = Path.Combine(_Root, "out.zip");
            var target = Path.Combine(_Root, "x");

            Assert.Equal(0, Run("-folderPath", Path.Combine(_Root, "src"), "-archiveFilePath", archive));
            Assert.True(File.Exists(archive));
            Assert.Equal(0, Run("-pathToArchive", archive, "-pathToExtract", target));

            Assert.Equal("hello", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(_Root, "src", "sub", "b.bin")), File.ReadAllBytes(Path.Combine(target, "sub", "b.bin")));
        }

        [Fact]
        public void ExtractOverExistingFileFailsWithoutOverride()
        {
            var archive = Path.Combine(_Root, "out.zip");
            var target = Path.Combine(_Root, "x");
            Assert.Equal(0, Run("-folderPath", Path.Combine(_Root, "src"), "-archiveFilePath", archive));
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(target, "a.txt"), "old");

            Assert.Equal(5, Run("-pathToArchive", archive, "-pathToExtract", target));
            Assert.Equal("old", File.ReadAllText(Path.Combine(target, "a.txt")));

            Assert.Equal(0, Run("-pathToArchive", archive, "-pathToExtract", target, "-override", "true"));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(target, "a.txt")));
        }

        [Fact]
        public void PackRootKeepsTheFolderName()
        {
            var archive = Path.Combine(_Root, "out.zip");
            var target = Path.Combine(_Root, "x");
            Assert.Equal(0, Run("-folderPath", Path.Combine(_Root, "src"), "-archiveFilePath", archive, "-packRoot", "true"));
            Assert.Equal(0, Run("-pathToArchive", archive, "-pathToExtract", target));

            Assert.True(File.Exists(Path.Combine(target, "src", "a.txt")));
        }

        [Fact]
        public void PackRootKeepsTheFolderNameOfAPathEndingInASeparator()
        {
            var archive = Path.Combine(_Root, "out.zip");
            var target = Path.Combine(_Root, "x");
            Assert.Equal(0, Run("-folderPath", Path.Combine(_Root, "src") + Path.DirectorySeparatorChar, "-archiveFilePath", archive, "-packRoot", "true"));
            Assert.Equal(0, Run("-pathToArchive", archive, "-pathToExtract", target));

            Assert.True(File.Exists(Path.Combine(target, "src", "a.txt")));
        }

        [Fact]
        public void EntryOutsideTheTargetFolderIsRejected()
        {
            var archive = Path.Combine(_Root, "evil.zip");
            using (var zip = System.IO.Compression.ZipFile.Open(archive, System.IO.Compression.ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("../evil.txt").Open()))
                writer.Write("x");

            Assert.Equal(5, Run("-pathToArchive", archive, "-pathToExtract", Path.Combine(_Root, "x")));
            Assert.False(File.Exists(Path.Combine(_Root, "evil.txt")));
        }

        [Fact]
        public void NoArgumentsExitsWithTwo()
        {
            Assert.Equal(2, Run());
        }
    }
}
