/*
 * Fills a caller-owned SEV Header in place as an outgoing letter. PrepareDocument sets the message
 * type and a letter Document with non-restricted access, then calls _PrepareExpansion to set the
 * Expansion block with the organization, a static expansion and one email contact.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
  public class DocumentPreparer
  {
    public const string COMPANY = "DRAVODOR-ON-LINE";
    public const string EXP_VER = "1.0";
    public const string CONTACT_TYPE_EMAIL = "п";
    public const string CONTACT_EMAIL = "support@vendor.example";
    
    #region Members
    private Header _Msg;
    #endregion
    
    public DocumentPreparer(Header msg) 
    {
      _Msg = msg ?? throw new System.ArgumentNullException("msg");
    }

    #region private methods

    /// <summary>
    /// A null or empty version falls back to EXP_VER, so "1.0" is written in that case. Each call
    /// replaces the whole Expansion.
    /// </summary>
    private void _PrepareExpansion(string version)
    {
      var se = new StaticExpansionSign();
      _Msg.Expansion = new Expansion
        {
          exp_ver = string.IsNullOrEmpty(version) ? EXP_VER : version, 
          organization = COMPANY, 
          StaticExpansion = se,
          Econtact = new[] {new Econtact {type = CONTACT_TYPE_EMAIL, Value = CONTACT_EMAIL}}
        };
    }
    #endregion

    #region public methods

    public void PrepareDocument(string version)
    {
      _Msg.msg_type = MsgType.Document;
      var confident = new Confident {flag = ConfidentFlag.NonRestrictedAccess};
      _Msg.Document = new Document {kind = Resources.KindLetter, Confident = confident};
      _PrepareExpansion(version);
    }
    #endregion
  }
}
