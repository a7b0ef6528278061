// Missing project type written from its callers (parts 013 and 081): a money sum in Russian words, whole units in words and hundredths in digits.
using System;

namespace Dravodor.Formatters.СуммаПрописью
{
    public static class Сумма
    {
        public static string Пропись(decimal сумма, Валюта валюта)
        {
            string[] единица, дробь;
            РодЧисло род;
            switch (валюта)
            {
                case Валюта.Доллары:
                    единица = new[] { "доллар", "доллара", "долларов" }; дробь = new[] { "цент", "цента", "центов" }; род = РодЧисло.Мужской; break;
                case Валюта.Евро:
                    единица = new[] { "евро", "евро", "евро" }; дробь = new[] { "цент", "цента", "центов" }; род = РодЧисло.Мужской; break;
                case Валюта.Гривны:
                    единица = new[] { "гривна", "гривны", "гривен" }; дробь = new[] { "копейка", "копейки", "копеек" }; род = РодЧисло.Женский; break;
                default:
                    единица = new[] { "рубль", "рубля", "рублей" }; дробь = new[] { "копейка", "копейки", "копеек" }; род = РодЧисло.Мужской; break;
            }
            decimal округлено = Math.Round(Math.Abs(сумма), 2, MidpointRounding.AwayFromZero);
            long целое = (long)Math.Truncate(округлено);
            int сотые = (int)((округлено - целое) * 100);
            string слова = Число.Пропись(целое, род);
            if (сумма < 0 && округлено != 0)
                слова = "минус " + слова;
            слова = char.ToUpper(слова[0]) + слова.Substring(1);
            return string.Format("{0} {1} {2:00} {3}", слова, единица[Число.Форма(целое)], сотые, дробь[Число.Форма(сотые)]);
        }
    }
}
