namespace Dravodor.JalmeZo.InternetMail.Plugin
{
    /// <summary>
    /// The well-known ports a POP3 channel is offered with: plain POP3 and POP3 over SSL.
    /// </summary>
    public enum StandardPortNumbers
    {
        POP3 = 110,
        SecuredPOP3 = 995
    }
}
