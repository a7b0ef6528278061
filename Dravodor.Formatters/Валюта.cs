// Missing project type written from its callers (parts 013 and 081): the currency whose unit names a sum in words takes.
namespace Dravodor.Formatters.СуммаПрописью
{
    public enum Валюта
    {
        Рубли,
        Доллары,
        Евро,
        Гривны
    }
}
