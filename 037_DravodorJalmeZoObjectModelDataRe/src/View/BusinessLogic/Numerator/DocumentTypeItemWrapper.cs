/*
 * Pairs a document type's DS.OID identifier with a display name. ToString returns that name, so a
 * list control that shows items through ToString displays it.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    internal class DocumentTypeItemWrapper
    {
	  private DS.OID _ID;
	  protected string _DisplayName;

	  public DocumentTypeItemWrapper(DS.OID doctypeID, string displayName)
	  {
		_ID = doctypeID;
		_DisplayName = displayName;
	  }

	  public DS.OID ID
	  {
		get
		{
		    return _ID;
		}
		set
		{
		    _ID = value;
		}
	  }

	  public string DisplayName
	  {
		get
		{
		    return _DisplayName;
		}
		set
		{
		    _DisplayName = value;
		}
	  }

	  public override string ToString()
	  {
		return _DisplayName;
	  }
    }
}
