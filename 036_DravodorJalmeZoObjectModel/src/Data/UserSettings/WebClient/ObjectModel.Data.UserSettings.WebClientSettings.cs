/*
 * Lists lite mode positions around a card, or None.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient {

    public enum LiteModePositionEnum
    {
        None,
        BeforeCard,
        AfterCard
    }
}
