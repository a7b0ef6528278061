/*
 * Progress callback extended with a flag reporting that cancellation was requested.
 */
using Ch.Elca.Iiop.Idl;
using DS;


namespace BrimeTro.Express.Plugin
  {
  interface IProgressCallback2 : IProgressCallback, IIdlEntity
    {
    bool CancelRequested { get; }
    }
  }
