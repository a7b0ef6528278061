
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    /// <summary>
    /// Объект, имеющий идентификатор и сеанс
    /// </summary>
    public interface IObjectWithOIDAndSession
    {
        /// <summary>
        /// Session and ID together identify the object within a session.
        /// </summary>
        Dravodor.JalmeZo.ApplicationServer.ISession Session { get; }
        DS.OID ID { get; }
    }
}
