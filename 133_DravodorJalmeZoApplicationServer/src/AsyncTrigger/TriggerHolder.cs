/*
 * Holds the compiled scripts of one asynchronous trigger and serves as the context passed to them.
 * Compile builds the scripts through the base holder and keeps every created object that
 * implements IAsyncTrigger. The ExecutableInstances property compiles on first access. Run passes
 * each batch of events to every instance, handing each one this holder as its context on the first
 * run, and logs failures instead of throwing them. Categories is built lazily from the trigger's
 * category OIDs and their parent categories, and Dispose disposes each compiled instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using ODM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Conv = Dravodor.JalmeZo.ApplicationServer.Converters;
using TL = Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ApplicationServer.AsyncTrigger
{
    public class TriggerHolder : Scripting.ScriptHolder, IAsyncTriggerContext
    {

        internal TriggerHolder(
            ISession session,
            ISessionFactory sessionFactory,
            AppDomain domain, 
            DS.OID[] triggerOIDs, 
            int priority,
            DS.OID[] categoryOIDs,
            string debugFolderPath)
            : base(domain, session, triggerOIDs, debugFolderPath)
        {
            _SessionFactory = sessionFactory;
            _TriggerCategoryOIDs = categoryOIDs;
            _Priority = priority;
        }

        private ISessionFactory _SessionFactory;

        private Dictionary<DS.OID, object> _Categories;
        private DS.OID[] _TriggerCategoryOIDs;
        /// <summary>
        /// Filled on first access. It holds the parent categories returned by GetParents through
        /// the ParentCategories tag, followed by the trigger's own category OIDs, with keys matched
        /// by the OID comparer. With no category OIDs, the result is an empty dictionary that is
        /// never filled.
        /// </summary>
        public IDictionary<DS.OID, object> Categories
        {
            get
            {
                if ( _Categories == null )
                {
                    _Categories = new Dictionary<DS.OID, object>( Converters.OID.EqualityComparer.Instance );
                    if ( _TriggerCategoryOIDs != null && _TriggerCategoryOIDs.Length != 0 )                                            
                    {
                        DS.OID[] parents = Session.ObjectDataManager.GetParents( _TriggerCategoryOIDs, new DS.TPropertyTag[] { ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories }, default( DS.TableRestriction ), false, true );
                        lock ( this )
                        {                            
                            TL.Sets.FillDictionary<DS.OID, object>( _Categories, parents );
                            TL.Sets.FillDictionary<DS.OID, object>( _Categories, _TriggerCategoryOIDs );
                        }
                    }
                }
                return _Categories;
            }
        }
    

        private int _Priority;
        public int Priority
        {
            get { return _Priority; }
        }

        private bool _FirstRun = true;
        /// <summary>
        /// Any exception stops the batch for the remaining instances and is only logged. Because
        /// _FirstRun is cleared only after a run in which no instance threw, a failed first run
        /// makes the next run set the context on every instance again.
        /// </summary>
        public void Run( DS.Events._Event[] ev )
        {            
            try
            {                
                foreach ( var impl in ExecutableInstances )
                {
                    if ( _FirstRun )
                    {
                        impl.SetTriggerContext( this );
                    }
                    impl.OnEvent( ev );
                }

                _FirstRun = false;
            }
            catch ( Exception e )
            {
                AsyncTriggers.TraceSource.Instance.TraceError( string.Format( Resource.ExecutionError, Conv.OID.ToString( TriggerOID ), e.ToString() ) );
            }
        }

        /// <summary>
        /// Each instance is disposed in its own try block, so one instance that throws is logged
        /// and does not stop the others from being disposed.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                _SessionFactory = null;
                if ( _ExecutableInstances != null )
                {
                    for ( int i = 0; i < _ExecutableInstances.Length; ++i )
                    {
                        try
                        {
                            _ExecutableInstances[i].Dispose();
                        }
                        catch ( Exception e )
                        {
                            AsyncTriggers.TraceSource.Instance.TraceError( Resource.DisposeError, Conv.OID.ToString( TriggerOID ), e.ToString() );
                        }
                    }
                }
            }

            base.Dispose( disposing );
        }
  
        /// <summary>
        /// Objects created from the compiled assembly that do not cast to IAsyncTrigger are
        /// dropped. When none of them cast, the result is an empty array, and ExecutableInstances
        /// does not compile again.
        /// </summary>
        public override void Compile()
        {
            using ( new TriggerExecutionTimeTrace( "Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.TriggerHolder._Compile" ) )
            {
                base.Compile();
                object[] instances = AssemblyCompiler.CreateInstancesOfInterface( typeof( Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.IAsyncTrigger ) );
                List<Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.IAsyncTrigger> executableInstances = new List<Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.IAsyncTrigger>();
                for ( int i = 0; i < instances.Length; ++i )
                {
                    Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.IAsyncTrigger executable = instances[i] as Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.IAsyncTrigger;
                    if ( executable != null )
                    {
                        executableInstances.Add( executable );
                    }
                }
                _ExecutableInstances = executableInstances.ToArray();
            }
        }

        private AsyncTrigger.IAsyncTrigger[] _ExecutableInstances;
        public AsyncTrigger.IAsyncTrigger[] ExecutableInstances
        {
            get 
            { 
                if ( _ExecutableInstances == null )
                {
                    Compile();
                }

                return _ExecutableInstances; }
        }


        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region IAsyncTriggerContext Members

        public ISessionFactory SessionFactory
        {
            get { return _SessionFactory; }
        }

        /// <summary>
        /// Uses the first script OID, or Converters.OID.Unspecified when the holder has no scripts.
        /// </summary>
        public DS.OID TriggerOID
        {
            get
            {
                if( ScriptOIDs.Length > 0 )
                    return ScriptOIDs[0];

                return Converters.OID.Unspecified;
            }
        }

        /// <summary>
        /// Always throws JalmeZoException, so this context cannot be used to store or read values.
        /// </summary>
        public object GetContextValue( string key )
        {
            throw new JalmeZoException( "The method or operation is not implemented." );
        }

        public void SetContextValue( string key, object value )
        {
            throw new JalmeZoException( "The method or operation is not implemented." );
        }

        /// <summary>
        /// A trigger context holds no values to enumerate, like Get/SetContextValue.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            throw new JalmeZoException( "The method or operation is not implemented." );
        }

        #endregion

        /// <summary>
        /// The message is formatted with the trigger's OID through the TriggerSays resource before
        /// it is written to the async-trigger trace source.
        /// </summary>
        public void TraceInformation( string message )
        {
            AsyncTriggers.TraceSource.Instance.TraceInformation( string.Format( Resource.TriggerSays, Converters.OID.ToString( TriggerOID ), message ) );;
        }
    }
}
