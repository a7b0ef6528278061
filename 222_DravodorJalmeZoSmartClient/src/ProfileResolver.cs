/*
 * Resolves which user profile a session uses, querying the server at most once per resolver
 * instance and caching the resulting id.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.SmartClient {
  internal class ProfileResolver : IProfileResolver {
    private DS.OID _ResolvedProfile;
    private bool _ProfileIsResolved;

    public ProfileResolver() { }

    public ProfileResolver(DS.OID profileId) {
      _ResolvedProfile = profileId;
    }

    /// <summary>
    /// A profile passed to the constructor, or one already resolved, is returned without querying;
    /// the lookup also needs a connected session. The fallback order is the user's default profile,
    /// then a selection dialog if the user has available profiles, otherwise the server's general
    /// default profile. A cancelled dialog yields false with an empty id.
    /// </summary>
    public bool GetProfileId(IJalmeZoSession session, out DS.OID profileId, out DateTime modificationTime) {
      // The profile's own modification time is not known here; as in DefaultProfileResolver, now.
      modificationTime = DateTime.UtcNow;
      try {
        if (OID.IsEmptyOrUnspecified(_ResolvedProfile) &&
        session.Connected && !_ProfileIsResolved) {
          // Set before the server calls, so a failure or cancellation does not start another
          // lookup on a later call.
          _ProfileIsResolved = true;
          IProfilesManager pm = session.ProfilesManager;
          ProfileInfo info = pm.GetDefaultUserProfile(new DS.OID[] { session.UserId })[0];
          if (info == null) {
            ProfileInfo[] profiles = pm.GetAvailableUserProfiles(session.UserId);
            if (profiles.Length > 0) {
              using (ProfileSelectorForm form = new ProfileSelectorForm(session)) {
                form.StartPosition = FormStartPosition.CenterScreen;
                if (form.ShowDialog() == DialogResult.OK) info = form.SelectedProfile;
                else info = null;
              }
            }
            else info = pm.DefaultProfile;
          }

          if (info == null) {
            profileId = OID.Empty;
            return false;
          }
          _ResolvedProfile = info.Id;
        }
        profileId = _ResolvedProfile;
        return true;
      }
      catch (Exception exception) {
        ExceptionForm.ShowException(exception, "JalmeZo");
        profileId = OID.Empty;
        return false;
      }
    }
  }
}
