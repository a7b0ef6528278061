/*
 * Command-line tool that connects to a server's process monitor and prints process or thread
 * information, or stops one thread. Main first scans every argument for options, then checks that
 * connection details were given. It then builds a connection string and calls the monitor in a
 * fixed order: process info, thread details and stop request. It returns 0 on success or help, -2
 * when no connection details are given, and -1 after printing the message of any exception.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Monitoring;

namespace JalmeZo.Monitor
{
    class Program
    {
        static int Main(string[] args)
        {
            try
            {
                var showInfo = false;
                var hostAddress = string.Empty;
                var login = string.Empty;
                var password = string.Empty;
                var threads = string.Empty;
                var stopedThread = string.Empty;
                // Each argument is tested against every option, and the argument after it is taken
                // as its value, or as empty at the end. A value token is then scanned again as an
                // option on the next pass.
                for (int i = 0; i < args.Length; i++)
                {
                    var option = args[i];
                    var optionValue = string.Empty;
                    if (args.Length > i + 1)
                        optionValue = args[i + 1];
                    // The comparison is case-sensitive, so only the exact "-?" prints help and
                    // exits with 0 before anything else runs.
                    if (string.Compare(option, "-?", false) == 0)
                    {
                        _ShowUsage();
                        return 0;
                    }
                    if (_CheckOption("s", option))
                        hostAddress = string.Format("iiop://{0}/AccessRoot", optionValue);
                    if (_CheckOption("u", option))
                        login = optionValue;
                    if (_CheckOption("p", option))
                        password = optionValue;
                    if (string.Compare(option, "thread", false) == 0)
                    {
                        // When "thread" has no value, or is followed by "info" or "stopthread"
                        // (any case), it means every thread.
                        if (string.IsNullOrEmpty(optionValue) || _IsOptionItem(optionValue))
                        {
                            threads = "all";
                        } 
                        else
                        {
                            threads = optionValue;
                        }
                    }
                    if (string.Compare(option, "stopthread", false) == 0)
                        if (!string.IsNullOrEmpty(optionValue))
                            stopedThread = optionValue;
                    if (string.Compare(option, "info", false) == 0)
                        showInfo = true;
                }
                // Usage and -2 appear only when all three values are empty, so one given value is
                // enough to try connecting.
                if (string.IsNullOrEmpty(hostAddress) && string.IsNullOrEmpty(login) && string.IsNullOrEmpty(password))
                {
                    _ShowUsage();
                    return -2;
                }
                var processMonitor =
                    Connector.Connect2ProcessMonitor(string.Format("URL={0};Login={1};Password={2}", hostAddress, login, password));
                if (showInfo)
                {
                    Console.WriteLine(processMonitor.ProcessInfo);
                    Console.WriteLine("Thread Ids: " + String.Join(",", processMonitor.ThreadIds));
                }
                if (!string.IsNullOrEmpty(threads))
                {
                    string[] runningThreadIds = null;
                    // A literal "all" given as the thread value also selects every thread the
                    // monitor reports.
                    if (threads == "all")
                        runningThreadIds = processMonitor.ThreadIds;
                    else
                        runningThreadIds = new string[] {threads};
                    Console.WriteLine(String.Join(Environment.NewLine, processMonitor.GetThreadInfos(runningThreadIds)));
                }
                // A "stopthread" with no following value leaves this empty, so nothing is stopped.
                if (!string.IsNullOrEmpty(stopedThread))
                {
                    processMonitor.StopThreads(new [] {stopedThread});
                    Console.WriteLine(string.Format("Thread '{0}' stopped.", stopedThread));
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return -1;
            }
            return 0;
        }

        private static bool _IsOptionItem(string nextItem)
        {
            if (string.Compare(nextItem, "info", true) == 0 ||
                string.Compare(nextItem, "stopthread", true) == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Matches only an exact, case-sensitive "-name" or "/name", so "-S" does not count as
        /// "-s".
        /// </summary>
        private static bool _CheckOption(string name, string value)
        {
            return (string.Compare(value, "-" + name, false) == 0 || string.Compare(value, "/" + name, false) == 0);
        }

        private static void _ShowUsage()
        {
            Console.WriteLine(@"
JalmeZo Monitor version 0.0.1

Copyright (C) 2000-2015 ObraRen, Ltd

JalmeZo Monitor syntax:
    JalmeZo.Monitor.exe -s <server:port> -u <user> -p <password> [info] [thread <n>] [stopthread <n>] [-?]
    -s <server:port> - JalmeZo Server name or ip address and port.
    -u <user> - JalmeZo Server Process Monitor service user login.
    -p <password> - JalmeZo Server Process Monitor service user password.
    info - Show JalmeZo Server process info and thread ids list.
    thread <n> - Show JalmeZo Server thread info process info. <n> - thread id, if not specified show info of all threads.
    stopthread <n> - Stop JalmeZo Server thread.
    -? - Show this help.
");
        }
    }
}
