using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace Dravodor.OCRHost.Tests
{
    // The OCR host is the program the business logic module starts for a recognition job
    // (Scanning/OCRManager.cs): it reads the images of one folder and writes the result files, or
    // error.txt and exit code 1, into another.
    public class OCRHostTests : IDisposable
    {
        readonly string _Root = Path.Combine(Path.GetTempPath(), "ocrhost-" + Guid.NewGuid().ToString("N"));
        readonly string _Images;
        readonly string _Results;

        public OCRHostTests()
        {
            _Images = Path.Combine(_Root, "Origin");
            _Results = Path.Combine(_Root, "Result");
            Directory.CreateDirectory(_Images);
            Directory.CreateDirectory(_Results);
            File.WriteAllBytes(Path.Combine(_Images, "page1.png"), new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            File.WriteAllBytes(Path.Combine(_Images, "page2.png"), new byte[] { 0x89, 0x50, 0x4E, 0x47 });
        }

        public void Dispose()
        {
            Directory.Delete(_Root, true);
        }

        static Assembly Host
        {
            get { return Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dravodor.OCRHost.exe")); }
        }

        static int Run(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dravodor.OCRHost.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        string ErrorText
        {
            get { return File.ReadAllText(Path.Combine(_Results, "error.txt")); }
        }

        [Fact]
        public void WithoutArgumentsTheHostFails()
        {
            Assert.Equal(1, Run());
        }

        [Fact]
        public void RecognitionWithTheAbsentEngineIsReportedInTheResultFolder()
        {
            // The ABBYY engine is a native library looked up through the registry; it is not
            // installed, so the job ends with its "SDK not found" text and nothing is exported.
            Assert.Equal(1, Run("-path", _Images, "-ext", "docx", "-pathRes", _Results, "-langs", "Ukrainian, English"));

            Assert.Contains("ABBYY SDK", ErrorText);
            Assert.Single(Directory.GetFiles(_Results));
        }

        [Fact]
        public void TesseractJobListsTheImagesAndReportsTheMissingEngine()
        {
            // The Tesseract job first writes the list of images to recognise, then starts
            // tesseract beside the host; it is not installed here, so the start failure lands
            // in error.txt.
            Assert.Equal(1, Run("-path", _Images, "-ext", "pdf", "-pathRes", _Results, "-langs", "Ukrainian", "-tessengine", "true", "-inOneFile"));

            string[] listed = File.ReadAllLines(Path.Combine(_Images, "ocr_input.txt"));
            Assert.Equal(2, listed.Length);
            Assert.Contains(Path.Combine(_Images, "page1.png"), listed);
            Assert.Contains(Path.Combine(_Images, "page2.png"), listed);
            Assert.Contains("tesseract", ErrorText);
        }

        static object Parse(params string[] args)
        {
            var type = Host.GetType("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OCRHost.ArgumentParser", true);
            return Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.Instance, null, new object[] { args }, null);
        }

        static object Get(object parser, string property)
        {
            return parser.GetType().GetProperty(property).GetValue(parser);
        }

        [Fact]
        public void AValueSplitByTheShellIsJoinedUpToTheNextKey()
        {
            var parser = Parse("-langs", "Ukrainian,", "Russian", "-ext", "docx", "-path", "/a b", "-inOneFile");

            Assert.Equal("Ukrainian, Russian", Get(parser, "Languages"));
            Assert.Equal("docx", Get(parser, "ResultFileExtension"));
            Assert.Equal("/a b", Get(parser, "FilesPath"));
            Assert.True((bool)Get(parser, "InOneFile"));
            Assert.False((bool)Get(parser, "TesseractEngine"));
        }

        [Fact]
        public void OnlyTrueOrFalseChoosesTesseract()
        {
            Assert.True((bool)Get(Parse("-tessengine", "True"), "TesseractEngine"));
            Assert.False((bool)Get(Parse("-tessengine", "yes"), "TesseractEngine"));
        }

        [Fact]
        public void AKeyWithoutAValueIsRefused()
        {
            var error = Assert.Throws<TargetInvocationException>(() => Parse("-ext", "docx", "-pathRes"));
            Assert.IsType<ApplicationException>(error.InnerException);
        }

        static string TesseractLanguages(string englishNames)
        {
            var method = Host.GetType("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OCRHost.Program", true)
                .GetMethod("_GetTesseractLanguagesFromLongEnglishNames", BindingFlags.NonPublic | BindingFlags.Static);
            return (string)method.Invoke(null, new object[] { englishNames });
        }

        [Fact]
        public void LanguageNamesBecomeTesseractCodes()
        {
            Assert.Equal("ukr+rus+eng", TesseractLanguages("Ukrainian, Russian, English"));
            Assert.Equal("eng", TesseractLanguages("Klingon, English"));
        }

        [Fact]
        public void WithoutKnownLanguagesTheDefaultSetIsUsed()
        {
            Assert.Equal("ukr+rus+eng", TesseractLanguages(null));
            Assert.Equal("ukr+rus+eng", TesseractLanguages("Klingon"));
        }
    }
}
