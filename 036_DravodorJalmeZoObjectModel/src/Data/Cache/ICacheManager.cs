using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.Cache
{
  /// <summary>
  /// Interface to manage cache.
  /// </summary>
  public interface ICacheManager
  {
    /// <summary>
    /// Update object. Ignores objects what are not in cache.
    /// </summary>
    /// <remarks>
    /// Folowing actions take place with properties:
    /// - Recalculated fields cannot be updated
    /// - Null fields gets deleted propertyvalues
    /// - Properties are set
    /// </remarks>
    /// <param name="objectOID">OID of object to update.</param>
    /// <param name="properties">Properties to set for object</param>
    void UpdateProperties(OID objectOID, ObjectProperty[] properties);

    /// <summary>
    /// Update objects. Ignores objects what are not in cache.
    /// </summary>
    /// <remarks>
    /// Folowing actions take place with properties:
    /// - Recalculated fields cannot be updated
    /// - Null fields gets deleted propertyvalues
    /// - Properties are set
    /// </remarks>
    /// <param name="objectOIDs">Array of OIDs of objects to set properties for.</param>
    /// <param name="properties">Array of properties arrays to set for each object</param>
    void UpdateProperties(OID[] objectOIDs, ObjectProperty[][] properties);

    /// <summary>
    /// Get object properties. First try to read values from cache. If object is not in cache do not put object to cache.
    /// </summary>
    /// <param name="objectOIDs">Objects oids</param>
    /// <param name="propertyTags">Properties to read</param>
    /// <returns>Array of properties arrays read from object.</returns>
    ObjectProperty[][] GetObjectsProperties(OID[] objectOIDs, params TPropertyTag[] propertyTags);

    /// <summary>
    /// Get object properties. First try to read values from cache. If object is not in cache do not put object to cache.
    /// </summary>
    /// <param name="objectOIDs">Objects oids</param>
    /// <param name="propertyTags">Array of arrays of properties exists in each object to read</param>
    /// <returns>Array of properties arrays read from each object.</returns>
    ObjectProperty[][] GetObjectsProperties(OID[] objectOIDs, params TPropertyTag[][] propertyTags);
    
    /// <summary>
    /// Reset properties of object to return actual properties from persistent storage when they are requested again.
    /// </summary>
    void ResetProperties(OID objectOID, params TPropertyTag[] propertyTags);
  }
}
