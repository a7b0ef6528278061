using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using Xunit;

namespace Dravodor.DualServiceModel.Tests
{
    public class ControllerTests
    {
        static readonly List<string> Log = new List<string>();

        class Service : ControllableService, ICommandSupplier, ICommand
        {
            public Service(string name)
            {
                ServiceName = name;
            }

            protected override void OnStart(string[] args) { Log.Add("start " + ServiceName); }

            protected override void OnStop() { Log.Add("stop " + ServiceName); }

            public ICommand[] Commands { get { return new ICommand[] { this }; } }

            public string Title { get { return "ping " + ServiceName; } }

            public string Name { get { return "Ping" + ServiceName; } }

            public void Execute() { Log.Add("ping " + ServiceName); }
        }

        class TestController : Controller
        {
            static ServiceBase[] _Next;

            TestController() : base(new string[0]) { }

            public static void RunServices(params ServiceBase[] services)
            {
                _Next = services;
                new TestController().Run();
            }

            protected override ServiceBase[] CreateServices() { return _Next; }
        }

        static void RunWithInput(string input, params ServiceBase[] services)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            Console.SetIn(new StringReader(input));
            Console.SetOut(new StringWriter());
            try
            {
                TestController.RunServices(services);
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
        }

        [Fact]
        public void ConsoleRunStartsRunsCommandsAndStopsInReverse()
        {
            lock (Log)
            {
                Log.Clear();
                RunWithInput("pingb\nunknown\n\nPINGA\n", new Service("A"), new Service("B"));

                Assert.Equal(new[] { "start A", "start B", "ping B", "stop B", "stop A" }, Log);
            }
        }

        [Fact]
        public void ServiceThatIsNotControllableStopsTheStartedOnes()
        {
            lock (Log)
            {
                Log.Clear();
                Assert.Throws<InvalidOperationException>(() => RunWithInput("\n", new Service("A"), new ServiceBase()));

                Assert.Equal(new[] { "start A", "stop A" }, Log);
            }
        }
    }
}
