/*
 * Returns a new update input on each call, so SettingRuleTests can change one field through its
 * With helper without the change reaching another case. Email fills the fields of every provider,
 * SMS fills the Twilio fields and three templates, and Payment enables both Stripe and Zarinpal
 * with their keys.
 */
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Settings.Dtos;

namespace SeldeLia.DevKit.Settings.Tests;

// Inputs that every rule accepts, for the tests to change one field at a time.
internal static class Inputs
{
    /// <summary>
    /// With all three providers' fields filled, only the provider argument differs between the
    /// SelfHosted, SendGrid and Mailgun variants.
    /// </summary>
    public static UpdateEmailSettingDto Email(EmailProvider provider = EmailProvider.SelfHosted)
    {
        var input = new UpdateEmailSettingDto
        {
            Enabled = true,
            EmailProvider = provider,
            SelfHostedFromName = "DevKit",
            SelfHostedSmtpServer = "smtp.example.com",
            SelfHostedSmtpPort = 587,
            SelfHostedSmtpUser = "mailer@example.com",
            SelfHostedSmtpPassword = "smtp-password",
            SendGridFromEmail = "mailer@example.com",
            SendGridFromName = "DevKit",
            SendGridApiKey = "sendgrid-key",
            MailgunFromEmail = "mailer@example.com",
            MailgunFromName = "DevKit",
            MailgunApiKey = "mailgun-key",
            MailgunDomain = "mg.example.com"
        };
        // Each subject and template property gets its own name as its text, e.g. WelcomeSubject =
        // "WelcomeSubject", so none is empty without listing them one by one.
        foreach (var property in typeof(UpdateEmailSettingDto).GetProperties().Where(p => p.Name.EndsWith("Subject") || p.Name.EndsWith("Template")))
        {
            property.SetValue(input, property.Name);
        }

        return input;
    }

    public static UpdateSmsSettingDto Sms() => new()
    {
        Enabled = true,
        SmsProvider = SmsProvider.Twilio,
        TwilioAccountSid = "AC123",
        TwilioAuthToken = "twilio-token",
        TwilioFromPhoneNumber = "+15550100",
        ResetPasswordTemplate = "reset {PASSWORD}",
        MobileConfirmationTemplate = "confirm {PASSWORD}",
        TwoFactorTemplate = "code {PASSWORD}"
    };

    /// <summary>
    /// The rate of 60000 is non-zero; SettingRuleTests shows that a rate of 0 is rejected as
    /// missing.
    /// </summary>
    public static UpdatePaymentSettingDto Payment() => new()
    {
        SuccessUrl = "/paid",
        CancelUrl = "/cancelled",
        StripeEnabled = true,
        StripeSecretKey = "stripe-secret",
        StripePublishableKey = "stripe-publishable",
        ZarinpalEnabled = true,
        ZarinpalMerchantId = "zarinpal-merchant",
        ZarinpalSandbox = true,
        ZarinpalCurrencyToTomanRate = 60000m,
        Currency = "EUR"
    };
}
