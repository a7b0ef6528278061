// Missing project type written from its callers (parts 013 and 081): an integer written out in Russian words.
using System.Collections.Generic;

namespace Dravodor.Formatters.СуммаПрописью
{
    public static class Число
    {
        static readonly string[] единицы = { "", "один", "два", "три", "четыре", "пять", "шесть", "семь", "восемь", "девять",
            "десять", "одиннадцать", "двенадцать", "тринадцать", "четырнадцать", "пятнадцать", "шестнадцать", "семнадцать",
            "восемнадцать", "девятнадцать" };
        static readonly string[] десятки = { "", "", "двадцать", "тридцать", "сорок", "пятьдесят", "шестьдесят", "семьдесят",
            "восемьдесят", "девяносто" };
        static readonly string[] сотни = { "", "сто", "двести", "триста", "четыреста", "пятьсот", "шестьсот", "семьсот",
            "восемьсот", "девятьсот" };
        // Forms for 1, 2-4 and 5+ of each power of a thousand, with the gender its count agrees with.
        static readonly string[,] разряды = {
            { "тысяча", "тысячи", "тысяч" },
            { "миллион", "миллиона", "миллионов" },
            { "миллиард", "миллиарда", "миллиардов" },
            { "триллион", "триллиона", "триллионов" },
            { "квадриллион", "квадриллиона", "квадриллионов" },
            { "квинтиллион", "квинтиллиона", "квинтиллионов" } };

        public static string Пропись(int число, РодЧисло род)
        {
            return Пропись((long)число, род);
        }

        public static string Пропись(long число, РодЧисло род)
        {
            if (число == 0)
                return "ноль";
            var слова = new List<string>();
            if (число < 0)
                слова.Add("минус");
            ulong остаток = число < 0 ? (ulong)(-(число + 1)) + 1 : (ulong)число;
            var тройки = new List<int>();
            for (; остаток > 0; остаток /= 1000)
                тройки.Add((int)(остаток % 1000));
            for (int i = тройки.Count - 1; i >= 0; i--)
            {
                int тройка = тройки[i];
                if (тройка == 0)
                    continue;
                РодЧисло родТройки = i == 0 ? род : (i == 1 ? РодЧисло.Женский : РодЧисло.Мужской);
                Тройка(тройка, родТройки, слова);
                if (i > 0)
                    слова.Add(разряды[i - 1, Форма(тройка)]);
            }
            return string.Join(" ", слова);
        }

        /// <summary>Index of the word form (1 / 2-4 / 5+) that goes with the number.</summary>
        internal static int Форма(long число)
        {
            long n = число % 100;
            if (n >= 11 && n <= 19)
                return 2;
            switch (n % 10)
            {
                case 1: return 0;
                case 2: case 3: case 4: return 1;
                default: return 2;
            }
        }

        static void Тройка(int тройка, РодЧисло род, List<string> слова)
        {
            if (тройка / 100 > 0)
                слова.Add(сотни[тройка / 100]);
            int n = тройка % 100;
            if (n >= 20)
            {
                слова.Add(десятки[n / 10]);
                n %= 10;
            }
            if (n == 0)
                return;
            if (n == 1 && род != РодЧисло.Мужской)
                слова.Add(род == РодЧисло.Женский ? "одна" : "одно");
            else if (n == 2 && род == РодЧисло.Женский)
                слова.Add("две");
            else
                слова.Add(единицы[n]);
        }
    }
}
