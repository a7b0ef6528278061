/*
 * Runs an external program with no window and redirected output, then returns its exit code with
 * the captured stdout and stderr. The five-argument overload does the work and the others build on
 * it. RunWithErrorsValidation turns a nonzero exit code into an ApplicationRunException carrying
 * stderr, and the XML variant parses stdout through a handler as the output arrives.
 */
using System;
using System.IO;
using System.Xml;

namespace Dravodor.Deployment.InstallRetinue
{
  static class ApplicationRunner
  {
    public static int Run(string fileName, string arguments, out string stdout)
    {
      string stderr;
      // Throws away stderr and passes no handler.
      return (Run(fileName, arguments, out stdout, out stderr, null));
    }

    public static int Run(string fileName, string arguments, out string stdout, out string stderr, ExecutionHandler executionHandler)
    {
      try
      {
        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(fileName, arguments);
        psi.CreateNoWindow = true;
        psi.UseShellExecute = false;
        psi.RedirectStandardError = true;
        psi.RedirectStandardOutput = true;

        using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(psi))
          try
          {
            // The handler reads stdout first. ReadToEnd then only collects whatever the handler
            // left unread.
            // stderr is drained on a separate thread so a full stderr pipe cannot stall the child
            // while stdout is being read.
            string errorText = null;
            System.Threading.Thread errorReader = new System.Threading.Thread(delegate() { errorText = process.StandardError.ReadToEnd(); });
            errorReader.IsBackground = true;
            errorReader.Start();
            if (executionHandler != null)
              executionHandler(process.StandardOutput);
            stdout = process.StandardOutput.ReadToEnd();
            errorReader.Join();
            stderr = errorText;
            // The wait comes only after both streams are drained, so the child cannot block on a
            // full pipe while this thread waits for it to exit.
            process.WaitForExit();
            return process.ExitCode;
          }
          catch (System.Threading.ThreadAbortException)
          {
            // If this thread is aborted, the child is killed so it does not outlive the caller. A
            // Kill failure, such as the process having already exited, is ignored before the abort
            // is rethrown.
            try { process.Kill(); }
            catch { }
            throw;
          }
      }
      catch (System.Threading.ThreadAbortException) { throw; }
      catch (Exception e)
      {
        // Failures to start the program and exceptions thrown by the handler are both wrapped here
        // with the program name.
        throw new ApplicationException(string.Format("Unable to start external application \"{0}\".", fileName), e);
      }
    }

    [Serializable]
    public class ApplicationRunException : ApplicationException
    {
      public readonly string ErrorOutput;
      public readonly int ExitCode;

      public ApplicationRunException(string fileName, int exitCode, string errorOutput)
        : base(string.Format("External application \"{2}\" failed. Exit code {0}. Error message: {1}", exitCode, (errorOutput = errorOutput.Trim()), fileName))
      {
        ExitCode = exitCode;
        ErrorOutput = errorOutput;
      }
    }

    public static string RunWithErrorsValidation(string fileName, string arguments, ExecutionHandler executionHandler)
    {
      string stdout;
      string stderr;

      int exitCode = Run(fileName, arguments, out stdout, out stderr, executionHandler);
      if (exitCode != 0)
        throw new ApplicationRunException(fileName, exitCode, stderr);
      return (stdout);
    }

    public static string RunWithErrorsValidation(string fileName, string arguments)
    {
      return (RunWithErrorsValidation(fileName, arguments, null));
    }

    public static XmlDocument RunWithErrorsValidationAndReturnXML(string fileName, string arguments)
    {
      XmlDocument result = new XmlDocument();
      // With no resolver, Load does not fetch external DTDs or entities.
      result.XmlResolver = null;
      Exception xmlException = null;
      RunWithErrorsValidation(
        fileName,
        arguments,
        delegate(StreamReader sr)
        {
          try { result.Load(sr.BaseStream); }
          catch (System.Threading.ThreadAbortException) { throw; }
          catch (Exception e)
          {
            // The parse error is held rather than thrown, so Run does not wrap it and the exit
            // code is checked first. A nonzero exit therefore takes precedence over a parse error.
            xmlException = e;
          }
        }
        );

      if (xmlException != null)
        throw (xmlException);

      return (result);
    }

    public delegate void ExecutionHandler(StreamReader stdout);
  }
}
