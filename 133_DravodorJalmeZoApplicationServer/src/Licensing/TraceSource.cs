/*
 * Trace source for the licensing code, named "Licensing" for the shared instance or
 * "Licensing.<name>" for nested sources, with every level up to Verbose enabled. Each public trace
 * method only forwards to the MainTraceSource member of the same name. Each one carries
 * [Conditional("JalmeZoApplicationServerLicensingTrace")], so calls to them are removed from any
 * calling code compiled without that symbol. These methods hide rather than override the base
 * members, so the condition applies only to calls made through a reference typed as this class or
 * a subclass. Calls through a MainTraceSource reference reach the base methods unconditionally.
 */
using System;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing
{
  internal class TraceSource : MainTraceSource
  {
    /// <summary>
    /// Shared name prefix; for example the nested name "TrialModeLicenseTermsGuard" becomes the
    /// source "Licensing.TrialModeLicenseTermsGuard".
    /// </summary>
    const string _Prefix = "Licensing";

    /// <summary>
    /// Private, so the only instance with the plain "Licensing" name is Instance below.
    /// </summary>
    TraceSource()
      : base( _Prefix, SourceLevels.Verbose )
    {
    }

    /// <summary>
    /// For subclasses that need their own child source under the licensing prefix.
    /// </summary>
    protected TraceSource( string name )
      : base( _Prefix + '.' + name, SourceLevels.Verbose )
    {
    }

    /// <summary>
    /// When the symbol is not defined, the arguments of a call are not evaluated either, because
    /// the whole call is dropped at the call site.
    /// </summary>
    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceData( TraceEventType eventType, int id, Object data )
    {
      base.TraceData( eventType, id, data );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceData( TraceEventType eventType, int id, params Object[] data )
    {
      base.TraceData( eventType, id, data );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceEvent( TraceEventType eventType, int id )
    {
      base.TraceEvent( eventType, id );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceEvent( TraceEventType eventType, int id, String message )
    {
      base.TraceEvent( eventType, id, message );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceEvent( TraceEventType eventType, int id, String format, params Object[] args )
    {
      base.TraceEvent( eventType, id, format, args );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceInformation( String message )
    {
      base.TraceInformation( message );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceInformation( String format, params Object[] args )
    {
      base.TraceInformation( format, args );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceTransfer( int id, String message, Guid relatedActivityId )
    {
      base.TraceTransfer( id, message, relatedActivityId );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceVerbose( String message )
    {
      base.TraceVerbose( message );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceVerbose( String message, params object[] args )
    {
      base.TraceVerbose( message, args );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceError( String message )
    {
      base.TraceError( message );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceError( object message )
    {
      base.TraceError( message );
    }

    [Conditional( "JalmeZoApplicationServerLicensingTrace" )]
    public void TraceError( String message, params object[] args )
    {
      base.TraceError( message, args );
    }

    /// <summary>
    /// Shared source; Provider assigns it to License.TraceSource in its static constructor.
    /// </summary>
    public static readonly TraceSource Instance = new TraceSource();
  }
}
