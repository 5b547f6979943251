/*
 * Carries one update of the email settings as an immutable command: every value comes in through
 * the primary constructor and is exposed through a get-only property, so nothing changes after
 * construction. It holds the on/off switch and provider choice, the sender and credential fields
 * for three providers side by side (Mailgun, self-hosted SMTP and SendGrid), and eleven
 * subject/template pairs for the messages the application sends. No property here checks its
 * value, so null or empty strings and any port number pass through this type unchanged.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Attributes;

namespace SeldeLia.DevKit.Settings.UseCases.UpdateEmailSetting;

/// <summary>
/// Derives from BaseCommand like the other settings requests. The parameters are positional and
/// many neighbours share the string type, so swapping two of them, such as a subject and its
/// template, still compiles and silently moves values between properties.
/// </summary>
internal class UpdateEmailSettingRequest(bool enabled
    , EmailProvider emailProvider
    , string mailgunFromEmail
    , string mailgunFromName
    , string mailgunApiKey
    , string mailgunDomain
    , string selfHostedFromName
    , string selfHostedSmtpServer
    , int selfHostedSmtpPort
    , string selfHostedSmtpUser
    , string selfHostedSmtpPassword
    , bool selfHostedEnableSsl
    , string sendGridFromEmail
    , string sendGridFromName
    , string sendGridApiKey
    , string resetPasswordSubject
    , string resetPasswordTemplate
    , string emailConfirmationSubject
    , string emailConfirmationTemplate
    , string twoFactorSubject
    , string twoFactorTemplate
    , string welcomeSubject
    , string welcomeTemplate
    , string orderConfirmationSubject
    , string orderConfirmationTemplate
    , string subscriptionConfirmationSubject
    , string subscriptionConfirmationTemplate
    , string subscriptionRenewalSubject
    , string subscriptionRenewalTemplate
    , string subscriptionRenewalReminderSubject
    , string subscriptionRenewalReminderTemplate
    , string subscriptionAutoRenewalReminderSubject
    , string subscriptionAutoRenewalReminderTemplate
    , string subscriptionGracePeriodReminderSubject
    , string subscriptionGracePeriodReminderTemplate
    , string subscriptionAutoRenewalFailedSubject
    , string subscriptionAutoRenewalFailedTemplate) : BaseCommand
{
    public bool Enabled { get; } = enabled;
    /// <summary>
    /// EmailProvider is carried next to the fields of all three providers; this type neither clears
    /// nor requires the fields of the providers that are not selected.
    /// </summary>
    public EmailProvider EmailProvider { get; } = emailProvider;

    public string MailgunFromEmail { get; } = mailgunFromEmail;

    public string MailgunFromName { get; } = mailgunFromName;

    /// <summary>
    /// Like SelfHostedSmtpPassword and SendGridApiKey, this credential carries the DoNotLog
    /// attribute, while the plain sender and domain fields do not.
    /// </summary>
    [DoNotLog]
    public string MailgunApiKey { get; } = mailgunApiKey;

    public string MailgunDomain { get; } = mailgunDomain;

    public string SelfHostedFromName { get; } = selfHostedFromName;

    public string SelfHostedSmtpServer { get; } = selfHostedSmtpServer;

    /// <summary>
    /// A plain int with no range check in this type, so zero or a negative port is accepted as
    /// given.
    /// </summary>
    public int SelfHostedSmtpPort { get; } = selfHostedSmtpPort;

    public string SelfHostedSmtpUser { get; } = selfHostedSmtpUser;

    [DoNotLog]
    public string SelfHostedSmtpPassword { get; } = selfHostedSmtpPassword;

    public bool SelfHostedEnableSsl { get; } = selfHostedEnableSsl;

    public string SendGridFromEmail { get; } = sendGridFromEmail;

    public string SendGridFromName { get; } = sendGridFromName;

    [DoNotLog]
    public string SendGridApiKey { get; } = sendGridApiKey;
    /// <summary>
    /// The remaining properties form eleven Subject/Template pairs, one pair per message kind, each
    /// passed through exactly as received.
    /// </summary>
    public string ResetPasswordSubject { get; } = resetPasswordSubject;
    public string ResetPasswordTemplate { get; } = resetPasswordTemplate;
    public string EmailConfirmationSubject { get; } = emailConfirmationSubject;
    public string EmailConfirmationTemplate { get; } = emailConfirmationTemplate;
    public string TwoFactorSubject { get; } = twoFactorSubject;
    public string TwoFactorTemplate { get; } = twoFactorTemplate;

    public string WelcomeSubject { get; } = welcomeSubject;

    public string WelcomeTemplate { get; } = welcomeTemplate;

    public string OrderConfirmationSubject { get; } = orderConfirmationSubject;

    public string OrderConfirmationTemplate { get; } = orderConfirmationTemplate;

    public string SubscriptionConfirmationSubject { get; } = subscriptionConfirmationSubject;

    public string SubscriptionConfirmationTemplate { get; } = subscriptionConfirmationTemplate;

    public string SubscriptionRenewalSubject { get; } = subscriptionRenewalSubject;

    public string SubscriptionRenewalTemplate { get; } = subscriptionRenewalTemplate;

    public string SubscriptionRenewalReminderSubject { get; } = subscriptionRenewalReminderSubject;

    public string SubscriptionRenewalReminderTemplate { get; } = subscriptionRenewalReminderTemplate;

    public string SubscriptionAutoRenewalReminderSubject { get; } = subscriptionAutoRenewalReminderSubject;

    public string SubscriptionAutoRenewalReminderTemplate { get; } = subscriptionAutoRenewalReminderTemplate;

    public string SubscriptionGracePeriodReminderSubject { get; } = subscriptionGracePeriodReminderSubject;

    public string SubscriptionGracePeriodReminderTemplate { get; } = subscriptionGracePeriodReminderTemplate;

    public string SubscriptionAutoRenewalFailedSubject { get; } = subscriptionAutoRenewalFailedSubject;

    public string SubscriptionAutoRenewalFailedTemplate { get; } = subscriptionAutoRenewalFailedTemplate;
}
