/*
 * Resolves a session's profile, returning success as a bool with the profile OID and modification
 * time as out values.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data {
    using System;


    public interface IProfileResolver {
        bool GetProfileId(IJalmeZoSession session, out DS.OID profileId, out DateTime modificationTime);
    }
}
