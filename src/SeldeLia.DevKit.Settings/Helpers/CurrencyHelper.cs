/*
 * Holds a fixed, in-memory table of currencies (code, display name, symbol, decimal digits) and
 * resolves a currency code against it, falling back to the first entry when no code matches. The
 * mapping profile uses the lookup to turn the stored currency code on payment settings into a full
 * currency DTO. There is no shared state: every call builds the table again from scratch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SeldeLia.DevKit.Contracts.Dtos.Settings;

namespace SeldeLia.DevKit.Settings.Helpers
{
    public static class CurrencyHelper
    {
        /// <summary>
        /// Matching ignores case, so "eur" and "EUR" both return the Euro entry. An unknown code
        /// such as "XYZ" matches nothing and falls through to the first element. A null code also
        /// falls through, because Equals with a null argument returns false. The table is built
        /// twice on a miss, once for the search and once for the fallback.
        /// </summary>
        public static GetCurrencyDto GetCurrency(string currencyCode)
        {
            return GetCurrencies()
                .FirstOrDefault(c => c.Code.Equals(currencyCode, StringComparison.OrdinalIgnoreCase))
                   ?? GetCurrencies().FirstOrDefault(); // Default to USD if not found
        }

        /// <summary>
        /// Returns a new list on each call, so callers may change the returned objects without
        /// affecting later lookups. Order matters: the first entry is the fallback for GetCurrency,
        /// so reordering the list changes the default. Symbols are not unique: "¥" is used for both
        /// JPY and CNY, and "kr" for SEK, NOK and DKK. Only Code can identify an entry.
        /// DecimalDigits is 0 for JPY, KRW, IDR, IRT and IRR, and 2 for every other entry.
        /// </summary>
        public static IEnumerable<GetCurrencyDto> GetCurrencies()
        {
            return new List<GetCurrencyDto>
            {
                new GetCurrencyDto { Code = "USD", Name = "United States Dollar", Symbol = "$", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "EUR", Name = "Euro", Symbol = "€", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "GBP", Name = "British Pound Sterling", Symbol = "£", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "AUD", Name = "Australian Dollar", Symbol = "A$", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "CAD", Name = "Canadian Dollar", Symbol = "C$", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "JPY", Name = "Japanese Yen", Symbol = "¥", DecimalDigits = 0 },
                new GetCurrencyDto { Code = "CNY", Name = "Chinese Yuan", Symbol = "¥", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "INR", Name = "Indian Rupee", Symbol = "₹", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "SGD", Name = "Singapore Dollar", Symbol = "S$", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "CHF", Name = "Swiss Franc", Symbol = "CHF", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "HKD", Name = "Hong Kong Dollar", Symbol = "HK$", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "NZD", Name = "New Zealand Dollar", Symbol = "NZ$", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "BRL", Name = "Brazilian Real", Symbol = "R$", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "KRW", Name = "South Korean Won", Symbol = "₩", DecimalDigits = 0 },
                new GetCurrencyDto { Code = "SEK", Name = "Swedish Krona", Symbol = "kr", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "NOK", Name = "Norwegian Krone", Symbol = "kr", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "DKK", Name = "Danish Krone", Symbol = "kr", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "MXN", Name = "Mexican Peso", Symbol = "Mex$", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "ZAR", Name = "South African Rand", Symbol = "R", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "RUB", Name = "Russian Ruble", Symbol = "₽", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "TRY", Name = "Turkish Lira", Symbol = "₺", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "THB", Name = "Thai Baht", Symbol = "฿", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "IDR", Name = "Indonesian Rupiah", Symbol = "Rp", DecimalDigits = 0 },
                new GetCurrencyDto { Code = "PHP", Name = "Philippine Peso", Symbol = "₱", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "PLN", Name = "Polish Zloty", Symbol = "zł", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "ILS", Name = "Israeli New Shekel", Symbol = "₪", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "AED", Name = "United Arab Emirates Dirham", Symbol = "د.إ", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "SAR", Name = "Saudi Riyal", Symbol = "﷼", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "HUF", Name = "Hungarian Forint", Symbol = "Ft", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "CZK", Name = "Czech Koruna", Symbol = "Kč", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "MYR", Name = "Malaysian Ringgit", Symbol = "RM", DecimalDigits = 2 },
                new GetCurrencyDto { Code = "IRT", Name = "Iranian Toman", Symbol = "تومان", DecimalDigits = 0 },
                new GetCurrencyDto { Code = "IRR", Name = "Iranian Rial", Symbol = "ریال", DecimalDigits = 0 },
            };
        }
    }
}
