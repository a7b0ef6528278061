/*
 * Creates, serializes and reads back digital signature objects for one session, and checks whether
 * the acting user holds a digital signature license. Signing data is built by an
 * ObjectSignableDataGatherer that collects object/tag pairs; each object's properties are then
 * written to a stream as raw bytes in sorted tag order. WriteObjectSignature stores a signature as
 * a new child object of a container. GetObjectSignatureData reads that object's properties back by
 * position. Property reads run inside a transaction opened through BeginTransactionIfNotExist, and
 * large binary values are read through a binary stream when the inline read reports a stream
 * error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature
{
  /// <summary>
  /// Holds the data, transaction and categories managers and the signature controller passed to the
  /// constructor, and serves as the site for crypto provider contexts it creates.
  /// </summary>
  internal class Manager : MarshalByRefObject, IManager, IManager2, ICryptoProviderContextSite
  {
    /// <summary>
    /// License value name whose content is the maximum number of members allowed in the licensed
    /// signature users group.
    /// </summary>
    const string _DIGITAL_SIGNATURE_USERS_COUNT = "DigitalSignatureUsersCount";
    /// <summary>
    /// Compared both with a returned property tag's Type and with a value's Discriminator to detect
    /// a failed property read.
    /// </summary>
    const int _PT_ERROR = 10;
    const int _PT_BINARY = 0x102;
    /// <summary>
    /// When a read fails with this code, the value is fetched instead through UpdateBinaryStream in
    /// read mode.
    /// </summary>
    const int _ERROR_STREAM_OBJECT_NOT_FOUND = -2147220731;

    public Manager(Dravodor.JalmeZo.ApplicationServer.ITransactionManager transactionManager,
                   Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager objectDataManager,
                   ISession userSession,
                   IDigitalSignatureController controller)
    {
      _ObjectDataManager = objectDataManager;
      _TransactionManager = transactionManager;
      _CategoriesManager = objectDataManager.CategoriesManager;
      this.Session = userSession;
      _Controller = controller;
    }

    public ISession Session { get; private set; }

    /// <summary>
    /// With an empty or unspecified author the one-placeholder format gets only the signed object's
    /// display string. Otherwise both display strings fill the two-placeholder format.
    /// </summary>
    string _GetSignatureObjectDisplayName(DS.OID signedObjectOID, DS.OID signatureAuthorOID)
    {
      var signedObjectDisplayName = _ObjectDataManager.GetObjectDisplayString(signedObjectOID);
      if (DS.OIDExtensions.IsEmptyOrUnspecified(signatureAuthorOID))
      {
        return string.Format(Resource.SignatureWithoutAuthorDisplayName, signedObjectDisplayName);
      }
      var signatureAuthorDisplayName = _ObjectDataManager.GetObjectDisplayString(signatureAuthorOID);
      return string.Format(Resource.SignatureDisplayName, signedObjectDisplayName, signatureAuthorDisplayName);
    }

    /// <summary>
    /// Builds the property list for a new signature object and creates it under
    /// signatureContainerObject through the ObjectDigitalSignatures tag, returning the new OID.
    /// </summary>
    public DS.OID WriteObjectSignature(DS.OID signatureContainerObject, DS.OID signatureAuthor, DS.OID signedObject,
      string[] signedObjectAttributes, byte[] signature, string displayName, string[] signedObjectDisplayAttributes)
    {
      if (string.IsNullOrEmpty(displayName))
      {
        displayName = _GetSignatureObjectDisplayName(signedObject, signatureAuthor);
      }
      // Display attribute names are gathered only when the caller gave none but did give attribute
      // names. With both null the property is created from null.
      if (signedObjectDisplayAttributes == null && signedObjectAttributes != null)
      {
        var gatherer = new ObjectSignableDataGatherer(_ObjectDataManager, signedObjectAttributes);
        gatherer.RequestDisplayAttributeNamesHarvest();
        gatherer.Gather(new DS.OID[] { signedObject });
        signedObjectDisplayAttributes = gatherer.DisplayAttributeNames;
      }
      // This check runs after the defaulting and gathering above, so an empty signature is
      // rejected only after those reads have been done.
      if (signature == null || signature.Length == 0)
      {
        throw new ArgumentException(Resource.SignatureBodyEmpty, "signature");
      }
      var objectPropertiesList = new List<DS.ObjectProperty>();
      objectPropertiesList.Add(ObjectPropertyBuilder.Create(Schema.Categories.ObjectDigitialSignature,
        ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
      objectPropertiesList.Add(ObjectPropertyBuilder.Create(signatureAuthor, PropertyTags.ObjectSignatureAuthor));
      objectPropertiesList.Add(ObjectPropertyBuilder.Create(signedObject, PropertyTags.SignedObject));
      objectPropertiesList.Add(ObjectPropertyBuilder.Create(signedObjectAttributes, PropertyTags.SignedObjectAttributes));
      objectPropertiesList.Add(ObjectPropertyBuilder.Create(signedObjectDisplayAttributes, PropertyTags.SignedObjectDisplayAttributes));
      objectPropertiesList.Add(ObjectPropertyBuilder.Create(signature, PropertyTags.Signature));
      objectPropertiesList.Add(ObjectPropertyBuilder.Create(displayName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
      var role = Session.AccessControlManager.RoleManager;
      var actingUserOID = role.ActAsUserOID;
      var actualUserOID = role.ActingUserOID;
      // When ActAsUserOID differs from ActingUserOID, the ActingUserOID is stored as
      // SignatureActingAuthor. When they are equal, no such property is written.
      if (!OID.Equals(actingUserOID, actualUserOID))
      {
        objectPropertiesList.Add(ObjectPropertyBuilder.Create(actualUserOID, PropertyTags.SignatureActingAuthor));
      }
      using (var t = _TransactionManager.BeginTransactionIfNotExist())
      {
        var oid = _ObjectDataManager.CreateObject(signatureContainerObject, PropertyTags.ObjectDigitalSignatures, objectPropertiesList.ToArray());
        // Commit runs only when a transaction object was returned. With a null result the object
        // is created without a commit here.
        if (t != null)
        {
          t.Commit();
        }
        return oid;
      }
    }

    /// <summary>
    /// Fixed bytes written in place of any property whose read failed with an error other than the
    /// stream code, so such a property still adds the same bytes every time.
    /// </summary>
    static readonly byte[] _PT_ERROR_DATA = new byte[] { 0xa, 0x2b, 0x20, 0x62, 0x7b, 0xf0, 0xe7, 0xb, 0xd3, 0x0, 0x1 };

    /// <summary>
    /// Appends each property's value as bytes, in argument order. Numbers and times go through
    /// BitConverter, so their byte order follows the machine's endianness. Both string kinds are
    /// encoded as UTF-8. Each element of a multi-valued property is written by its own WriteData
    /// call. An unlisted discriminator throws NotImplementedException after earlier properties have
    /// already been written.
    /// </summary>
    public void GetObjectPropertySignableData(StreamEx stream, params DS.ObjectProperty[] objectProperties)
    {
      foreach (var objectProperty in objectProperties)
      {
        switch (objectProperty.Value.Discriminator)
        {
          case 0x102: stream.WriteData(objectProperty.Value.GetbinVal()); break;
          case 0x1102:
            {
              foreach (var data in objectProperty.Value.GetMVbinVal())
              {
                stream.WriteData(data);
              }
              break;
            }
          case 6: stream.WriteData(BitConverter.GetBytes(objectProperty.Value.GetcurVal())); break;
          case 0x1006:
            {
              foreach (var data in objectProperty.Value.GetMVcurVal())
              {
                stream.WriteData(BitConverter.GetBytes(data));
              }
              break;
            }
          case 5: stream.WriteData(BitConverter.GetBytes(objectProperty.Value.GetdblVal())); break;
          case 0x1005:
            {
              foreach (var data in objectProperty.Value.GetMVdblVal())
              {
                stream.WriteData(BitConverter.GetBytes(data));
              }
              break;
            }
          case 0xb: stream.WriteData(BitConverter.GetBytes(objectProperty.Value.GetbVal())); break;
          case 2: stream.WriteData(BitConverter.GetBytes(objectProperty.Value.GetiVal())); break;
          case 0x1002:
            {
              foreach (var data in objectProperty.Value.GetMViVal())
              {
                stream.WriteData(BitConverter.GetBytes(data));
              }
              break;
            }
          case 0x14: stream.WriteData(BitConverter.GetBytes(objectProperty.Value.GetliVal())); break;
          case 4116:
            {
              foreach (var data in objectProperty.Value.GetMVliVal())
              {
                stream.WriteData(BitConverter.GetBytes(data));
              }
              break;
            }
          case 3: stream.WriteData(BitConverter.GetBytes(objectProperty.Value.GetlVal())); break;
          case 0x1003:
            {
              foreach (var data in objectProperty.Value.GetMVlVal())
              {
                stream.WriteData(BitConverter.GetBytes(data));
              }
              break;
            }
          case 10: stream.WriteData(BitConverter.GetBytes(objectProperty.Value.GetlErr())); break;
          // OIDs are written with OID.ToByteArray rather than BitConverter.
          case 0xf00: stream.WriteData(OID.ToByteArray(objectProperty.Value.GetoidVal())); break;
          case 0x1f00:
            {
              foreach (var data in objectProperty.Value.GetMVoidVal())
              {
                stream.WriteData(OID.ToByteArray(data));
              }
              break;
            }
          case 4: stream.WriteData(BitConverter.GetBytes(objectProperty.Value.GetfVal())); break;
          case 0x1004:
            {
              foreach (var data in objectProperty.Value.GetMVfVal())
              {
                stream.WriteData(BitConverter.GetBytes(data));
              }
              break;
            }
          case 30: stream.WriteData(Encoding.UTF8.GetBytes(objectProperty.Value.GetstrVal())); break;
          case 0x101e:
            {
              foreach (var data in objectProperty.Value.GetMVstrVal())
              {
                stream.WriteData(Encoding.UTF8.GetBytes(data));
              }
              break;
            }
          case 0x40: stream.WriteData(BitConverter.GetBytes(objectProperty.Value.GettVal())); break;
          case 4160:
            {
              foreach (var data in objectProperty.Value.GetMVtVal())
              {
                stream.WriteData(BitConverter.GetBytes(data));
              }
              break;
            }
          case 0x1f: stream.WriteData(Encoding.UTF8.GetBytes(objectProperty.Value.GetwstrVal())); break;
          case 0x101f:
            {
              foreach (var data in objectProperty.Value.GetMVwstrVal())
              {
                stream.WriteData(Encoding.UTF8.GetBytes(data));
              }
              break;
            }
          default:
            throw new NotImplementedException(string.Format(Resource.NotCoveredPropertyType, objectProperty.Value.Discriminator));
        }
      }
    }

    /// <summary>
    /// The tags are sorted in place by Id and then Type, which changes the caller's array. The
    /// sorted order fixes the order in which bytes are written.
    /// </summary>
    public void _GetObjectSignableData(StreamEx stream, DS.OID signableObject, params DS.TPropertyTag[] signableTags)
    {
      stream = new StreamExWrapper(stream);
      Array.Sort(signableTags, PropertyTagComparer.Instance);
      using (_TransactionManager.BeginTransactionIfNotExist())
      {
        // Results are paired with tags by index, relying on GetProperties returning one entry per
        // requested tag in request order.
        var objectProperties = _ObjectDataManager.GetProperties(signableObject, signableTags);
        for (var i = 0; i < objectProperties.Length; i++)
        {
          var prop = objectProperties[i];
          var tag = signableTags[i];
          if (prop.PropertyTag.Type == _PT_ERROR)
          {
            // A stream-not-found error copies the whole binary stream into the output. Any other
            // error writes the fixed error bytes.
            if (prop.Value.Discriminator == _PT_ERROR && prop.Value.GetlErr() == _ERROR_STREAM_OBJECT_NOT_FOUND)
            {
              using (var sourceStream = _ObjectDataManager.UpdateBinaryStream(signableObject, tag, BinaryStreamAccessMode.Read))
              {
                Dravodor.TemplateLibrary.StreamCopy.Copy(sourceStream, stream);
              }
            }
            else
            {
              stream.WriteData(_PT_ERROR_DATA);
            }
          }
          else
          {
            GetObjectPropertySignableData(stream, prop);
          }
        }
      }
    }

    /// <summary>
    /// Fills a new session stream through GetObjectSignableData and rewinds it to position 0 so the
    /// caller reads from the start.
    /// </summary>
    public StreamEx GetObjectSignableData2(DS.OID signableObject, DS.OID authorOID, ref string signatureObjectDisplayName, ref string[] signableObjectAttributeDisplayNames, params string[] attributeNames)
    {
      var result =
        new StreamExWrapper(Session.CreateStream(StreamKind.Auto));
      GetObjectSignableData(result, signableObject, authorOID, ref signatureObjectDisplayName, ref signableObjectAttributeDisplayNames, attributeNames);
      result.Seek(0, System.IO.SeekOrigin.Begin);
      return result;
    }

    /// <summary>
    /// Serializes the signable data of an object and everything the gatherer collects for it into
    /// stream. The ref parameters come back filled only with values this method generated:
    /// caller-supplied values are reset to null. Example: passing name "X" and null attribute names
    /// returns name null and the gathered display names.
    /// </summary>
    public void GetObjectSignableData(StreamEx stream, DS.OID signableObject, DS.OID authorOID,
      ref string signatureObjectDisplayName, ref string[] signableObjectAttributeDisplayNames, params string[] attributeNames)
    {
      var setGeneratedSignatureDisplayName = false;
      if (string.IsNullOrEmpty(signatureObjectDisplayName))
      {
        signatureObjectDisplayName = _GetSignatureObjectDisplayName(signableObject, authorOID);
        setGeneratedSignatureDisplayName = true;
      }
      bool setGeneratedSignableObjectAttributeNames;
      // An empty array counts as missing, the same as null.
      if (!(signableObjectAttributeDisplayNames != null && signableObjectAttributeDisplayNames.Length > 0))
      {
        setGeneratedSignableObjectAttributeNames = true;
      }
      else
      {
        setGeneratedSignableObjectAttributeNames = false;
      }
      using (_TransactionManager.BeginTransactionIfNotExist())
      {
        var collector = new ObjectSignableDataGatherer(_ObjectDataManager, attributeNames);
        if (setGeneratedSignableObjectAttributeNames)
        {
          collector.RequestDisplayAttributeNamesHarvest();
        }
        collector.Gather(new DS.OID[] { signableObject });
        if (setGeneratedSignableObjectAttributeNames)
        {
          signableObjectAttributeDisplayNames = collector.DisplayAttributeNames;
        }
        // GatheredOIDWithTags is sorted before serialization, so the byte sequence follows that
        // sort rather than gathering order.
        collector.GatheredOIDWithTags.Sort();
        foreach (var col in collector.GatheredOIDWithTags)
        {
          _GetObjectSignableData(stream, col.OID, col.Tags);
        }
      }
      if (!setGeneratedSignatureDisplayName)
      {
        signatureObjectDisplayName = null;
      }
      if (!setGeneratedSignableObjectAttributeNames)
      {
        signableObjectAttributeDisplayNames = null;
      }
    }

    private void _ThrowInvalidSignatureObjectException(DS.OID signatureObjectOID)
    {
      throw new DigitalSignatureException(Resource.InvalidSignatureObject,
        OID.ToString(signatureObjectOID));
    }

    /// <summary>
    /// Order matters: GetObjectSignatureData reads results at fixed indices 0 to 5 in this order.
    /// </summary>
    static readonly DS.TPropertyTag[] _TagsToGetSignatureData =
      new DS.TPropertyTag[] { 
        PropertyTags.SignedObject, 
        PropertyTags.SignedObjectAttributes, 
        PropertyTags.Signature, 
        PropertyTags.ObjectSignatureAuthor,
        ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
        PropertyTags.SignedObjectDisplayAttributes };

    /// <summary>
    /// Reads a signature object's properties and checks each against its expected type. Any
    /// mismatch or unexpected read error throws DigitalSignatureException.
    /// </summary>
    public void GetObjectSignatureData(DS.OID signatureObjectOID, out DS.OID signedObjectOID, out string[] attributeNames,
       out byte[] signature, out DS.OID authorOID, out string signatureObjectDisplayName,
       out string[] signableObjectAttributeDisplayNames)
    {
      using (_TransactionManager.BeginTransactionIfNotExist())
      {
        // The author stays Unspecified when the author property is missing or has another type.
        // This property is never a reason to throw.
        authorOID = OID.Unspecified;
        var properties = _ObjectDataManager.GetProperties(signatureObjectOID, _TagsToGetSignatureData);
        for (var i = 0; i < properties.Length; i++)
        {
          var prop = properties[i];
          var tag = _TagsToGetSignatureData[i];
          if (DS.TPropertyTagExtensions.IsEquals(tag, DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag))
          {
            if (prop.PropertyTag.Type == tag.Type)
            {
              authorOID = properties[i].Value.GetoidVal();
            }
          }
          else
          {
            if (prop.PropertyTag.Type == _PT_ERROR)
            {
              // A binary tag failing with the stream code is accepted here. Its value is read
              // later through the stream, but only index 2 has that fallback.
              if (tag.Type == _PT_BINARY && prop.Value.GetlErr() == _ERROR_STREAM_OBJECT_NOT_FOUND)
              {
                continue;
              }
              else
              {
                _ThrowInvalidSignatureObjectException(signatureObjectOID);
              }
            }
            if (prop.PropertyTag.Type != tag.Type)
            {
              _ThrowInvalidSignatureObjectException(signatureObjectOID);
            }
          }
        }
        // Index 0 is SignedObject, 1 SignedObjectAttributes, 2 Signature, 4 DisplayName and 5
        // SignedObjectDisplayAttributes. Index 3 was consumed as the author in the loop.
        signedObjectOID = properties[0].Value.GetoidVal();
        attributeNames = properties[1].Value.GetMVstrVal();
        if (properties[2].Value.Discriminator == _PT_ERROR)
        {
          if (properties[2].Value.GetlErr() != _ERROR_STREAM_OBJECT_NOT_FOUND)
          {
            _ThrowInvalidSignatureObjectException(signatureObjectOID);
          }
          // The whole stream is read in a single ReadData call of its full length.
          using (var stream = _ObjectDataManager.UpdateBinaryStream(signatureObjectOID, PropertyTags.Signature, BinaryStreamAccessMode.Read))
          {
            var count = (int)stream.Length;
            signature = stream.ReadData(count);
          }
        }
        else
        {
          signature = properties[2].Value.GetbinVal();
        }
        signatureObjectDisplayName = properties[4].Value.GetstrVal();
        signableObjectAttributeDisplayNames = properties[5].Value.GetMVstrVal();
      }
    }

    private IObjectDataManager _ObjectDataManager;
    private ITransactionManager _TransactionManager;
    private ObjectDataManagment.Categories.IManager _CategoriesManager;

    private IDigitalSignatureController _Controller;
    #region IManager Members

    /// <summary>
    /// Passes this manager as the site of the hash context the controller creates for the provider.
    /// </summary>
    public ICryptoProviderContext GetProviderContext(DS.OID providerId)
    {
      return _Controller.CreateProviderHashContext(providerId, this);
    }

    #endregion

    /// <summary>
    /// A blank, non-numeric or zero license value means no limit, so any user is allowed. Otherwise
    /// the group may not exceed the limit: with limit 5 and 6 members it throws
    /// ApplicationException. With 5 members it returns true only if ActAsUserOID is in the group.
    /// </summary>
    public bool IsUserLicensedToUseDigitalSignature()
    {
      var digitalSignatureUsersCount = this.Session.LicensingManager.GetLicenseUserValue(_DIGITAL_SIGNATURE_USERS_COUNT);
      if (string.IsNullOrWhiteSpace(digitalSignatureUsersCount))
      {
        return true;
      }

      int licenseUsersCount;
      if (!int.TryParse(digitalSignatureUsersCount, out licenseUsersCount) || licenseUsersCount == 0)
      {
        return true;
      }

      var accessControlManager = this.Session.AccessControlManager;
      var actorsInDigitalSignatureLicensedUsersGroup = accessControlManager.GroupManagment.GetActors(Schema.Groups.DigitalSignatureLicensedUsers);
      // A null member list skips the limit check and goes straight to the membership test.
      if (actorsInDigitalSignatureLicensedUsersGroup != null 
          && actorsInDigitalSignatureLicensedUsersGroup.Length > licenseUsersCount)
      {
        var groupName = this.Session.ObjectDataManager.GetObjectDisplayName(Schema.Groups.DigitalSignatureLicensedUsers);
        throw new ApplicationException(string.Format(
          Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Resource.GroupLimitReached, 
          licenseUsersCount, groupName, actorsInDigitalSignatureLicensedUsersGroup.Length
          ));
      }

      var currentUserOid = accessControlManager.RoleManager.ActAsUserOID;
      var actsAsUserIsInDigitalSignatureLicensedUsersGroup = accessControlManager.UserManagment.IsUserInGroup(
        currentUserOid, Schema.Groups.DigitalSignatureLicensedUsers);
      if (!actsAsUserIsInDigitalSignatureLicensedUsersGroup)
      {
        return false;
      }

      return true;
    }
  }
}
