// Missing project type written from its callers (parts 013 and 081): the grammatical gender a number in words agrees with.
namespace Dravodor.Formatters.СуммаПрописью
{
    public enum РодЧисло
    {
        Мужской,
        Женский,
        Средний
    }
}
