/*
 * Tests the Settings helpers: CurrencyHelper's list and lookup by code, and the SMS templates
 * built from localized text. Only the template test builds a SettingsModule, to resolve an
 * IStringLocalizer<SettingsResource> from it.
 */
using Microsoft.Extensions.Localization;
using SeldeLia.DevKit.Settings.Helpers;
using SeldeLia.DevKit.Settings.Resources;

namespace SeldeLia.DevKit.Settings.Tests;

public class HelperTests
{
    [Fact]
    public void CurrencyHelper_lists_the_currencies_and_finds_one_by_its_code()
    {
        var currencies = CurrencyHelper.GetCurrencies().ToList();

        // A duplicated code would make the distinct count smaller than the list's count.
        Assert.Equal(currencies.Count, currencies.Select(c => c.Code).Distinct().Count());
        var yen = CurrencyHelper.GetCurrency("JPY");
        Assert.Equal(("Japanese Yen", "¥", 0), (yen.Name, yen.Symbol, yen.DecimalDigits));
    }

    /// <summary>
    /// "eur" resolves to EUR, so matching ignores case, and the unknown "XYZ" gets USD.
    /// </summary>
    [Theory]
    [InlineData("eur", "EUR")]
    [InlineData("XYZ", "USD")]
    public void CurrencyHelper_matches_a_code_whatever_its_case_and_falls_back_to_USD(string code, string expected)
        => Assert.Equal(expected, CurrencyHelper.GetCurrency(code).Code);

    [Fact]
    public void SmsTemplates_hold_their_resource_text_and_placeholders()
    {
        using var module = new SettingsModule();
        var localizer = module.Get<IStringLocalizer<SettingsResource>>();

        // Doubled braces in the interpolated string are literal braces, so each template reads as
        // resource text, ": {PASSWORD}", a newline and "{APPLICATION_NAME}".
        Assert.Equal($"{SettingsResource.SMS_RESET_PASSWORD}: {{PASSWORD}}\n{{APPLICATION_NAME}}", SmsTemplates.GetResetPasswordTemplate(localizer));
        Assert.Equal($"{SettingsResource.SMS_MOBILE_CONFIRMATION}: {{PASSWORD}}\n{{APPLICATION_NAME}}", SmsTemplates.GetMobileConfirmationTemplate(localizer));
        Assert.Equal($"{SettingsResource.SMS_TWOFACTOR}: {{PASSWORD}}\n{{APPLICATION_NAME}}", SmsTemplates.GetTwoFactorTemplate(localizer));
    }
}
