/*
 * Drives ISettingService's update rules through a started SettingsModule. Each broken rule must
 * fail with its exact message and store nothing, and disabled email and SMS skip their checks.
 * Stored secrets that are sent back unchanged are kept. Reads and writes follow
 * CultureInfo.CurrentUICulture to a localization. Expected messages are built by formatting
 * CoreResource texts with SettingsResource field names, because the service's errors must match
 * them character for character.
 */
using System.Globalization;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Settings.Dtos;
using SeldeLia.DevKit.Settings.Resources;
using SeldeLia.DevKit.Settings.Services;

namespace SeldeLia.DevKit.Settings.Tests;

public class SettingRuleTests
{
    /// <summary>
    /// With CoreResource.Required, a field name F gives "F is required."
    /// </summary>
    private static string Required(string field) => string.Format(CoreResource.Required, field);
    /// <summary>
    /// Fills both placeholders of Min_Range_Error, giving "F must be at least 1." for a field name
    /// F.
    /// </summary>
    private static string AtLeastOne(string field) => string.Format(CoreResource.Min_Range_Error, field, 1);

    /// <summary>
    /// Changes the input in place and returns the same object, so a field can be altered inside an
    /// expression such as the lambdas below.
    /// </summary>
    private static T With<T>(T input, Action<T> change)
    {
        change(input);
        return input;
    }

    /// <summary>
    /// Each entry pairs an update call with its expected error and builds its input from Inputs on
    /// every call, so no two cases share an object. The cases fix these boundaries: 12001 tracking
    /// records fails with the 12000 maximum, and port 65536 fails. A blank " " Mailgun domain and a
    /// Zarinpal rate of 0 count as missing. The SendGrid and Mailgun cases pass their provider so
    /// that provider's own checks run.
    /// </summary>
    private static readonly Dictionary<string, (Func<ISettingService, Task<Result<CommandResult>>> Update, string Message)> BrokenRules = new()
    {
        ["metrics retention below 1"] = (s => s.UpdateMonitoringSetting(new UpdateMonitoringSettingDto { MetricsDaysRetentionLimit = 0, LogsDaysRetentionLimit = 1 }), AtLeastOne(SettingsResource.MetricsDaysRetentionLimit)),
        ["logs retention below 1"] = (s => s.UpdateMonitoringSetting(new UpdateMonitoringSettingDto { MetricsDaysRetentionLimit = 1, LogsDaysRetentionLimit = 0 }), AtLeastOne(SettingsResource.LogsDaysRetentionLimit)),
        ["tracking records above 12000"] = (s => s.UpdateTrackingSetting(new UpdateTrackingSettingDto { DaysRetentionLimit = 1, MaxRecordsPerEntity = 12001 }), string.Format(CoreResource.Max_Range_Error, SettingsResource.MaxRecordsPerEntity, 12000)),
        ["tracking records below 1"] = (s => s.UpdateTrackingSetting(new UpdateTrackingSettingDto { DaysRetentionLimit = 1, MaxRecordsPerEntity = 0 }), AtLeastOne(SettingsResource.MaxRecordsPerEntity)),
        ["tracking retention below 1"] = (s => s.UpdateTrackingSetting(new UpdateTrackingSettingDto { DaysRetentionLimit = 0, MaxRecordsPerEntity = 1 }), AtLeastOne(SettingsResource.DaysRetentionLimit)),
        ["SMTP user not an email"] = (s => s.UpdateEmailSetting(With(Inputs.Email(), i => i.SelfHostedSmtpUser = "mailer")), string.Format(CoreResource.Invalid, SettingsResource.SmtpUser)),
        ["SMTP port outside 1 to 65535"] = (s => s.UpdateEmailSetting(With(Inputs.Email(), i => i.SelfHostedSmtpPort = 65536)), CoreResource.Port_Is_Invalid),
        ["SendGrid from-email not an email"] = (s => s.UpdateEmailSetting(With(Inputs.Email(EmailProvider.SendGrid), i => i.SendGridFromEmail = "mailer")), string.Format(CoreResource.Invalid, SettingsResource.FromEmail)),
        ["Mailgun without a domain"] = (s => s.UpdateEmailSetting(With(Inputs.Email(EmailProvider.Mailgun), i => i.MailgunDomain = " ")), Required(SettingsResource.Domain)),
        ["email subject missing"] = (s => s.UpdateEmailSetting(With(Inputs.Email(), i => i.ResetPasswordSubject = null)), Required(SettingsResource.ResetPasswordSubject)),
        ["email template missing"] = (s => s.UpdateEmailSetting(With(Inputs.Email(), i => i.SubscriptionAutoRenewalFailedTemplate = "")), Required(SettingsResource.SubscriptionAutoRenewalFailedTemplate)),
        ["Twilio field missing"] = (s => s.UpdateSmsSetting(With(Inputs.Sms(), i => i.TwilioFromPhoneNumber = null)), Required(SettingsResource.FromPhoneNumber)),
        ["SMS template missing"] = (s => s.UpdateSmsSetting(With(Inputs.Sms(), i => i.TwoFactorTemplate = null)), Required(SettingsResource.TwoFactorTemplate)),
        ["Stripe enabled without a key"] = (s => s.UpdatePaymentSetting(With(Inputs.Payment(), i => i.StripeSecretKey = null)), Required(SettingsResource.SecretKey)),
        ["Zarinpal enabled without a merchant id"] = (s => s.UpdatePaymentSetting(With(Inputs.Payment(), i => i.ZarinpalMerchantId = null)), Required(SettingsResource.MerchantId)),
        ["Zarinpal rate of 0"] = (s => s.UpdatePaymentSetting(With(Inputs.Payment(), i => i.ZarinpalCurrencyToTomanRate = 0)), Required(SettingsResource.CurrencyToTomanRate)),
        ["success URL empty"] = (s => s.UpdatePaymentSetting(With(Inputs.Payment(), i => i.SuccessUrl = "")), Required(SettingsResource.SuccessUrl)),
        ["cancel URL empty"] = (s => s.UpdatePaymentSetting(With(Inputs.Payment(), i => i.CancelUrl = "")), Required(SettingsResource.CancelUrl)),
    };

    /// <summary>
    /// Each key becomes one theory case, and the test looks the rule up again by that key.
    /// </summary>
    public static TheoryData<string> BrokenRuleNames => [.. BrokenRules.Keys];

    [Theory]
    [MemberData(nameof(BrokenRuleNames))]
    public async Task A_broken_rule_fails_the_update_with_its_message_and_stores_nothing(string rule)
    {
        using var module = SettingsModule.Started();
        var service = module.Get<ISettingService>();

        var result = await BrokenRules[rule].Update(service);

        Assert.False(result.IsSuccess);
        Assert.Equal(BrokenRules[rule].Message, result.Error);
        // A Version still at 0 after the call is how the test sees that the failed update stored
        // nothing.
        Assert.Equal(0, (await service.GetSetting()).Value.Version);
    }

    [Fact]
    public async Task Email_and_sms_that_are_not_enabled_are_stored_without_their_checks()
    {
        using var module = SettingsModule.Started();
        var service = module.Get<ISettingService>();

        // Disabled, yet with an SMTP user that is no email address and a null subject, both of
        // which fail the rules when enabled.
        var email = await service.UpdateEmailSetting(With(Inputs.Email(), i => { i.Enabled = false; i.SelfHostedSmtpUser = "mailer"; i.WelcomeSubject = null; }));
        // A null Twilio sid fails the SMS rules only when SMS is enabled.
        var sms = await service.UpdateSmsSetting(With(Inputs.Sms(), i => { i.Enabled = false; i.TwilioAccountSid = null; }));

        Assert.True(email.IsSuccess && sms.IsSuccess, email.Error ?? sms.Error);
        var setting = (await service.GetSetting()).Value;
        // The invalid values come back as sent, so disabled sections are stored unchecked.
        Assert.Equal("mailer", setting.Email.SelfHosted.SmtpUser);
        Assert.Null(setting.Sms.Twilio.AccountSid);
    }

    [Fact]
    public async Task A_secret_sent_back_as_stored_is_kept_and_a_new_one_replaces_it()
    {
        using var module = SettingsModule.Started();
        var service = module.Get<ISettingService>();
        var encryption = module.Get<IEncryptionService>();
        // Reads the seven secrets as GetSetting returns them, which is the encrypted form that the
        // asserts below decrypt; their order matches the indices Update uses.
        async Task<string[]> StoredSecrets()
        {
            var setting = (await service.GetSetting()).Value;
            return [setting.Email.SelfHosted.SmtpPassword, setting.Email.SendGrid.ApiKey, setting.Email.Mailgun.ApiKey, setting.Sms.Twilio.AuthToken,
                setting.Payment.Stripe.SecretKey, setting.Payment.Stripe.PublishableKey, setting.Payment.Zarinpal.MerchantId];
        }
        // Sends secrets 0 to 2 with the email input, 3 with SMS and 4 to 6 with payment; every
        // other field comes from Inputs.
        async Task Update(string[] secrets)
        {
            await service.UpdateEmailSetting(With(Inputs.Email(), i => (i.SelfHostedSmtpPassword, i.SendGridApiKey, i.MailgunApiKey) = (secrets[0], secrets[1], secrets[2])));
            await service.UpdateSmsSetting(With(Inputs.Sms(), i => i.TwilioAuthToken = secrets[3]));
            await service.UpdatePaymentSetting(With(Inputs.Payment(), i => (i.StripeSecretKey, i.StripePublishableKey, i.ZarinpalMerchantId) = (secrets[4], secrets[5], secrets[6])));
        }
        string[] first = ["smtp", "sendgrid", "mailgun", "twilio", "stripe-secret", "stripe-publishable", "zarinpal"];
        await Update(first);

        // Sending back the values just read must leave them as they are: they still decrypt to the
        // first plain secrets, so stored cipher text is not encrypted again.
        await Update(await StoredSecrets());
        Assert.Equal(first, (await StoredSecrets()).Select(encryption.DecryptText));

        // New secrets such as "smtp-2" replace the stored ones.
        string[] second = [.. first.Select(secret => secret + "-2")];
        await Update(second);
        Assert.Equal(second, (await StoredSecrets()).Select(encryption.DecryptText));

        // The send-back is repeated under fr-FR and must keep the secrets too.
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        await Update(await StoredSecrets());
        Assert.Equal(second, (await StoredSecrets()).Select(encryption.DecryptText));
    }

    [Fact]
    public async Task An_update_under_a_new_culture_adds_its_localization_from_the_default_one()
    {
        using var module = SettingsModule.Started("en-US");
        var service = module.Get<ISettingService>();
        await service.UpdateSmsSetting(Inputs.Sms());

        // Only identity is updated under fr-FR, yet the fr-FR read still holds the Twilio sid
        // stored before the switch, so the new localization takes its other values from an
        // existing one; the en-US read keeps EnableTwoFactor false.
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        await service.UpdateIdentitySetting(new UpdateIdentitySettingDto { EnableTwoFactor = true });
        var french = (await service.GetSetting()).Value;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        var english = (await service.GetSetting()).Value;

        Assert.True(french.Identity.EnableTwoFactor);
        Assert.Equal("AC123", french.Sms.Twilio.AccountSid);
        Assert.False(english.Identity.EnableTwoFactor);
        Assert.True(english.Identity.EnableRegister);
    }

    [Fact]
    public async Task A_read_under_a_culture_without_localization_falls_back_to_the_default_then_the_first()
    {
        using var module = SettingsModule.Started("fr-FR");
        var service = module.Get<ISettingService>();
        // Switches CurrentUICulture, updates EnableTwoFactor when a value is given, then reads it
        // back under that culture.
        async Task<bool> TwoFactorUnder(string culture, bool? update = null)
        {
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            if (update is bool enableTwoFactor)
            {
                await service.UpdateIdentitySetting(new UpdateIdentitySettingDto { EnableTwoFactor = enableTwoFactor });
            }

            return (await service.GetSetting()).Value.Identity.EnableTwoFactor;
        }

        // After only it-IT is set to true, de-DE still reads false, so its fallback is not it-IT.
        await TwoFactorUnder("it-IT", update: true);
        Assert.False(await TwoFactorUnder("de-DE"));

        // Once en-US is true, de-DE reads true, so its fallback follows en-US.
        await TwoFactorUnder("en-US", update: true);
        Assert.True(await TwoFactorUnder("de-DE"));
    }

    [Fact]
    public async Task Without_settings_GetSetting_and_an_update_fail_with_Setting_Not_Found()
    {
        // Unlike in the other tests, the module is not Started, and both calls below must return a
        // Setting_Not_Found failure rather than throw.
        using var module = new SettingsModule();
        var service = module.Get<ISettingService>();

        var read = await service.GetSetting();
        var update = await service.UpdateTrackingSetting(new UpdateTrackingSettingDto { DaysRetentionLimit = 1, MaxRecordsPerEntity = 1 });

        Assert.Equal((false, SettingsResource.Setting_Not_Found), (read.IsSuccess, read.Error));
        Assert.Equal((false, SettingsResource.Setting_Not_Found), (update.IsSuccess, update.Error));
    }
}
