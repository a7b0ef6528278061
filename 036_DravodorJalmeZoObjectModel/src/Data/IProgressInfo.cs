/*
 * Tracks progress as a step total that can be enlarged, single steps taken and a status message.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data {
    public interface IProgressInfo {
        double TotalSteps { get; }
        void AppendSteps(double stepsCount);
        string StatusMessage { set; get; }
        void DoStep();
    }
}
