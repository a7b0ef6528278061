/*
 * Builds and owns the delivery queue for one session. Start wires a FlagManager, an
 * ObjectProcessor, an error notifier, a Reloader and the Queue together from the constants below,
 * then creates a QueueTimer over the queue. Dispose tears these down again.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryQueue
{
	internal class QueueNode : Disposable
	{
		/// <summary>
		/// These values are handed to Reloader, Queue and QueueTimer in Start.
		/// </summary>
		public const int RELOAD_INTERVAL_MINUTES = 242;
		public const int RELOAD_INTERVAL_MINUTES_DELAY = 33;
		public const int BLOCK_COUNT = 10;
		public const int NEXT_ATTEMPT_TO_PROCESS_MINUTES = 10;
		public const int FAIL_THRESHOLD = 3;
		public const int TIMER_INTERVAL_SECONDS = 5;
		public const int TIMER_DELAY_INITIAL_SECONDS = 43;
		
		private Queue _Queue;
		private IFlagManager _FlagManager;
		private QueueTimer _Timer;
		private ISession _Session;
		private IObjectDataManager _Obj;
		
		
		/// <summary>
		/// Only stores the session; nothing runs, and Queue returns null, until Start is called.
		/// </summary>
		public QueueNode(ISession session)
		{
			_Session = session ?? throw new ArgumentNullException("session");
			_Obj = session.ObjectDataManager;
		}
		
		public void Start()
		{
			Main trace = Main.Instance; 
			// FlagManager clones the session for its own work, while the processor and reloader
			// use this session's object data manager directly.
			FlagManager flagManager = new FlagManager(_Session, Consts.TAG_ADD_TO_DOCUMENT_EXECUTION, Consts.DELIVER_FLAG_DOCUMENT_EXECUTION);
			_FlagManager = flagManager;
			ObjectProcessor processor = new ObjectProcessor(_Obj, flagManager);
			ProcessingErrorNotify errorNotify = new ProcessingErrorNotify(trace);
			DateSupplier dateSupplier = new DateSupplier();
			Reloader reloader = new Reloader(RELOAD_INTERVAL_MINUTES, dateSupplier, RELOAD_INTERVAL_MINUTES_DELAY, _Obj);
			_Queue = new Queue(processor, errorNotify, reloader, dateSupplier, trace, 
				BLOCK_COUNT, NEXT_ATTEMPT_TO_PROCESS_MINUTES, FAIL_THRESHOLD, flagManager);
			_Timer = new QueueTimer(_Queue, TIMER_INTERVAL_SECONDS, TIMER_DELAY_INITIAL_SECONDS, trace);
		}

		public IDeliveryQueue Queue{ get {return _Queue;} }
		
		protected override void Dispose (bool disposing)
		{
			if(disposing)
			{
				// The timer, which holds the queue, goes first, then the queue, then the flag
				// manager, which disposes its cloned session. The session passed in is not
				// disposed here.
				Disposable.TryDisposeAndClear(ref _Timer);
				Disposable.TryDisposeAndClear(ref _Queue);
				Disposable.TryDisposeAndClear(ref _FlagManager);
			}
			base.Dispose (disposing);
		}
	}
}
