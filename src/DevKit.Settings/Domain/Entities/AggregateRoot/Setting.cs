/*
 * Holds application settings as one aggregate with two kinds of section: Monitoring and Tracking,
 * shared by all cultures, and a list of per-culture entries that each bundle Identity, Email, Sms,
 * Payment and AIChatBot sections. CreateDefault seeds one entry for the current culture.
 * GetLocalizedSetting resolves reads by trying the current culture, then the default culture, then
 * the first entry. Each per-culture update rebuilds the whole entry for the current culture,
 * copying the untouched sections from the existing entry or, when there is none, from the resolved
 * fallback, and swaps it into the list. Each update then queues a general SettingUpdated event
 * plus a section-specific one and passes that section event's name to TrackChange.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Domain.Entities;
using SeldeLia.DevKit.Domain.Events;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Settings.Domain.ValueObjects;
using SeldeLia.DevKit.Settings.Domain.ValueObjects.Email;
using SeldeLia.DevKit.Settings.Domain.ValueObjects.Payment;
using SeldeLia.DevKit.Settings.Domain.ValueObjects.Sms;
using System.Linq;


namespace SeldeLia.DevKit.Settings.Domain;

public sealed class Setting : AggregateRoot
{
    /// <summary>
    /// An instance built only here has an empty Localizations list, on which GetLocalizedSetting
    /// and every per-culture update throw, so CreateDefault adds the first entry.
    /// </summary>
    private Setting()
        : base()
    {
        Monitoring = MonitoringSetting.CreateDefault();
        Tracking = TrackingSetting.CreateDefault();
        Localizations = [];
    }

    /// <summary>
    /// Holds one entry per culture name as long as the list is changed only through this class,
    /// since each update removes the matched entry before appending its replacement; list order
    /// matters to the last fallback in GetLocalizedSetting.
    /// </summary>
    public List<LocalizedSetting> Localizations { get; private set; }
    public MonitoringSetting Monitoring { get; private set; }
    public TrackingSetting Tracking { get; private set; }
    /// <summary>
    /// Builds the single starting entry from each section's defaults, tagged with the culture's
    /// current name; Monitoring and Tracking already got their defaults in the constructor.
    /// </summary>
    public static Setting CreateDefault(ICulture culture)
    {
        var setting = new Setting();
        var localizedSetting = LocalizedSetting.Create(identity: IdentitySetting.CreateDefault(), email: EmailSetting.CreateDefault(), sms: SmsSetting.CreateDefault(), payment: PaymentSetting.CreateDefault(), aiChatBot: AIChatBotSetting.CreateDefault(), culture: culture.GetCurrentCultureName());

        setting.Localizations.Add(localizedSetting);
        return setting;
    }

    /// <summary>
    /// Never returns null: it throws on an empty list, and otherwise falls back from the current
    /// culture to the default culture to the first entry. Example: with entries [en-US, de-DE],
    /// current fa-IR and default de-DE, it returns de-DE; with default fr-FR it returns en-US.
    /// </summary>
    public LocalizedSetting GetLocalizedSetting(ICulture culture)
    {
        if (Localizations == null || Localizations.Count == 0)
        {
            throw SettingExceptions.NoLocalizationsAvailable();
        }

        var currentCultureName = culture.GetCurrentCultureName();
        var localization = Localizations.FirstOrDefault(l => l.Culture == currentCultureName);

        if (localization != null)
        {
            return localization;
        }

        var defaultCultureName = culture.GetDefaultCultureName();
        localization = Localizations.FirstOrDefault(l => l.Culture == defaultCultureName);

        if (localization != null)
        {
            return localization;
        }

        // List order decides this last fallback, and updates move the entry they replace to the
        // end, so updating en-US in [en-US, de-DE] gives [de-DE, en-US] and makes de-DE the first
        // entry.
        return Localizations.FirstOrDefault()
               ?? throw SettingExceptions.NoLocalizationsAvailable();
    }

    /// <summary>
    /// Replaces only the Identity section of the current culture's entry; the other four sections
    /// are carried over as they are.
    /// </summary>
    public void UpdateIdentity(ICulture culture, bool enableTwoFactor, bool enableMobileConfirmation,
        bool enableEmailConfirmation, bool forceEmailConfirmationOnRegister, bool enableExternalLogin, bool enableRegister, bool showLogo, bool showAppName, bool sendWelcomeEmailOnRegister)
    {
        var currentCultureName = culture.GetCurrentCultureName();
        var localization = Localizations.FirstOrDefault(l => l.Culture == currentCultureName);
        var identity = IdentitySetting.Create(enableTwoFactor, enableMobileConfirmation, enableEmailConfirmation, forceEmailConfirmationOnRegister, enableExternalLogin, enableRegister, showLogo, showAppName, sendWelcomeEmailOnRegister);

        LocalizedSetting localizedSetting;
        // The existing entry is rebuilt around the new section and removed, and the new one is
        // appended below. Without the Remove the culture would have two entries, and
        // FirstOrDefault would keep finding the old one.
        if (localization != null)
        {
            localizedSetting = LocalizedSetting.Create(identity, localization.Email, localization.Sms, localization.Payment, localization.AIChatBot, currentCultureName);
            Localizations.Remove(localization);
        }
        else
        {
            // The current culture has no entry yet, so the other sections are copied from the
            // fallback entry. With [en-US], current fa-IR and default en-US, this appends a fa-IR
            // entry holding en-US's Email, Sms, Payment and AIChatBot with the new Identity.
            var defaultLocalization = GetLocalizedSetting(culture);
            localizedSetting = LocalizedSetting.Create(identity, defaultLocalization.Email, defaultLocalization.Sms, defaultLocalization.Payment, defaultLocalization.AIChatBot, currentCultureName);
        }

        Localizations.Add(localizedSetting);

        CheckPolicies();
        // Each update queues two events, the general SettingUpdated and then the section-specific
        // one, whose name also goes to TrackChange.
        AddDomainEvent(new SettingUpdated());
        AddDomainEvent(new IdentitySettingUpdated());
        TrackChange(nameof(IdentitySettingUpdated));
    }

    /// <summary>
    /// Rebuilds the Email section of the current culture's entry. The three secret parameters are
    /// checked against the stored entry below before EmailSetting.Create sees them.
    /// </summary>
    public void UpdateEmail(ICulture culture, IEncryptionService encryptionService, bool enabled, EmailProvider emailProvider,
        string mailgunFromEmail, string mailgunFromName, string mailgunApiKey, string mailgunDomain,
        string sendGridFromEmail, string sendGridFromName,
        string sendGridApiKey, string selfHostedFromName, string selfHostedSmtpServer, int selfHostedSmtpPort,
        string selfHostedSmtpUser, string selfHostedSmtpPassword, bool selfHostedEnableSsl,
        string resetPasswordSubject, string resetPasswordTemplate,
        string emailConfirmationSubject, string emailConfirmationTemplate,
        string twoFactorSubject, string twoFactorTemplate,
        string welcomeSubject, string welcomeTemplate,
        string orderConfirmationSubject, string orderConfirmationTemplate,
        string subscriptionConfirmationSubject, string subscriptionConfirmationTemplate, 
        string subscriptionRenewalSubject, string subscriptionRenewalTemplate,
        string subscriptionRenewalReminderSubject, string subscriptionRenewalReminderTemplate,
        string subscriptionAutoRenewalReminderSubject, string subscriptionAutoRenewalReminderTemplate,
        string subscriptionGracePeriodReminderSubject, string subscriptionGracePeriodReminderTemplate,
        string subscriptionAutoRenewalFailedSubject, string subscriptionAutoRenewalFailedTemplate)
    {
        var currentCultureName = culture.GetCurrentCultureName();
        var localization = Localizations.FirstOrDefault(l => l.Culture == currentCultureName);
        // stored is the entry whose secrets the incoming values are compared with: the current
        // culture's own entry, or the fallback from GetLocalizedSetting, which throws if the list
        // is empty.
        var stored = localization ?? GetLocalizedSetting(culture);

        if (stored != null)
        {
            // A secret equal to the value held in stored, which is what DecryptText is applied to,
            // is treated as resent unchanged and swapped for its decrypted form. Create then gets
            // plaintext for an unchanged secret just as for a newly typed one. Values for which
            // IsNullOrEmptyOrWhiteSpace is true, or that differ from the stored value, pass to
            // Create as given.
            if (!selfHostedSmtpPassword.IsNullOrEmptyOrWhiteSpace() && selfHostedSmtpPassword == stored.Email.SelfHosted.SmtpPassword)
            {
                selfHostedSmtpPassword = encryptionService.DecryptText(stored.Email.SelfHosted.SmtpPassword);
            }

            // Same resend check for the SendGrid key, and below for the Mailgun key.
            if (!sendGridApiKey.IsNullOrEmptyOrWhiteSpace() && sendGridApiKey == stored.Email.SendGrid.ApiKey)
            {
                sendGridApiKey = encryptionService.DecryptText(stored.Email.SendGrid.ApiKey);
            }

            if (!mailgunApiKey.IsNullOrEmptyOrWhiteSpace() && mailgunApiKey == stored.Email.Mailgun.ApiKey)
            {
                mailgunApiKey = encryptionService.DecryptText(stored.Email.Mailgun.ApiKey);
            }
        }

        var email = EmailSetting.Create(encryptionService, enabled, emailProvider, mailgunFromEmail, mailgunFromName, mailgunApiKey,
            mailgunDomain, sendGridFromEmail, sendGridFromName, sendGridApiKey, selfHostedFromName,
            selfHostedSmtpServer, selfHostedSmtpPort, selfHostedSmtpUser, selfHostedSmtpPassword, selfHostedEnableSsl,
            resetPasswordSubject, resetPasswordTemplate, emailConfirmationSubject, emailConfirmationTemplate,
            twoFactorSubject, twoFactorTemplate, welcomeSubject, welcomeTemplate, orderConfirmationSubject, orderConfirmationTemplate,subscriptionConfirmationSubject, subscriptionConfirmationTemplate, subscriptionRenewalSubject, subscriptionRenewalTemplate, subscriptionRenewalReminderSubject, subscriptionRenewalReminderTemplate, subscriptionAutoRenewalReminderSubject, subscriptionAutoRenewalReminderTemplate, subscriptionGracePeriodReminderSubject, subscriptionGracePeriodReminderTemplate, subscriptionAutoRenewalFailedSubject, subscriptionAutoRenewalFailedTemplate);

        LocalizedSetting localizedSetting;
        if (localization != null)
        {
            localizedSetting = LocalizedSetting.Create(localization.Identity, email, localization.Sms, localization.Payment, localization.AIChatBot, currentCultureName);
            Localizations.Remove(localization);
        }
        else
        {
            // Same fallback path as UpdateIdentity: the new culture's entry copies Identity, Sms,
            // Payment and AIChatBot from the resolved fallback. GetLocalizedSetting runs a second
            // time here and, since the list has not changed, returns the same entry as stored.
            var defaultLocalization = GetLocalizedSetting(culture);
            localizedSetting = LocalizedSetting.Create(defaultLocalization.Identity, email, defaultLocalization.Sms, defaultLocalization.Payment, defaultLocalization.AIChatBot, currentCultureName);
        }

        Localizations.Add(localizedSetting);

        CheckPolicies();
        AddDomainEvent(new SettingUpdated());
        AddDomainEvent(new EmailSettingUpdated());
        TrackChange(nameof(EmailSettingUpdated));
    }

    /// <summary>
    /// Same flow as UpdateEmail, for the Sms section; only the Twilio auth token gets the resend
    /// check.
    /// </summary>
    public void UpdateSms(ICulture culture, IEncryptionService encryptionService,
        bool enabled, SmsProvider smsProvider,
        string twilioAccountSid, string twilioAuthToken, string twilioFromPhoneNumber,
        string resetPasswordTemplate, string mobileConfirmationTemplate, string twoFactorTemplate)
    {
        var currentCultureName = culture.GetCurrentCultureName();
        var localization = Localizations.FirstOrDefault(l => l.Culture == currentCultureName);
        var stored = localization ?? GetLocalizedSetting(culture);

        if (stored != null)
        {
            if (!twilioAuthToken.IsNullOrEmptyOrWhiteSpace() && twilioAuthToken == stored.Sms.Twilio.AuthToken)
            {
                twilioAuthToken = encryptionService.DecryptText(stored.Sms.Twilio.AuthToken);
            }

        }

        var sms = SmsSetting.Create(encryptionService, enabled, smsProvider, twilioAccountSid, twilioAuthToken, twilioFromPhoneNumber, resetPasswordTemplate, mobileConfirmationTemplate, twoFactorTemplate);
        LocalizedSetting localizedSetting;
        if (localization != null)
        {
            localizedSetting = LocalizedSetting.Create(localization.Identity, localization.Email, sms, localization.Payment, localization.AIChatBot, currentCultureName);
            Localizations.Remove(localization);
        }
        else
        {
            var defaultLocalization = GetLocalizedSetting(culture);
            localizedSetting = LocalizedSetting.Create(defaultLocalization.Identity, defaultLocalization.Email, sms, defaultLocalization.Payment, defaultLocalization.AIChatBot, currentCultureName);
        }

        Localizations.Add(localizedSetting);

        CheckPolicies();
        AddDomainEvent(new SettingUpdated());
        AddDomainEvent(new SmsSettingUpdated());
        TrackChange(nameof(SmsSettingUpdated));

    }

    /// <summary>
    /// Monitoring is one value for all cultures, so it is replaced outright; no culture is looked
    /// up and the Localizations list is untouched.
    /// </summary>
    public void UpdateMonitoring(int metricsDaysRetentionLimit, int logsDaysRetentionLimit)
    {
        Monitoring = MonitoringSetting.Create(metricsDaysRetentionLimit, logsDaysRetentionLimit);

        AddDomainEvent(new SettingUpdated());
        AddDomainEvent(new MonitoringSettingUpdated());        
        TrackChange(nameof(MonitoringSettingUpdated));
    }

    /// <summary>
    /// Same flow as UpdateEmail, for the Payment section. The resend check covers the Stripe secret
    /// key, the Stripe publishable key and the Zarinpal merchant id before PaymentSetting.Create.
    /// </summary>
    public void UpdatePayment(ICulture culture, IEncryptionService encryptionService, string successUrl, string cancelUrl, string stripeSecretKey, string stripePublishableKey, bool stripeEnabled, string zarinpalMerchantId, bool zarinpalEnabled , bool zarinpalSandbox, decimal zarinpalCurrencyToTomanRate, string currency)
    {
        var currentCultureName = culture.GetCurrentCultureName();
        var localization = Localizations.FirstOrDefault(l => l.Culture == currentCultureName);
        var stored = localization ?? GetLocalizedSetting(culture);

        if (stored != null)
        {
            if (!stripeSecretKey.IsNullOrEmptyOrWhiteSpace() && stripeSecretKey == stored.Payment.Stripe.SecretKey)
            {
                stripeSecretKey = encryptionService.DecryptText(stored.Payment.Stripe.SecretKey);
            }

            if (!stripePublishableKey.IsNullOrEmptyOrWhiteSpace() && stripePublishableKey == stored.Payment.Stripe.PublishableKey)
            {
                stripePublishableKey = encryptionService.DecryptText(stored.Payment.Stripe.PublishableKey);
            }

            if (!zarinpalMerchantId.IsNullOrEmptyOrWhiteSpace() && zarinpalMerchantId == stored.Payment.Zarinpal.MerchantId)
            {
                zarinpalMerchantId = encryptionService.DecryptText(stored.Payment.Zarinpal.MerchantId);
            }
        }

        var payment = PaymentSetting.Create(encryptionService, successUrl, cancelUrl, stripeSecretKey, stripePublishableKey, stripeEnabled, zarinpalMerchantId, zarinpalEnabled , zarinpalSandbox, zarinpalCurrencyToTomanRate, currency);

        LocalizedSetting localizedSetting;
        if (localization != null)
        {
            localizedSetting = LocalizedSetting.Create(localization.Identity, localization.Email, localization.Sms, payment, localization.AIChatBot, currentCultureName);
            Localizations.Remove(localization);
        }
        else
        {
            var defaultLocalization = GetLocalizedSetting(culture);
            localizedSetting = LocalizedSetting.Create(defaultLocalization.Identity, defaultLocalization.Email, defaultLocalization.Sms, payment, defaultLocalization.AIChatBot, currentCultureName);
        }

        Localizations.Add(localizedSetting);

        AddDomainEvent(new SettingUpdated());
        AddDomainEvent(new PaymentSettingUpdated());
        TrackChange(nameof(PaymentSettingUpdated));
    }

    /// <summary>
    /// Like UpdateMonitoring, this replaces the shared Tracking section for all cultures without
    /// touching Localizations.
    /// </summary>
    public void UpdateTracking(bool enabled, int daysRetentionLimit, int maxRecordsPerEntity)
    {
        Tracking = TrackingSetting.Create(enabled, daysRetentionLimit, maxRecordsPerEntity);

        AddDomainEvent(new SettingUpdated());
        AddDomainEvent(new TrackingSettingUpdated());
        TrackChange(nameof(TrackingSettingUpdated));
    }

    /// <summary>
    /// Rebuilds only the AIChatBot section of the current culture's entry, with the same
    /// replace-or-fallback steps as UpdateIdentity and no secrets to check.
    /// </summary>
    public void UpdateAIChatBot(ICulture culture, bool enableChatBotClient, bool showChatBotWidgetOnWebsite, bool showChatBotWidgetInUserPanel)
    {
        var currentCultureName = culture.GetCurrentCultureName();
        var localization = Localizations.FirstOrDefault(l => l.Culture == currentCultureName);
        var aiChatBot = AIChatBotSetting.Create(enableChatBotClient, showChatBotWidgetOnWebsite, showChatBotWidgetInUserPanel);

        LocalizedSetting localizedSetting;
        if (localization != null)
        {
            localizedSetting = LocalizedSetting.Create(localization.Identity, localization.Email, localization.Sms, localization.Payment, aiChatBot, currentCultureName);
            Localizations.Remove(localization);
        }
        else
        {
            var defaultLocalization = GetLocalizedSetting(culture);
            localizedSetting = LocalizedSetting.Create(defaultLocalization.Identity, defaultLocalization.Email, defaultLocalization.Sms, defaultLocalization.Payment, aiChatBot, currentCultureName);
        }

        Localizations.Add(localizedSetting);

        AddDomainEvent(new SettingUpdated());
        AddDomainEvent(new AIChatBotSettingUpdated());
        TrackChange(nameof(AIChatBotSettingUpdated));
    }

    private void CheckPolicies()
    {

    }

    protected override void CheckInvariants()
    {
    }
}
