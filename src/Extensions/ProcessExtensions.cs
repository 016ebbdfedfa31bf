/*
 * Runs a process to completion while its standard output, and optionally its standard error, is
 * read line by line into event handlers. The core overload sets up redirection and subscriptions
 * before Start, begins asynchronous reading, then blocks until exit. The out-string overloads wrap
 * it, appending each received line to a StringBuilder that is turned into a string after the wait.
 */
using System;
using System.Text;
using System.Diagnostics;

namespace Alrato.Telamon.Framework.General.Extensions
{
    public static class ProcessExtensions
    {

        public static Int32 StartAndWaitForExitWithCapture(this Process process,
            DataReceivedEventHandler standardOutputHandler, DataReceivedEventHandler standardErrorHandler)
        {

            // Redirection needs UseShellExecute false, and both must be set before Start because
            // StartInfo is read when the process launches.
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;
            process.EnableRaisingEvents = true;

            if (standardOutputHandler != null)
                process.OutputDataReceived += standardOutputHandler;

            if (standardErrorHandler != null)
            {
                process.StartInfo.RedirectStandardError = true;
                process.ErrorDataReceived += standardErrorHandler;
            }

            process.Start();
            // Output is always redirected, so reading starts even when no output handler is
            // attached.
            process.BeginOutputReadLine();

            // Error reading may only begin when RedirectStandardError was set above, which happens
            // only when a handler was given.
            if (standardErrorHandler != null)
                process.BeginErrorReadLine();

            // The parameterless WaitForExit also waits for the asynchronous readers to reach end
            // of stream, so every handler call has finished before the captured text is read.
            process.WaitForExit();

            return process.ExitCode;
        }

        public static Int32 StartAndWaitForExitWithCapture(this Process process,
            out String standardOutput, out String standardError)
        {

            var captureOutput = new StringBuilder();
            var captureError = new StringBuilder();

            // The final end-of-stream event carries null Data, and AppendLine(null) still adds a
            // newline, so the captured text ends with one extra empty line.
            var outputHandler = new DataReceivedEventHandler((sender, e) => { captureOutput.AppendLine(e.Data); });
            var errorHandler = new DataReceivedEventHandler((sender, e) => { captureError.AppendLine(e.Data); });

            process.StartAndWaitForExitWithCapture(outputHandler, errorHandler);

            standardOutput = captureOutput.ToString();
            standardError = captureError.ToString();

            return process.ExitCode;
        }

        public static Int32 StartAndWaitForExitWithStandardOutputCapture(this Process process,
            out String standardOutput)
        {

            var captureOutput = new StringBuilder();
            var outputHandler = new DataReceivedEventHandler((sender, e) => { captureOutput.AppendLine(e.Data); });

            // With a null error handler, standard error is not redirected and goes to the parent's
            // error stream.
            process.StartAndWaitForExitWithCapture(outputHandler, null);

            standardOutput = captureOutput.ToString();

            return process.ExitCode;
        }

        public static Int32 StartAndWaitForExitWithStandardErrorCapture(this Process process,
            out String standardError)
        {

            var captureError = new StringBuilder();
            var errorHandler = new DataReceivedEventHandler((sender, e) => { captureError.AppendLine(e.Data); });

            // Standard output is still redirected and read by the core overload, but no handler
            // receives its lines.
            process.StartAndWaitForExitWithCapture(null, errorHandler);

            standardError = captureError.ToString();

            return process.ExitCode;
        }

    }
}
