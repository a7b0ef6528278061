namespace Dravodor.InternetMail.SMTP.AntiSpamFilters
{
    /// <summary>
    /// Supplies the lists the anti-spam filters read.
    /// </summary>
    public interface IAntiSpamFiltersStreamManager
    {
    }
}
