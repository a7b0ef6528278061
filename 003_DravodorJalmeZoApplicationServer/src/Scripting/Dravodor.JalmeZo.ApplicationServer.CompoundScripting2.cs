namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
	  using System.Collections;
	  using Ch.Elca.Iiop.Idl;
	  using FD;

	  
	  /// <summary> HelperInterface: IManager </summary>
	  public interface IManager {  
	    /// <summary> Proxied method: ServerSide { get; } </summary>
	    Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.IManager ServerSide { get; }
	  }



	  /// <summary> HelperInterface: IScriptExecutionContext </summary>
	  public interface IScriptExecutionContext : System.Collections.IEnumerable {  
	    /// <summary> Proxied method: GetContextValue </summary>
	    object GetContextValue(string key); /// <summary> Proxied method: SetContextValue </summary>
	    /// <summary>
	    /// Values are stored as object. Value types are boxed and must be unboxed to their exact
	    /// type when read back through GetContextValue.
	    /// </summary>
	    void SetContextValue(string key, object value);
	  }

	   /// <summary> HelperInterface: IServerSideScript </summary>
	  public interface IServerSideScript {  
	    /// <summary> Proxied method: LoadContext </summary>
	    void LoadContext(IScriptExecutionContext context); /// <summary> Proxied method: Run </summary>
	    void Run(); /// <summary> Proxied method: Shutdown </summary>
	    void Shutdown();
	  }


	  /// <summary> HelperInterface: ITraceSource </summary>
	  public interface ITraceSource {  
	    /// <summary> Proxied method: TraceInformation </summary>
	    void TraceInformation(string msg); /// <summary> Proxied method: TraceError </summary>
	    void TraceError(string msg);
	  }


	  
}

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
	  using Ch.Elca.Iiop.Idl;
	  using FD;
	  using DS;


	  /// <summary> HelperInterface: IManager </summary>
	  public interface IManager {  
	    /// <summary> Proxied method: Execute </summary>
	    void Execute(OID scriptOID, Dravodor.JalmeZo.ApplicationServer.Scripting.IScriptExecutionContext context); /// <summary> Proxied method: QueueExecute </summary>
	    /// <summary>
	    /// This has the same parameters as Execute. Choosing between them is the only difference
	    /// callers see in this interface.
	    /// </summary>
	    void QueueExecute(OID scriptOID, Dravodor.JalmeZo.ApplicationServer.Scripting.IScriptExecutionContext context); /// <summary> Proxied method: StopExecution </summary>
	    void StopExecution();
	  }

	  
}
