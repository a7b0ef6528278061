/*
 * Reads and edits server-side user profiles through one session. Profiles are children of a fixed
 * dictionary object under one tag, and users refer to them through a default-profile property and
 * a list of available profiles. Queries either open objects and enumerate a child container with
 * only the display name fetched, or read properties in batches and resolve display names in a
 * second call. Writes go through the session's object data manager, and profile contents are read
 * or written as a binary stream.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ObjectModel.Data.Profiles
{
    internal class ProfilesManager : MarshalByRefObject, IProfilesManager
    {
        #region Fields
        /// <summary>
        /// Fixed identifiers, parsed once when the type initializes, that the members below read or
        /// write through.
        /// </summary>
        static readonly DS.OID ProfilesDictionaryOID = OID.FromString("00000000E150E5E08213404489C08C70618EC330");
        static readonly DS.TPropertyTag ProfilesTag = PropertyTag.FromString("0x81AC1F00");
        static readonly DS.TPropertyTag ProfileBodyTag = PropertyTag.FromString("0x81AE0102");
        static readonly DS.TPropertyTag GlobalDefaultProfileTag = PropertyTag.FromString("0x81B00F00");
        static readonly DS.TPropertyTag UserDefaultProfileTag = PropertyTag.FromString("0x81B10F00");
        static readonly DS.TPropertyTag UserAvailProfilesTag = PropertyTag.FromString("0x81AF1F00");
        /// <summary>
        /// Session used by every member; the class never replaces or disposes it.
        /// </summary>
        IJalmeZoSession _Session;
        #endregion

        #region Constructors

        public ProfilesManager(IJalmeZoSession session)
        {
            _Session = session;
        }

        #endregion

        #region IProfilesManager Members

        public ProfileInfo[] Profiles
        {
            get
            {
                List<ProfileInfo> profiles = new List<ProfileInfo>();
                using (IObjectHolder dict = _Session.OpenObject(ProfilesDictionaryOID))
                {
                    // A missing container property means the server has no profile list, reported
                    // as NotSupportedException.
                    IObjectPropertyHolder cont = dict[ProfilesTag];
                    if (cont == null)
                        throw new NotSupportedException();

                    using (IObjectContainer objs = cont.OpenChildrenObjectsContainer())
                    {
                        // Only the display name is fetched for the children, since it and the id
                        // are all ProfileInfo needs.
                        objs.ReSetFetchedAttributes(new string[] { "Display name" });
                        IObjectHolder[] objects = objs.QueryObjects(0, false);
                        for (int i = 0; i < objects.Length; ++i)
                        {
                            profiles.Add(new ProfileInfo(objects[i].Id, objects[i].DisplayName));
                        }
                    }
                }
                return profiles.ToArray();
            }
        }

        public ProfileInfo DefaultProfile
        {
            get 
            {
                // Two round trips: first the dictionary's global default reference, then that
                // profile's display name. Null is returned when either the reference or the name
                // is absent.
                IPropertyValueHolder[][] ps = _Session.GetObjectsProperties(new DS.OID[] { ProfilesDictionaryOID },
                    new DS.TPropertyTag[] { GlobalDefaultProfileTag });
                if (!ps[0][0].Exists)
                    return null;

                IPropertyValueHolder[][] psName = _Session.GetObjectsProperties(new DS.OID[] { ps[0][0].Property.GetoidVal() },
                    new DS.TPropertyTag[] { PropertyTags.DisplayName });
                if (psName == null) return null;
                if (psName[0] == null) return null;
                if (!psName[0][0].Exists) return null;
                DS.PropertyValue val = ps[0][0].Property;
                return new ProfileInfo(val.GetoidVal(), psName[0][0].Property.GetstrVal());
            }
        }

        /// <summary>
        /// The result has one entry per input user, in the same order, with null where the user has
        /// no default profile. indexList maps a user's position to its position in tmpList, so all
        /// names are fetched in one batch. For users [u0, u1, u2] where only u0 and u2 have
        /// defaults p0 and p2, tmpList is [p0, p2], indexList is {0:0, 2:1} and the result is [p0
        /// info, null, p2 info].
        /// </summary>
        public ProfileInfo[] GetDefaultUserProfile(params DS.OID[] userOIDs)
        {
            IPropertyValueHolder[][] pss = _Session.GetObjectsProperties(userOIDs, new DS.TPropertyTag[] { UserDefaultProfileTag });

            Dictionary<int, int> indexList = new Dictionary<int, int>();
            List<DS.OID> tmpList = new List<DS.OID>();

            for (int i = 0; i < userOIDs.Length; ++i)
            {
                if (pss[i][0].Exists)
                {
                    tmpList.Add(pss[i][0].Property.GetoidVal());
                    indexList[i] = tmpList.Count - 1;
                }
            }

            IPropertyValueHolder[][] psName = null;

            // The name query is skipped when no user has a default, which leaves psName null and
            // every result entry null.
            if (tmpList.Count > 0)
                psName = _Session.GetObjectsProperties(tmpList.ToArray(), new DS.TPropertyTag[] { PropertyTags.DisplayName });

            List<ProfileInfo> res = new List<ProfileInfo>();

            for (int i = 0; i < userOIDs.Length; ++i)
            {
                ProfileInfo pinf = null;
                if (psName != null)
                {
                    int index = 0;
                    if (indexList.TryGetValue(i, out index))
                    {
                        // A profile with no stored name still gets an entry, labelled with the
                        // WithoutName resource text.
                        pinf = new ProfileInfo(tmpList[index],
                            psName[index][0].Exists ? psName[index][0].Property.GetstrVal() : Resource.WithoutName);
                    }
                }

                res.Add(pinf);
            }

            return res.ToArray();
        }

        public void AddUserProfiles(DS.OID userId, params DS.OID[] profiles)
        {
            // The data manager takes parallel jagged arrays: one object, one tag for that object,
            // and one OID list for that tag, here the profiles to attach.
            _Session.ObjectDataManager.AddChildren(new DS.OID[] { userId },
                new DS.TPropertyTag[][] { new DS.TPropertyTag[] { UserAvailProfilesTag } },
                new DS.OID[][][] { new DS.OID[][] { profiles } });
        }

        public void RemoveUserProfiles(DS.OID userId, params DS.OID[] profiles)
        {
            // Same array shape as AddUserProfiles, detaching the listed profiles from the user's
            // available-profiles property.
            _Session.ObjectDataManager.RemoveChildren(new DS.OID[] { userId },
                new DS.TPropertyTag[][] { new DS.TPropertyTag[] { UserAvailProfilesTag } },
                new DS.OID[][][] { new DS.OID[][] { profiles } });
        }

        public ProfileInfo CreateProfile(string name)
        {
            // Creates the profile as a child of the dictionary under ProfilesTag with its display
            // name set. The returned info uses the given name without reading it back.
            DS.OID oid = _Session.ObjectDataManager.CreateObject(ProfilesDictionaryOID, ProfilesTag,
                ObjectPropertyBuilder.Create(name, PropertyTags.DisplayName));
            return new ProfileInfo(oid, name);
        }

        public StreamEx OpenProfileData(DS.OID profileOID, BinaryStreamAccessMode access)
        {
            // The stream over the profile's binary body goes to the caller and is not disposed
            // here.
            return _Session.ObjectDataManager.UpdateBinaryStream(profileOID, ProfileBodyTag, access);
        }

        public ProfileInfo[] GetAvailableUserProfiles(DS.OID userOID)
        {
            List<ProfileInfo> profiles = new List<ProfileInfo>();
            using (IObjectHolder user = _Session.OpenObject(userOID))
            {
                // The tag is fetched before indexing so its holder is available. A missing holder
                // or attribute means the server lacks user profiles and raises
                // NotSupportedException with the resource message.
                user.ReSetFetchedAttributes(UserAvailProfilesTag);
                IObjectPropertyHolder cont = user[UserAvailProfilesTag];
                if (cont == null || cont.Attribute == null)
                    throw new NotSupportedException(Resource.ServerDoesnotSupportUserProfiles);

                using (IObjectContainer objs = cont.OpenChildrenObjectsContainer())
                {
                    objs.ReSetFetchedAttributes("Display name");
                    IObjectHolder[] objects = objs.QueryObjects(0, false);
                    for (int i = 0; i < objects.Length; ++i)
                    {
                        profiles.Add(new ProfileInfo(objects[i].Id, objects[i].DisplayName));
                    }
                }
            }
            return profiles.ToArray();
        }

        /// <summary>
        /// Returning null gives the remoting infrastructure no lease, so the instance is not
        /// disconnected when a lease would expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #endregion
    }
}
