/*
 * Defines named trace sources for the business-logic module, each reached through its static
 * Instance field. Main builds its name from "BusinessLogic" plus an optional suffix and fixes the
 * level at Information. The subclasses only supply suffixes, so Registration.Instance traces under
 * "BusinessLogic.Registration". Routes is a separate source named from its own constant and adds
 * Verbose and Error wrappers. The Trace methods are marked Conditional("TRACE"), so calls to them
 * are dropped from callers compiled without that symbol.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources
{
    // DocumentTypeExtenderCategory
    class DocumentTypeExtenderCategory
        : Main
    {
        /// <summary>
        /// The suffix differs from the class name, so this source is named
        /// "BusinessLogic.DocumentExtenderCategory". Configuration must use that name.
        /// </summary>
        public DocumentTypeExtenderCategory()
            : base(".DocumentExtenderCategory")
        { 
        }

        public static readonly DocumentTypeExtenderCategory Instance = new DocumentTypeExtenderCategory();
    }

    // DocumentTypesConverter
    class DocumentTypesConverter
        : Main
    {
        public DocumentTypesConverter()
            : base(".DocumentTypesConverter")
        {
        }

        public static readonly DocumentTypesConverter Instance = new DocumentTypesConverter();
    }

    // Registration
    class Registration
        : Main
    {
        public Registration()
            : base(".Registration")
        {
        }

        public static readonly Registration Instance = new Registration();
    }

    // FileCards
    class FileCards
        : Main
    {
        public FileCards()
            : base(".FileCards")
        { 
        }

        public static readonly FileCards Instance = new FileCards();
    }

    class Main
        : TraceSource
    {
        public Main()
            : base("BusinessLogic", SourceLevels.Information)
        {
        }

        protected Main(string name)
            : base("BusinessLogic" + name, SourceLevels.Information)
        {
        }

        /// <summary>
        /// Every event from these helpers uses id 0. The params overloads pass message as a format
        /// string for args.
        /// </summary>
        [Conditional("TRACE")]
        public void TraceVerbose(string message)
        {
            TraceEvent(TraceEventType.Verbose, 0, message);
        }

        [Conditional("TRACE")]
        public void TraceVerbose(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Verbose, 0, message, args);
        }

        [Conditional("TRACE")]
        public void TraceError(string message)
        {
            TraceEvent(TraceEventType.Error, 0, message);
        }

        [Conditional("TRACE")]
        public void TraceError(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Error, 0, message, args);
        }

        [Conditional("TRACE")]
        public void TraceWarning(string message)
        {
            TraceEvent(TraceEventType.Warning, 0, message);
        }

        [Conditional("TRACE")]
        public void TraceWarning(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Warning, 0, message, args);
        }

        /// <summary>
        /// Built with the parameterless constructor, so this source's name is "BusinessLogic" with
        /// no suffix.
        /// </summary>
        public static readonly Main Instance = new Main();
    }

    class Routes
        : TraceSource
    {
        private const string _UNIQ_NAME = "Business Logic.Workflows";

        /// <summary>
        /// This constructor uses TraceSource's single-argument form, whose level is Off unless
        /// configuration sets one. The protected constructor below fixes Information instead.
        /// </summary>
        public Routes()
            : base(_UNIQ_NAME)
        {
        }

        protected Routes(string name)
            : base(_UNIQ_NAME + name, SourceLevels.Information)
		{
		}

        [Conditional("TRACE")]
        public void TraceVerbose(string message)
        {
            TraceEvent(TraceEventType.Verbose, 0, message);
        }

        [Conditional("TRACE")]
        public void TraceVerbose(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Verbose, 0, message, args);
        }

        [Conditional("TRACE")]
        public void TraceError(string message)
        {
            TraceEvent(TraceEventType.Error, 0, message);
        }

        [Conditional("TRACE")]
        public void TraceError(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Error, 0, message, args);
        }

        /// <summary>
        /// These wrappers are not conditional themselves, so calls to Verbose and Error always
        /// compile in. Whether anything is traced depends on TRACE being defined where this class
        /// is compiled.
        /// </summary>
        public void Verbose(string message)
        {
            TraceVerbose(message);
        }

        public void Verbose(string message, params object[] args)
        {
            TraceVerbose(message, args);
        }

        public void Error(string message)
        {
            TraceError(message);
        }

        public void Error(string message, params object[] args)
        {
            TraceError(message, args);
        }

        public static readonly Routes Instance = new Routes();
    }

    class WorkStatistics
        : Main
    {
        public WorkStatistics()
            : base(".WorkStatistics")
        {
        }

        public static readonly WorkStatistics Instance = new WorkStatistics();
    }
}//namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources
