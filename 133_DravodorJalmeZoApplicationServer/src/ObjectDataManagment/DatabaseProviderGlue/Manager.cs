/*
 * Builds the database provider once, when constructed, and then forwards calls to it. The
 * constructor reads the ConnectionString and DatabaseProvider app settings. If a
 * reset.admin.password.txt file sits beside the configuration file, it deletes that file and
 * passes true to the provider. It then loads the provider assembly and creates the first exported
 * type that implements DatabaseProvider.IProvider, passing the connection string and that flag.
 * Each connection it creates is wrapped in an EmulationRouterLayer together with the provider, and
 * Features is worked out through the same layer and then cached.
 */
using System;
using System.Reflection;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.EmulationRouterLayer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue
{
    public class Manager
        : IProvider
        , IDisposable
    {

        //--/////////////////////////////////////////////////////////////////////
        public Manager() 
        {
            string conectionString;
            string dataBaseProviderStr;
            // The missing-setting exceptions are thrown inside this try, so the catch below
            // rewraps them as well: a missing key surfaces as FileLoadError, with the specific
            // message as the inner exception.
            try
            {
                var appSettings = System.Configuration.ConfigurationManager.AppSettings;
                conectionString = appSettings["ConnectionString"];
                dataBaseProviderStr = appSettings["DatabaseProvider"];

                if (conectionString == null)
                    throw new ApplicationException(
                        Resource.ConnectionStringParemeterMissed);

                if (dataBaseProviderStr == null)
                    throw new ApplicationException(
                        Resource.DataBaseParameterMissed);
            }
            catch (Exception exc)
            {
                throw new ApplicationException(
                    Resource.FileLoadError, exc);
            }

            var resetTriger =
                false;
            var resetFile =
                System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(
                        AppDomain.CurrentDomain.SetupInformation.ConfigurationFile),
                    "reset.admin.password.txt");
            // The marker file works once: it is deleted before the provider is created, so the
            // flag is true only on the first start after the file appears; if deletion fails,
            // startup stops with DataBaseFaultException.
            if (System.IO.File.Exists(resetFile))
            {
                resetTriger = true;
                try
                {
                    System.IO.File.Delete(resetFile);
                }
                catch (Exception exc)
                {
                    throw new DatabaseProvider.DataBaseFaultException(
                        exc.Message,
                        exc);
                }
            }
    
            // загружаем драйвер
            try
            {
                // A value ending in .dll, ignoring case, is taken as a file path for LoadFrom; any
                // other value goes to Load as an assembly name.
                var dataBaseProvideAssembly =
                    dataBaseProviderStr.ToLower().EndsWith(".dll")
                        ? System.Reflection.Assembly.LoadFrom(
                            dataBaseProviderStr)
                        : System.Reflection.Assembly.Load(
                            dataBaseProviderStr);

                // загружаем класс
                foreach (Type type in dataBaseProvideAssembly.GetExportedTypes())
                    if (type.GetInterface(
                        typeof(DatabaseProvider.IProvider).FullName, true) != null)
                    {
                        // The type must have a constructor taking (string, bool); the first
                        // matching type in exported-type order wins and the rest are skipped, and
                        // the interface is matched by full name, ignoring case.
                        this._DatabaseProvider = (DatabaseProvider.IProvider)Activator.CreateInstance(type, conectionString, resetTriger);
                        break;
                    }
                // When no type matches, the field stays null; the exception thrown here is caught
                // below and rewrapped as DataBaseProviderLoadingError.
                if (this._DatabaseProvider == null)
                    throw new ApplicationException(string.Format(
                        Resource.InterfaceClassMissed, typeof(DatabaseProvider.IProvider).FullName));
            }
            catch (TargetInvocationException tie) when (tie.InnerException != null)
            {
                // Activator wraps errors from the provider constructor in
                // TargetInvocationException; a DataBaseFaultException is rethrown unwrapped so
                // callers can catch it by type, and any other error becomes a loading error.
                if (tie.InnerException is DataBaseFaultException)
                {
                    throw tie.InnerException;
                }
                else
                {
                    throw new ApplicationException(
                        Resource.DataBaseProviderLoadingError, tie.InnerException);
                }
            }
            catch (Exception exc)
            {
                throw new ApplicationException(
                    Resource.DataBaseProviderLoadingError, exc);
            }

        }

        //--/////////////////////////////////////////////////////////////////////
        public void Dispose() 
        {
            // The field is set whenever construction succeeded, because the constructor throws
            // otherwise.
            this._DatabaseProvider.Dispose();
        }

        //--/////////////////////////////////////////////////////////////////////
        // параметризуем провайдер 
        readonly private DatabaseProvider.IProvider _DatabaseProvider;

        //--/////////////////////////////////////////////////////////////////////
        public string ConnectionString
        {
            get
            {
                return this._DatabaseProvider.ConnectionString;
            }
        }

        //--/////////////////////////////////////////////////////////////////////
        public IConnection CreateConnection(OID userOid)
        {
                // Each call opens a new provider connection and wraps it in a new layer, which is
                // handed the provider as well.
                return new EmulationRouterLayer.EmulationRouterLayer(
                    this._DatabaseProvider, 
                    this._DatabaseProvider.CreateConnection(userOid));
        }

        //--/////////////////////////////////////////////////////////////////////
        public IProviderFeatures Features
        {
            get
            {
                // Worked out on the first read and then reused; later reads don't ask the provider
                // again.
                return 
                    this._EffectiveFeatures ?? 
                    (this._EffectiveFeatures = 
                    EmulationRouterLayer.EmulationRouterLayer.GetEffectiveProviderFeatures(
                        this._DatabaseProvider));
            }
        }

        //--/////////////////////////////////////////////////////////////////////
        private ProviderFeatures _EffectiveFeatures;


        //--/////////////////////////////////////////////////////////////////////
        public void ClearConnectionsPool()
        {
            if (this._DatabaseProvider != null)
                this._DatabaseProvider.ClearConnectionsPool();
        }
        //--/////////////////////////////////////////////////////////////////////

        public void RequestBlobFileStreamConvertation()
        {
            if (this._DatabaseProvider != null)
                this._DatabaseProvider.RequestBlobFileStreamConvertation();
        }

    }
}
