/*
 * Holds the input for changing email settings: an on/off flag, the chosen EmailProvider,
 * connection fields for Mailgun, a self-hosted SMTP server and SendGrid, and subject/template
 * pairs for account and transaction messages. It is a plain mutable carrier with no validation of
 * its own, so any field may arrive null or zero and checks must happen wherever it is consumed.
 */
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Attributes;

namespace SeldeLia.DevKit.Settings.Dtos;

public class UpdateEmailSettingDto
{
  public bool Enabled { get; set; }
  /// <summary>
  /// Every provider's fields travel together whatever this value is; nothing in this type clears or
  /// checks the groups for the providers that are not selected.
  /// </summary>
  public EmailProvider EmailProvider { get; set; }
  public string MailgunFromEmail { get; set; }
  public string MailgunFromName { get; set; }
  /// <summary>
  /// MailgunApiKey, SelfHostedSmtpPassword and SendGridApiKey are the only fields in this type
  /// marked DoNotLog.
  /// </summary>
  [DoNotLog]
  public string MailgunApiKey { get; set; }
  public string MailgunDomain { get; set; }
  public string SelfHostedFromName { get; set; }
  public string SelfHostedSmtpServer { get; set; }
  public int SelfHostedSmtpPort { get; set; }
  public string SelfHostedSmtpUser { get; set; }
  [DoNotLog]
  public string SelfHostedSmtpPassword { get; set; }
  public bool SelfHostedEnableSsl { get; set; }
  public string SendGridFromEmail { get; set; }
  public string SendGridFromName { get; set; }
  [DoNotLog]
  public string SendGridApiKey { get; set; }
  /// <summary>
  /// Subjects and templates come in pairs per message kind, so adding a message kind means adding
  /// both properties.
  /// </summary>
  public string ResetPasswordSubject { get; set; }
  public string ResetPasswordTemplate { get; set; }
  public string EmailConfirmationSubject { get; set; }
  public string EmailConfirmationTemplate { get; set; }
  public string TwoFactorSubject { get; set; }
  public string TwoFactorTemplate { get; set; }
  public string WelcomeSubject { get; set; }
  public string WelcomeTemplate { get; set; }
  
  // Transaction Email Template Properties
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
