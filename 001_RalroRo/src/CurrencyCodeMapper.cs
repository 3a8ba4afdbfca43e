using System.Collections.Generic;
using UnityEngine;

public static class CurrencyCodeMapper {
    /// <summary>
    /// Index 0 puts the symbol first, 1 puts the value first, 2 puts the symbol then a space, and 3
    /// puts the value, a space, then the symbol.
    /// </summary>
    private static string[] patternStrings = new string[4] {
            "{1}{0}",
            "{0}{1}",
            "{1} {0}",
            "{0} {1}"
    };

    /// <summary>
    /// This maps a currency code to an index into patternStrings. Codes without an entry fall back
    /// to pattern 3.
    /// </summary>
    public static Dictionary<string, int> CurrencyPatterns = new Dictionary<string, int>	{
        {"AED", 2},
        {"ALL", 0},
        {"AMD", 3},
        {"ARS", 0},
        {"AUD", 0},
        {"BGN", 3},
        {"BHD", 2},
        {"BOB", 0},
        {"BRL", 0},
        {"BYR", 0},
        {"CAD", 3},
        {"CHF", 2},
        {"CLP", 0},
        {"CNY", 0},
        {"COP", 0},
        {"CRC", 0},
        {"CZK", 3},
        {"DKK", 2},
        {"DOP", 0},
        {"DZD", 2},
        {"EEK", 3},
        {"EGP", 2},
        {"EUR", 3},
        {"GBP", 0},
        {"GEL", 0},
        {"GTQ", 0},
        {"HKD", 0},
        {"HNL", 0},
        {"HRK", 2},
        {"HUF", 3},
        {"IDR", 0},
        {"ILS", 3},
        {"INR", 2},
        {"IQD", 2},
        {"IRR", 3},
        {"ISK", 3},
        {"JOD", 2},
        {"JPY", 0},
        {"KES", 0},
        {"KRW", 0},
        {"KWD", 2},
        {"LBP", 2},
        {"LTL", 3},
        {"LVL", 3},
        {"LYD", 2},
        {"MAD", 2},
        {"MKD", 2},
        {"MOP", 0},
        {"MXN", 0},
        {"NIO", 0},
        {"NOK", 3},
        {"NZD", 0},
        {"OMR", 2},
        {"PAB", 0},
        {"PEN", 0},
        {"PHP", 0},
        {"PLN", 3},
        {"PYG", 2},
        {"QAR", 0},
        {"SAR", 0},
        {"SEK", 3},
        {"SGD", 0},
        {"SYP", 0},
        {"THB", 0},
        {"TND", 0},
        {"TTD", 0},
        {"TWD", 0},
        {"UAH", 3},
        {"USD", 0},
        {"UYU", 2},
        {"VND", 3},
        {"YER", 0},
        {"ZAR", 0}
    };

    /// <summary>
    /// Several symbols already end with a space or carry a right-to-left mark, and that spacing is
    /// kept as it is.
    /// </summary>
    public static Dictionary<string, string> Currencies = new Dictionary<string, string>	{
        {"AED", "د.إ.\u200F"},
        {"AFN", "؋ "},
        {"ALL", "Lek"},
        {"AMD", "դր."},
        {"ARS", "$"},
        {"AUD", "$"},
        {"AZN", "man."},
        {"BAM", "KM"},
        {"BDT", "৳"},
        {"BGN", "лв."},
        {"BHD", "د.ب.\u200F "},
        {"BND", "$"},
        {"BOB", "$b"},
        {"BRL", "R$"},
        {"BYR", "р."},
        {"BZD", "BZ$"},
        {"CAD", "$"},
        {"CHF", "fr."},
        {"CLP", "$"},
        {"CNY", "¥"},
        {"COP", "$"},
        {"CRC", "₡"},
        {"CSD", "Din."},
        {"CZK", "Kč"},
        {"DKK", "kr."},
        {"DOP", "RD$"},
        {"DZD", "DZD"},
        {"EEK", "kr"},
        {"EGP", "ج.م.\u200F "},
        {"ETB", "ETB"},
        {"EUR", "€"},
        {"GBP", "£"},
        {"GEL", "Lari"},
        {"GTQ", "Q"},
        {"HKD", "HK$"},
        {"HNL", "L."},
        {"HRK", "kn"},
        {"HUF", "Ft"},
        {"IDR", "Rp"},
        {"ILS", "₪"},
        {"INR", "रु"},
        {"IQD", "د.ع.\u200F "},
        {"IRR", "ريال "},
        {"ISK", "kr."},
        {"JMD", "J$"},
        {"JOD", "د.ا.\u200F "},
        {"JPY", "¥"},
        {"KES", "S"},
        {"KGS", "сом"},
        {"KHR", "៛"},
        {"KRW", "₩"},
        {"KWD", "د.ك.\u200F "},
        {"KZT", "Т"},
        {"LAK", "₭"},
        {"LBP", "ل.ل.\u200F "},
        {"LKR", "රු."},
        {"LTL", "Lt"},
        {"LVL", "Ls"},
        {"LYD", "د.ل.\u200F "},
        {"MAD", "د.م.\u200F "},
        {"MKD", "ден."},
        {"MNT", "₮"},
        {"MOP", "MOP"},
        {"MVR", "ރ."},
        {"MXN", "$"},
        {"MYR", "RM"},
        {"NIO", "N"},
        {"NOK", "kr"},
        {"NPR", "रु"},
        {"NZD", "$"},
        {"OMR", "ر.ع.\u200F "},
        {"PAB", "B/."},
        {"PEN", "S/."},
        {"PHP", "PhP"},
        {"PKR", "Rs"},
        {"PLN", "zł"},
        {"PYG", "Gs"},
        {"QAR", "ر.ق.\u200F "},
        {"RON", "lei"},
        {"RSD", "Din."},
        {"RUB", "р."},
        {"RWF", "RWF"},
        {"SAR", "ر.س.\u200F "},
        {"SEK", "kr"},
        {"SGD", "$"},
        {"SYP", "ل.س.\u200F "},
        {"THB", "฿"},
        {"TJS", "т.р."},
        {"TMT", "m."},
        {"TND", "د.ت.\u200F "},
        {"TRY", "TL"},
        {"TTD", "TT$"},
        {"TWD", "NT$"},
        {"UAH", "₴"},
        {"USD", "$"},
        {"UYU", "$U"},
        {"UZS", "so'm"},
        {"VEF", "Bs. F."},
        {"VND", "₫"},
        {"XOF", "XOF"},
        {"YER", "ر.ي.\u200F "},
        {"ZAR", "R"},
        {"ZWL", "Z$"}
    };

    public static string GetFormattedValue(string countrycode, float value) {
        // A code with a symbol is formatted by its pattern. An unknown code is shown after the
        // number as the code itself.
        if (Currencies.ContainsKey(countrycode)) {
            string symbol = Currencies[countrycode];
            int pattern = 3;

            // TryGetValue sets pattern to 0 on a miss, so it has to be set back to 3. For example,
            // "EUR" with 3 becomes "1,234.50 €", and "USD" with 0 becomes "$1,234.50".
            if (!CurrencyPatterns.TryGetValue(countrycode, out pattern)) {
                pattern = 3;
            }

            return string.Format(
                patternStrings[pattern],
                value.ToString("N"),
                symbol
            );
        }
        else
        {
            return value.ToString("N") + " " + countrycode;
        }
    }
}
