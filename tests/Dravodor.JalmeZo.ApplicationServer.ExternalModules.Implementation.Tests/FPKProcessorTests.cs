using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// 232: the GalviNor FPK exchange program that VelveLin's provider (170's ProcessorStarter) starts for each FPK job, beside it
// in the module's folder; it is no module of its own. A parseFPK job of a file that is no package (GalviNor's package library
// fservdll.dll, here its stand-in, cannot load it) writes no parsed FPK, only the error file the provider reads back, with the
// library's code and reason.
public class FPKProcessorTests
{
	[Fact]
	public void ParseJobOfAFileThatIsNoPackageWritesTheReasonToTheErrorFile()
	{
		string folder = Path.Combine(Path.GetTempPath(), "JalmeZo-fpk-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(folder, "temp"));
		try
		{
			File.WriteAllText(Path.Combine(folder, "box.fpk"), "FPK");
			string exe = Path.GetFullPath(Path.Combine(ModuleProcess.TestFolder, "..", "Dravodor.GalviNor.Provider.FPKProcessor", "Dravodor.GalviNor.Provider.FPKProcessor.exe"));
			string arguments = string.Format("\"{0}\" -action parseFPK -fpkPath \"{1}\" -parsedFPKXmlFilePath \"{2}\" -errorFilePath \"{3}\" -temporaryDirectoryPath \"{4}\"",
				exe, Path.Combine(folder, "box.fpk"), Path.Combine(folder, "parsed.xml"), Path.Combine(folder, "error.xml"), Path.Combine(folder, "temp"));
			using (Process process = Process.Start(new ProcessStartInfo("mono", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
			{
				process.StandardOutput.ReadToEnd();
				Assert.True(process.WaitForExit(60000));
			}
			Assert.False(File.Exists(Path.Combine(folder, "parsed.xml")));
			string error = File.ReadAllText(Path.Combine(folder, "error.xml"));
			Assert.Contains("<Error", error);
			Assert.Contains("<Code>1</Code>", error);
			Assert.Contains("is not an FPK package", error);
		}
		finally
		{
			Directory.Delete(folder, true);
		}
	}
}
