using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;
using System.Text;

namespace Dravodor.DualServiceModel
{
    /// <summary>
    /// Provides a controller for the service, running the services either
    /// through the service control manager or interactively in the console.
    /// </summary>
    public abstract class Controller
    {
        /// <summary>
        /// Instructs the controller to use the console (is <b>false</b>
        /// when running as a system service).
        /// </summary>
        public static readonly bool UserInteractive;
        
        /// <summary>
        /// The arguments given to the controller by the operating system.
        /// </summary>
        private string[] _Arguments;

        /// <summary>
        /// The services managed by the controller.
        /// </summary>
        private ServiceBase[] _Services;
        
        /// <summary>
        /// The vendor specific commands automatically collected from the services.
        /// </summary>
        private ICommand[] _Commands;
        
        /// <summary>
        /// Overriden by the vendor specific controller, creates the
        /// service objects.
        /// </summary>
        /// <returns></returns>
        protected abstract ServiceBase[] CreateServices();
                
        /// <summary>
        /// Normally, the controller should not take care of the console.
        /// However, when running interactively or on Mono, we need
        /// console access.
        /// </summary>
        static Controller()
        {
            // By default, console access is only used when the process
            // is running interactively. The idea is to support debugging the
            // service directly.
            UserInteractive    = Environment.UserInteractive;
            
            // On Mono systems, take care of the console.
            if (Type.GetType("Mono.Runtime", false) != null)
            {
                // Mono always gets console mode, even when Environment.UserInteractive reports
                // false.
                UserInteractive = true;
            }
        }
        
        /// <summary>
        /// Initializes a new instance of the Controller class.
        /// </summary>
        /// <param name="arguments">The command-line arguments</param>
        public Controller(string[] arguments)
        {
            this._Arguments = arguments;
            // CreateServices is a virtual call made from the base constructor, so it runs before
            // any field initializers or constructor body of the derived class.
            this._Services  = this.CreateServices();
            
            // vendor specific commands supported by a service are automatically
            // controlled by the controller.
            var commands    = new List<ICommand>();
            foreach (var service in this._Services)
            {
                var cmdSupplier = service as ICommandSupplier;
                if (cmdSupplier != null)
                {
                    // Commands are collected in service order; when names are duplicated, the
                    // first one registered wins in the input loop. A null Commands array throws
                    // here.
                    commands.AddRange(cmdSupplier.Commands);
                }
            }
            
            this._Commands  = commands.ToArray();
        }
        
        /// <summary>
        /// Runs the services in the most effective mode.
        /// </summary>
        public void Run()
        {
            if (UserInteractive)
            {
                _ConsoleRunServices();
            }
            else
            {
                // Blocks until the service control manager stops all services; no console output
                // or commands are used in this mode.
                ServiceBase.Run(_Services);
            }
        }
        /// <summary>
        /// Pads the formatted text with spaces up to a whole multiple of the buffer width so the
        /// background colour fills each row. With width 80, a 100-character text gets 60 spaces,
        /// giving 160. An empty text gets a full row of spaces.
        /// </summary>
        private static void _ConsoleWriteFilledLine(string format, params object [] arg)
        {
            var buf = new StringBuilder();
            var width = Console.BufferWidth;
            
            if (width == 0)
            {
                // A buffer width of 0 is replaced by 128 so the modulo below never divides by
                // zero.
                width = 128;
            }
            
            buf.AppendFormat(format, arg);
            var rest = buf.Length % width;
            if ((rest != 0) || (buf.Length == 0))
            {
                rest = width - rest;
                for (var i = 0; i < rest; i++)
                {
                    buf.Append(' ');
                }
            }

            Console.Write(buf);
        }
        private void _ShowLogo()
        {
            Console.WriteLine();
            // The original colours are saved and restored in finally so the console keeps its
            // colours even if writing throws.
            var bg = Console.BackgroundColor;
            var fg = Console.ForegroundColor;
            
            try
            {
                Console.BackgroundColor = ConsoleColor.DarkBlue;
                Console.ForegroundColor = ConsoleColor.Gray;
                _ConsoleWriteFilledLine(Resource.ServicesWillBeStartedInConsoleMode);
                _ConsoleWriteFilledLine(String.Empty);
                _ConsoleWriteFilledLine(Resource.ForStopCommand);
                _ConsoleWriteFilledLine(Resource.ForGCCommand);
                if (_Commands.Length != 0)
                {
                    _ConsoleWriteFilledLine(String.Empty);
                }
                foreach (var c in _Commands)
                {
                    _ConsoleWriteFilledLine(Resource.ForExternalCommand, c.Name, c.Title);
                }
            }
            finally
            {
                Console.BackgroundColor = bg;
                Console.ForegroundColor = fg;
            }

            // Written after the colours are restored, so this blank row uses the normal console
            // colours.
            _ConsoleWriteFilledLine(String.Empty);
        }
        private void _ConsoleRunServices()
        {
            // show a little logo first
            this._ShowLogo();
            
            // start processing the services in console mode. This action may raise
            // exceptions (on error only, of course). If an exception is thrown, the
            // start operation was not complete, and already started
            // services are halted again.
            this._ConsoleStartServices();
            // The try starts only after a successful start; a failed start has already stopped its
            // own services and rethrown, so stopping here would stop them twice.
            try
            {
                // loop until there is no more input in the character stream or
                // the stop command was given.
                this._UserInterfaceLoop();
            }
            finally
            {
                // regardless how the loop was left (an error may occur, for example)
                // services should be stopped.
                this._ConsoleStopServices();
            }
        }
        private void _UserInterfaceLoop()
        {
            var exitFlag = false;
            do
            {
                // read the next line
                var input = Console.ReadLine();
                
                // no more input? then leave the loop and return
                // to ensure that everything is cleaned up.
                if (input == null)
                {
                    // End of input, such as redirected stdin or Ctrl+Z, is handled like the stop
                    // command.
                    break;
                }
                
                // normalize your input first, all commands compare
                // culture invariant and don't care about case
                input = input.ToUpperInvariant();
                
                // an empty line is the stop command, accept it and stop the services
                if (String.Empty == input)
                {
                    Console.WriteLine(Resource.StopCommandAcquired);
                    exitFlag = true;
                    continue;
                }
                
                // may it be "gc", accept it and collect
                if ("GC" == input)
                {
                    Console.WriteLine(Resource.GCCommandAcquired);
                    // Collect, wait for finalizers, then collect again, so objects freed by
                    // finalizers are reclaimed too.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    continue;
                }
                
                // process all commands in registration order, the first matching
                // command is executed
                foreach (var command in this._Commands)
                {
                    // The input is already upper-cased, so command names of any case still match
                    // through the case-insensitive comparison.
                    if (String.Equals(input, command.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        try
                        {
                            command.Execute();
                        }
                        catch(Exception error)
                        {
                            // A failing command is only traced; the loop and the services keep
                            // running.
                            Trace.TraceError(error.ToString());
                        }
                        // Only the first command whose name matches runs; unknown input is ignored
                        // without any message.
                        break;
                    }
                }
            }
            while (!exitFlag);
        }

        /// <summary>
        /// Starts all services in console mode.
        /// </summary>
        private void _ConsoleStartServices()
        {
            // track incrementally, to prevent stopping not running
            // services on error
            var startedServices = new List<ControllableService>(this._Services.Length);
            try
            {
                // get the current time to calculate elapsed time
                // of the start operations
                var tickCount = Environment.TickCount;
                
                // start the services in console mode
                foreach (var service in this._Services)
                {
                    var consoleMode = service as ControllableService;
                    
                    // all services should be derived from class ControllableService.
                    // it is an error to mix in distinct service patterns.
                    if (consoleMode == null)
                    {
                        // Thrown before this service starts; the catch below stops only the
                        // services that started before it.
                        throw new InvalidOperationException(Resource.UnableToStartProcessDueBadServices);
                    }
                    
                    // start the service in console mode
                    consoleMode.Start(_Arguments);
                    
                    // track the started service to stop it on error
                    startedServices.Add(consoleMode);
                }
                
                // calculate time ellapsed during start operation
                tickCount = unchecked(Environment.TickCount - tickCount);
                
                // success, tell the user
                Console.ForegroundColor = ConsoleColor.Green;
                try
                {
                    Console.WriteLine(String.Format("Started in {0} ms", tickCount));
                }
                finally
                {
                    Console.ResetColor();
                }
            }
            catch
            {
                // stop the started services, from the service at the end
                // to the front.
                for (var index = startedServices.Count - 1; index >= 0; --index)
                {
                    // Stops services in reverse start order, so later services, which may depend
                    // on earlier ones, stop first.
                    startedServices[index].Stop();
                }
                
                // rethrow the error
                throw;
            }
        }
        
        /// <summary>
        /// stops all services in console mode
        /// </summary>
        private void _ConsoleStopServices()
        {
            // stop the service group, from the service at the end
            // to the front.
            for (var index = this._Services.Length - 1; index >= 0; --index)
            {
                // The cast cannot fail here because starting has already checked that every
                // service is a ControllableService.
                var consoleMode = (ControllableService) _Services[index];
                consoleMode.Stop();
            }
        }
    }
}
