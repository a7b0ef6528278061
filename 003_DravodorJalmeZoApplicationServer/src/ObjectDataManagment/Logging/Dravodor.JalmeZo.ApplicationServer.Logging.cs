namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Logging
{
	  using System;
	  using Ch.Elca.Iiop.Idl;
	  using FD;
	  using DS;

	  
	  /// <summary> HelperInterface: IManager </summary>
	  public interface IManager {  
	    /// <summary> Proxied method: CreateLogger </summary>
	    ILogger CreateLogger(params OID[] configurationObjectIds);
	    /// <summary> Proxied method: ReadLogConfigurations </summary>
	    LogConfiguration[] ReadLogConfigurations(params OID[] configurationObjectIds);
	    /// <summary> Proxied method: ReadLogConfiguration </summary>
	    LogConfiguration ReadLogConfiguration(OID configurationObjectId);
	    /// <summary> Proxied method: CalculateEffectiveLogConfiguration </summary>
	    LogConfiguration CalculateEffectiveLogConfiguration(params OID[] configurationObjectIds);
	    /// <summary> Proxied method: CalculateEffectiveLogConfiguration </summary>
	    LogConfiguration CalculateEffectiveLogConfiguration(params LogConfiguration[] logConfigurations);
	    /// <summary> Proxied method: ValidateLogConfiguration </summary>
	    void ValidateLogConfiguration(OID oid, bool setCategory, string name, int maxMessageCount, TimeSpan messageLifeTime);
	  }


	  /// <summary> HelperInterface: ILogger </summary>
	  public interface ILogger : FD.XInterface, FD.IPingable, Ch.Elca.Iiop.Idl.IIdlEntity {  
	    /// <summary> Proxied method: MaxMessageCount { get; set; } </summary>
	    int MaxMessageCount { get; set; }
	    /// <summary> Proxied method: MessageLifeTime { get; set; } </summary>
	    TimeSpan MessageLifeTime { get; set; }
	    /// <summary> Proxied method: Configuration { get; set; } </summary>
	    LogConfiguration Configuration { get; set; }
	    /// <summary> Proxied method: MessageHierarchy { get; set; } </summary>
	    TPropertyTag MessageHierarchy { get; set; }
	    /// <summary> Proxied method: MessageCategory { get; set; } </summary>
	    OID MessageCategory { get; set; }
	    /// <summary> Proxied method: WriteMessages </summary>
	    OID[] WriteMessages(OID[] oids, ObjectProperty[][] messages, params LogConfiguration[] additionalConfigurations);
	    /// <summary> Proxied method: WriteMessage </summary>
	    OID WriteMessage(OID oid, ObjectProperty[] message, params LogConfiguration[] additionalConfigurations);
	    /// <summary> Proxied method: Columns { get; set; } </summary>
	    TPropertyTag[] Columns { get; set; }
	    /// <summary> Proxied method: WriteMessages </summary>
	    OID[] WriteMessages(OID[] oids, PropertyValue[][] messages, params LogConfiguration[] additionalConfigurations);
	    /// <summary> Proxied method: WriteMessage </summary>
	    OID WriteMessage(OID oid, PropertyValue[] message, params LogConfiguration[] additionalConfigurations);
	  }

	  /// <summary> HelperStruct: LogConfiguration </summary>
	  [System.SerializableAttribute()]  
	  public struct LogConfiguration  {
	    /// <summary>
	    /// This is a value type, so the logger's Configuration getter hands back a copy. Change the
	    /// fields on a local copy and assign the whole struct back. A default instance has
	    /// MaxMessageCount 0 and MessageLifeTime TimeSpan.Zero.
	    /// </summary>
	    public int MaxMessageCount;
	    public TimeSpan MessageLifeTime;
	  }

	  
}
