namespace Dravodor.InternetMail
{
    /// <summary>
    /// Receives the progress of a settings autodetection: the list of probes, then each one that ends.
    /// </summary>
    public interface IProgressCallback
    {
        void SetProgressItemsDescription(string[] positions);

        void SetPositionCompleteState(int index);
    }
}
