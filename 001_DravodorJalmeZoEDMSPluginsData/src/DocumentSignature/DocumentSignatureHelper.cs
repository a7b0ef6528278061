using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentSignature
{
  /// <summary>
  /// Provides common document signature operation methods.
  /// </summary>
  public class DocumentSignatureHelper : IDisposable
  {
    /// <summary>
    /// Need to create an instance of this class by passing signed document object holder.
    /// </summary>
    /// <param name="objectHolder">Document object holder.</param>
    public DocumentSignatureHelper(IObjectHolder objectHolder)
    {
      _DocumentObjectHolder = objectHolder;
      _InitializeUserPermisions();
    }

    private readonly IObjectHolder _DocumentObjectHolder;
    private ICategoryDescriptionHolder _CategorySignature;
    private IObjectHolder _SignEntryStorage;

    /// <summary>
    /// Presents whether user have authorities for signing documents.
    /// </summary>
    public bool IsUserHaveAuthorityDocumentsSign { get; private set; }

    /// <summary>
    /// Presents whether current user is Document Signature Operators.
    /// </summary>
    public bool IsUserDocumentsSignatureOperators { get; private set; }

    private void _InitializeUserPermisions()
    {
      // The results come back in the order of the requested OIDs: operators at index 0, signing
      // authority at index 1.
      bool[] result = _DocumentObjectHolder.Session.IsUserInGroups(new[] { Groups.DocumentsSignatureOperators.OID, Groups.AuthorityDocumentsSign.OID });
      IsUserDocumentsSignatureOperators = result[ 0 ];
      IsUserHaveAuthorityDocumentsSign = result[ 1 ];
    }

    /// <summary>
    /// Presents whether the document is already signed by current user.
    /// </summary>
    public bool IsAlreadySigned
    {
      get
      {
        // Matches by the act-as user, so a signature made while acting for someone counts for that
        // person.
        OID userOID = _DocumentObjectHolder.Session.ActAsUserOID;

        PropertyRestrictionHelper sad = new PropertyRestrictionHelper(
          Signature.Attributes.SignatureAuthor.Tag,
          userOID,
          DS.relopEQ.ConstVal
          );

        PropertyRestrictionHelper sd = new PropertyRestrictionHelper(
          Signature.Attributes.Document.Tag,
          _DocumentObjectHolder.Id,
          DS.relopEQ.ConstVal
          );

        // Both restrictions are combined into one table filter; this works only if the combination
        // requires both author and document to match.
        TableRestrictionHelper trh = new TableRestrictionHelper(
          0,
          new IRestrictionHelper[] { sad, sd }
          );

        return
          _DocumentObjectHolder.Session.ObjectDataManager.GetChildrenCount(
            SignaturesStorage.Objects.EntryStorage, SignaturesStorage.Attributes.Entries.Tag, trh.GetTableRestriction()
            ) > 0;
      }
    }

    /// <summary>
    /// Get OH of signatures storage object.
    /// </summary>
    public IObjectHolder SignEntryStorage
    {
      get
      {
        if ( _SignEntryStorage == null )
          _SignEntryStorage = _DocumentObjectHolder.Session.OpenObject( SignaturesStorage.Objects.EntryStorage );
        return _SignEntryStorage;
      }
    }

    /// <summary>
    /// Get category holder of signature object.
    /// </summary>
    public ICategoryDescriptionHolder CategorySignature
    {
      get
      {
        if ( _CategorySignature != null )
          return _CategorySignature;

        // Only the first category returned is kept, as only one OID is requested.
        _CategorySignature =
          _DocumentObjectHolder.Session.CategoriesManager.GetCategories(
            new[] { Signature.Category.OID } )[ 0 ];

        return _CategorySignature;
      }
    }

    /// <summary>
    /// Creates a new document signature for current user and document.
    /// </summary>
    public void SignDocument()
    {
      IAttributeDescriptionHolder entriesAttr =
        SignEntryStorage.Category[ SignaturesStorage.Attributes.Entries.Tag ];

      // The signature object is disposed on leaving the block, after the transaction has finished.
      using ( var newSignature = SignEntryStorage.CreateObject( entriesAttr, CategorySignature ) )
      {
        ApplyRoutePointExecutor( newSignature, _DocumentObjectHolder.Session.ActAsUserOID );
        // Stored as the server's UTC time converted to this server's local time zone.
        newSignature[ Signature.Attributes.SignatureDate.Tag ].DateValue =
          _DocumentObjectHolder.Session.Session.UTCTime.ToLocalTime();
        // The author's display value is read back after ApplyRoutePointExecutor set the OID; when
        // it is absent, the name is formed with an empty author.
        IPropertyValueHolder signatureAuthor = newSignature[ Signature.Attributes.SignatureAuthor.Tag ].ObjectDisplayValue;
        newSignature[ PropertyTags.DisplayName ].StringValue =
          GetFormattedDisplayName( signatureAuthor.Exists ? signatureAuthor.Property.GetstrVal() : String.Empty,
                                   newSignature[ Signature.Attributes.SignatureDate.Tag ].DateValue );

        // Saving the signature and linking it to the document run in one transaction; an inner
        // call returns null and the outer one commits.
        using ( var transaction = _DocumentObjectHolder.Session.TransactionManager.BeginTransactionIfNotExist() )
        {
          newSignature.SaveChanges();
          _DocumentObjectHolder.Session.ObjectDataManager.AddChild( _DocumentObjectHolder.Id,
                                                               DocumentWithSignature.Attributes.DocumentSignatures.Tag,
                                                               newSignature.Id );
          if ( transaction != null )
            transaction.Commit();
        }
      }
    }

    /// <summary>
    /// Fills a route point object by specified parameters.
    /// </summary>
    /// <param name="routePointObject">Route point object holder.</param>
    /// <param name="executorOID">Signature author (employee) OID.</param>
    public void ApplyRoutePointExecutor( IObjectHolder routePointObject, OID executorOID )
    {
      // Despite the name, this writes the signature author and document; it is also the data that
      // IsAlreadySigned filters on.
      routePointObject[ Signature.Attributes.SignatureAuthor.Tag ].OID = executorOID;
      routePointObject[ Signature.Attributes.Document.Tag ].OID = _DocumentObjectHolder.Id;
    }

    /// <summary>
    /// Get formatted display string for a signature.
    /// </summary>
    /// <param name="authorName">Sinature author name.</param>
    /// <param name="date">Signature date.</param>
    /// <returns>Formatted display string.</returns>
    public static string GetFormattedDisplayName( string authorName, DateTime date )
    {
      // date.ToString() follows the current culture, so the display name differs between locales.
      return string.Format( Resources.DocumentSignatureDisplayNameFormat, authorName, date.ToString() );
    }

    /// <summary>
    /// Get all employees OIDs who signed the document.
    /// </summary>
    public OID[] EmployeesOIDsWhoSignedDocument
    {
      get
      {
        // The dictionary removes duplicates when one employee signed several times; the resulting
        // order is not defined.
        Dictionary<OID, object> employeesOIDs = new Dictionary<OID, object>( Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance );

        using ( var childrenOC = _DocumentObjectHolder[ DocumentWithSignature.Attributes.DocumentSignatures.Tag ].OpenChildrenObjectsContainer() )
        {
          IObjectHolder[] signatureOHs = childrenOC.QueryObjects( 0, true );
          if ( signatureOHs != null && signatureOHs.Length > 0 )
          {
            for ( int i = 0; i < signatureOHs.Length; i++ )
            {
              IObjectPropertyHolder signatureAuthor = signatureOHs[ i ][ Signature.Attributes.SignatureAuthor.Tag ];
              if ( signatureAuthor != null && signatureAuthor.Exists )
                employeesOIDs[ signatureAuthor.OID ] = null;
            }
          }
          return Sets.GetKeyArray<OID, object>( employeesOIDs );
        }
      }
    }

    #region IDisposable
    public void Dispose()
    {
      // Only the storage holder is disposed; the category holder and the document holder are left
      // open.
      Disposable.TryDisposeAndClear( ref _SignEntryStorage );
    }
    #endregion
  }
}
