using System;
using System.IO;
using System.Linq;
using Xunit;

namespace BrimeTro.Express.Plugin.Tests
{
    /// <summary>
    /// Before a document goes out, its files are paired with their .p7s signatures ("a.pdf" with "a.pdf.p7s"); a file
    /// without one counts as unsigned.
    /// </summary>
    public class SignedFilesTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "BrimeTro.Express.Plugin.Tests." + Guid.NewGuid().ToString("N"));

        public SignedFilesTests()
        {
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(_Folder, true);
        }

        private string File(string name)
        {
            string path = Path.Combine(_Folder, name);
            System.IO.File.WriteAllText(path, name);
            return path;
        }

        private static string Name(object documentFile)
        {
            return (string)Plugin.Get(documentFile, "FileName");
        }

        [Fact]
        public void EachFileTakesItsSignaturesAndTheRestStandAlone()
        {
            Array files = Plugin.Files(File("a.pdf"), File("b.doc"), File("a.pdf.P7S"), File("x.p7s"));

            var groups = ((Array)Plugin.Call(Plugin.Create("BrimeTro.Express.Plugin.GroupFilesByDigitSign"), "GroupFiles", files)).Cast<object>()
                .ToDictionary(g => Name(Plugin.Get(g, "File")), g => (Array)Plugin.Get(g, "SignatureFiles"));

            Assert.Equal(new[] { "a.pdf", "b.doc", "x.p7s" }, groups.Keys.ToArray());
            Assert.Equal(new[] { "a.pdf.P7S" }, groups["a.pdf"].Cast<object>().Select(Name).ToArray());
            Assert.Null(groups["b.doc"]);
            Assert.Null(groups["x.p7s"]);
        }

        [Fact]
        public void NoFilesIsAnError()
        {
            Assert.Throws<ArgumentException>(() => Plugin.Call(Plugin.Create("BrimeTro.Express.Plugin.GroupFilesByDigitSign"), "GroupFiles", Plugin.Files()));
        }
    }
}
