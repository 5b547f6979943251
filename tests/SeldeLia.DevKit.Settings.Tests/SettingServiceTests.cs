/*
 * Exercises the settings service end to end against a started module. Every update test goes
 * through UpdateAndRead, which records the settings id, runs one update, checks the command result
 * and reads the settings back, so each test only asserts on what was stored. One test checks the
 * seeded defaults instead. The email test also reads the raw BSON to show that the SMTP password
 * is stored encrypted.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Contracts.Dtos.Settings;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Settings.Dtos;
using SeldeLia.DevKit.Settings.Resources;
using SeldeLia.DevKit.Settings.Services;

namespace SeldeLia.DevKit.Settings.Tests;

public class SettingServiceTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own provider and, through
    /// SettingsModule's GUID database name, its own database. Started has already run
    /// UseSettingsModule, so the settings document exists before any test reads it.
    /// </summary>
    private readonly SettingsModule _module = SettingsModule.Started();
    /// <summary>
    /// Each access resolves through a new scope, so two calls can get different service instances
    /// and share state only through the database.
    /// </summary>
    private ISettingService Service => _module.Get<ISettingService>();

    public void Dispose() => _module.Dispose();

    private async Task<GetSettingDto> UpdateAndRead(Func<ISettingService, Task<Result<CommandResult>>> update)
    {
        // The id is taken before the update so the check below can show that the update changed
        // the existing settings document and did not create one with a new id.
        var id = (await Service.GetSetting()).Value.Id;
        var result = await update(Service);
        // Passing result.Error as the message puts the service's error text in the test output
        // when an update fails.
        Assert.True(result.IsSuccess, result.Error);
        Assert.Equal(SettingsResource.Settings_Updated, result.Value.Message);
        Assert.Equal(id, result.Value.Id);
        // Reading again after the command means the assertions see what was persisted, not what
        // the command returned.
        return (await Service.GetSetting()).Value;
    }

    [Fact]
    public async Task GetSetting_gives_the_defaults_for_the_current_culture()
    {
        // The module runs under en-US, so these are the defaults seeded for that culture, such as
        // the USD currency with its dollar sign.
        var result = await Service.GetSetting();

        Assert.True(result.IsSuccess, result.Error);
        Assert.True(result.Value.Identity.EnableRegister);
        Assert.False(result.Value.Email.Enabled);
        Assert.Equal("/payment/success", result.Value.Payment.SuccessUrl);
        Assert.Equal(("USD", "United States Dollar", "$"), (result.Value.Payment.Currency.Code, result.Value.Payment.Currency.Name, result.Value.Payment.Currency.Symbol));
        Assert.Equal(1826, result.Value.Monitoring.LogsDaysRetentionLimit);
        Assert.Equal(12000, result.Value.Tracking.MaxRecordsPerEntity);
        Assert.True(result.Value.AIChatBot.EnableChatBotClient);
    }

    [Fact]
    public async Task UpdateIdentitySetting_stores_what_was_given()
    {
        var setting = await UpdateAndRead(s => s.UpdateIdentitySetting(new UpdateIdentitySettingDto { EnableTwoFactor = true, EnableRegister = false }));

        Assert.True(setting.Identity.EnableTwoFactor);
        Assert.False(setting.Identity.EnableRegister);
    }

    [Fact]
    public async Task UpdateEmailSetting_stores_what_was_given_with_its_secret_encrypted()
    {
        var setting = await UpdateAndRead(s => s.UpdateEmailSetting(Inputs.Email()));

        Assert.True(setting.Email.Enabled);
        Assert.Equal("mailer@example.com", setting.Email.SelfHosted.SmtpUser);
        Assert.Equal("WelcomeTemplate", setting.Email.WelcomeTemplate);
        // This reads the raw document straight from the collection, so the service's decryption is
        // skipped. Single also fails if more than one settings document exists. The password lies
        // under the first Localizations entry, then Email, SelfHosted and SmtpPassword.
        var stored = _module.AppSettings.Find(FilterDefinition<BsonDocument>.Empty).Single()["Localizations"][0]["Email"]["SelfHosted"]["SmtpPassword"].AsString;
        Assert.NotEqual("smtp-password", stored);
        // The stored value must differ from the plain text and still decrypt back to it with the
        // same IEncryptionService singleton that the module registered.
        Assert.Equal("smtp-password", _module.Get<IEncryptionService>().DecryptText(stored));
    }

    [Fact]
    public async Task UpdateSmsSetting_stores_what_was_given()
    {
        var setting = await UpdateAndRead(s => s.UpdateSmsSetting(Inputs.Sms()));

        Assert.True(setting.Sms.Enabled);
        Assert.Equal("AC123", setting.Sms.Twilio.AccountSid);
        Assert.Equal("confirm {PASSWORD}", setting.Sms.MobileConfirmationTemplate);
    }

    [Fact]
    public async Task UpdatePaymentSetting_stores_what_was_given()
    {
        var setting = await UpdateAndRead(s => s.UpdatePaymentSetting(Inputs.Payment()));

        Assert.Equal("/paid", setting.Payment.SuccessUrl);
        Assert.Equal("EUR", setting.Payment.Currency.Code);
        Assert.True(setting.Payment.Stripe.Enabled);
        Assert.Equal(60000m, setting.Payment.Zarinpal.CurrencyToTomanRate);
    }

    [Fact]
    public async Task UpdateMonitoringSetting_stores_what_was_given()
    {
        var setting = await UpdateAndRead(s => s.UpdateMonitoringSetting(new UpdateMonitoringSettingDto { MetricsDaysRetentionLimit = 30, LogsDaysRetentionLimit = 7 }));

        Assert.Equal((30, 7), (setting.Monitoring.MetricsDaysRetentionLimit, setting.Monitoring.LogsDaysRetentionLimit));
    }

    [Fact]
    public async Task UpdateTrackingSetting_stores_what_was_given()
    {
        var setting = await UpdateAndRead(s => s.UpdateTrackingSetting(new UpdateTrackingSettingDto { Enabled = false, DaysRetentionLimit = 90, MaxRecordsPerEntity = 500 }));

        Assert.Equal((false, 90, 500), (setting.Tracking.Enabled, setting.Tracking.DaysRetentionLimit, setting.Tracking.MaxRecordsPerEntity));
    }

    [Fact]
    public async Task UpdateAIChatBotSetting_stores_what_was_given()
    {
        var setting = await UpdateAndRead(s => s.UpdateAIChatBotSetting(new UpdateAIChatBotSettingDto { EnableChatBotClient = false, ShowChatBotWidgetInUserPanel = true }));

        Assert.False(setting.AIChatBot.EnableChatBotClient);
        // The DTO left ShowChatBotWidgetOnWebsite unset, so this asserts the value that flag ends
        // with after the update.
        Assert.False(setting.AIChatBot.ShowChatBotWidgetOnWebsite);
        Assert.True(setting.AIChatBot.ShowChatBotWidgetInUserPanel);
    }
}
