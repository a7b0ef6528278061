using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// 058: the recognition program the business logic starts for each OCR job (OCRManager.OCR_HOST_EXE beside it, arguments
// -path, -pathRes, -ext); it is no module of its own. Without the recognition engine's SDK on the machine (the ABBYY
// FineReader engine, here its absent-COM stand-in) a job ends with exit code 1 and the reason in error.txt of the result
// folder, which the business logic reads back.
public class OCRHostTests
{
	static int _Run(string arguments)
	{
		string exe = Path.GetFullPath(Path.Combine(ModuleProcess.TestFolder, "..", "Dravodor.OCRHost", "Dravodor.OCRHost.exe"));
		var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
		using (Process process = Process.Start(start))
		{
			process.StandardOutput.ReadToEnd();
			Assert.True(process.WaitForExit(60000));
			return process.ExitCode;
		}
	}

	[Fact]
	public void JobWithoutTheEngineEndsWithExitCode1AndItsReasonInErrorTxt()
	{
		string folder = Path.Combine(Path.GetTempPath(), "JalmeZo-ocr-" + Guid.NewGuid().ToString("N"));
		string input = Path.Combine(folder, "Origin"), result = Path.Combine(folder, "Result");
		Directory.CreateDirectory(input);
		Directory.CreateDirectory(result);
		try
		{
			File.WriteAllText(Path.Combine(input, "page.pbm"), "P1\n1 1\n0\n");
			Assert.Equal(1, _Run("-path \"" + input + "\" -pathRes \"" + result + "\" -ext pdf -langs \"Ukrainian, English\""));
			Assert.Contains("ABBYY", File.ReadAllText(Path.Combine(result, "error.txt")));
			Assert.Empty(Directory.GetFiles(result, "*.pdf"));
		}
		finally
		{
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void WithoutArgumentsItEndsWithExitCode1()
	{
		Assert.Equal(1, _Run(""));
	}
}
