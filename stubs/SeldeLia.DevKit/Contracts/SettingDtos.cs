// Stand-in for the SeldeLia DevKit framework: the settings as other modules see them.
using SeldeLia.DevKit.Contracts.Domain;

namespace SeldeLia.DevKit.Contracts.Dtos.Settings;

public class GetSettingDto
{
    public Guid Id { get; set; }
    public int Version { get; set; }
    public GetIdentitySettingDto Identity { get; set; }
    public GetEmailSettingDto Email { get; set; }
    public GetSmsSettingDto Sms { get; set; }
    public GetPaymentSettingDto Payment { get; set; }
    public GetAIChatBotSettingDto AIChatBot { get; set; }
    public GetMonitoringSettingDto Monitoring { get; set; }
    public GetTrackingSettingDto Tracking { get; set; }
}

public class GetIdentitySettingDto
{
    public bool EnableTwoFactor { get; set; }
    public bool EnableMobileConfirmation { get; set; }
    public bool EnableEmailConfirmation { get; set; }
    public bool ForceEmailConfirmationOnRegister { get; set; }
    public bool EnableExternalLogin { get; set; }
    public bool EnableRegister { get; set; }
    public bool ShowLogo { get; set; }
    public bool ShowAppName { get; set; }
    public bool SendWelcomeEmailOnRegister { get; set; }
}

public class GetEmailSettingDto
{
    public bool Enabled { get; set; }
    public EmailProvider EmailProvider { get; set; }
    public GetSelfHostedEmailSettingDto SelfHosted { get; set; }
    public GetSendGridEmailSettingDto SendGrid { get; set; }
    public GetMailgunEmailSettingDto Mailgun { get; set; }
    public string ResetPasswordSubject { get; set; }
    public string ResetPasswordTemplate { get; set; }
    public string EmailConfirmationSubject { get; set; }
    public string EmailConfirmationTemplate { get; set; }
    public string TwoFactorSubject { get; set; }
    public string TwoFactorTemplate { get; set; }
    public string WelcomeSubject { get; set; }
    public string WelcomeTemplate { get; set; }
    public string OrderConfirmationSubject { get; set; }
    public string OrderConfirmationTemplate { get; set; }
    public string SubscriptionConfirmationSubject { get; set; }
    public string SubscriptionConfirmationTemplate { get; set; }
    public string SubscriptionRenewalSubject { get; set; }
    public string SubscriptionRenewalTemplate { get; set; }
    public string SubscriptionRenewalReminderSubject { get; set; }
    public string SubscriptionRenewalReminderTemplate { get; set; }
    public string SubscriptionAutoRenewalReminderSubject { get; set; }
    public string SubscriptionAutoRenewalReminderTemplate { get; set; }
    public string SubscriptionGracePeriodReminderSubject { get; set; }
    public string SubscriptionGracePeriodReminderTemplate { get; set; }
    public string SubscriptionAutoRenewalFailedSubject { get; set; }
    public string SubscriptionAutoRenewalFailedTemplate { get; set; }
}

public class GetSelfHostedEmailSettingDto
{
    public string FromName { get; set; }
    public string SmtpServer { get; set; }
    public int SmtpPort { get; set; }
    public string SmtpUser { get; set; }
    public string SmtpPassword { get; set; }
    public bool EnableSsl { get; set; }
}

public class GetSendGridEmailSettingDto
{
    public string FromEmail { get; set; }
    public string FromName { get; set; }
    public string ApiKey { get; set; }
}

public class GetMailgunEmailSettingDto
{
    public string FromEmail { get; set; }
    public string FromName { get; set; }
    public string Domain { get; set; }
    public string ApiKey { get; set; }
}

public class GetSmsSettingDto
{
    public bool Enabled { get; set; }
    public SmsProvider SmsProvider { get; set; }
    public GetTwilioSettingDto Twilio { get; set; }
    public string ResetPasswordTemplate { get; set; }
    public string MobileConfirmationTemplate { get; set; }
    public string TwoFactorTemplate { get; set; }
}

public class GetTwilioSettingDto
{
    public string AccountSid { get; set; }
    public string AuthToken { get; set; }
    public string FromPhoneNumber { get; set; }
}

public class GetPaymentSettingDto
{
    public GetCurrencyDto Currency { get; set; }
    public string SuccessUrl { get; set; }
    public string CancelUrl { get; set; }
    public GetStripePaymentSettingDto Stripe { get; set; }
    public GetZarinpalPaymentSettingDto Zarinpal { get; set; }
}

public class GetCurrencyDto
{
    public string Code { get; set; }
    public string Name { get; set; }
    public string Symbol { get; set; }
    public int DecimalDigits { get; set; }
}

public class GetStripePaymentSettingDto
{
    public string SecretKey { get; set; }
    public string PublishableKey { get; set; }
    public bool Enabled { get; set; }
}

public class GetZarinpalPaymentSettingDto
{
    public string MerchantId { get; set; }
    public bool Enabled { get; set; }
    public bool Sandbox { get; set; }
    public decimal CurrencyToTomanRate { get; set; }
}

public class GetAIChatBotSettingDto
{
    public bool EnableChatBotClient { get; set; }
    public bool ShowChatBotWidgetOnWebsite { get; set; }
    public bool ShowChatBotWidgetInUserPanel { get; set; }
}

public class GetMonitoringSettingDto
{
    public int MetricsDaysRetentionLimit { get; set; }
    public int LogsDaysRetentionLimit { get; set; }
}

public class GetTrackingSettingDto
{
    public bool Enabled { get; set; }
    public int DaysRetentionLimit { get; set; }
    public int MaxRecordsPerEntity { get; set; }
}
