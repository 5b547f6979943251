/*
 * Holds email configuration: an on/off flag, the chosen provider, settings for three providers,
 * and eleven subject/template pairs, one pair per outgoing message kind. Instances come only from
 * CreateDefault, which builds a disabled setting, or from Create, which passes every argument to
 * the private full constructor. That constructor builds each provider sub-setting with the given
 * encryption service, assigns the pairs, and then runs CheckPolicies. Because CheckPolicies runs
 * inside the constructor, an invalid enabled setting throws instead of producing an instance. All
 * setters are private, so callers change a setting by building a new one.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Exceptions;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects.Email
{
    /// <summary>
    /// Declared as a record, so equality compares member values rather than references, and the
    /// provider sub-settings are compared through their own equality.
    /// </summary>
    public record EmailSetting : BaseValueObject
    {
        /// <summary>
        /// Starts disabled, with SelfHosted as the provider and each provider sub-setting from its
        /// own CreateDefault. The 22 subject and template strings stay null. That passes
        /// CheckPolicies only because Enabled is false, and this constructor does not call
        /// CheckPolicies anyway.
        /// </summary>
        private EmailSetting()
        {
            Enabled = false;
            SelfHosted = SelfHostedEmailSetting.CreateDefault();
            SendGrid = SendGridEmailSetting.CreateDefault();
            Mailgun = MailgunEmailSetting.CreateDefault();
            EmailProvider = EmailProvider.SelfHosted;
        }

        /// <summary>
        /// Positional constructor with many string parameters next to each other. Swapping two of
        /// them still compiles, so the order here and in Create must stay the same. All three
        /// provider sub-settings are built whatever provider is selected, but CheckPolicies
        /// validates only the selected one.
        /// </summary>
        private EmailSetting(IEncryptionService encryptionService,
        bool enabled, EmailProvider emailProvider, string mailgunFromEmail,
        string mailgunFromName, string mailgunApiKey, string mailgunDomain,
        string sendGridFromEmail, string sendGridFromName, string sendGridApiKey,
        string selfHostedFromName, string selfHostedSmtpServer, int selfHostedSmtpPort,
        string selfHostedSmtpUser, string selfHostedSmtpPassword, bool selfHostedEnableSsl,
        string resetPasswordSubject, string resetPasswordTemplate,
        string emailConfirmationSubject, string emailConfirmationTemplate,
        string twoFactorSubject, string twoFactorTemplate,
        string welcomeSubject, string welcomeTemplate, string orderConfirmationSubject,
        string orderConfirmationTemplate, string subscriptionConfirmationSubject,
        string subscriptionConfirmationTemplate, string subscriptionRenewalSubject,
        string subscriptionRenewalTemplate,
        string subscriptionRenewalReminderSubject, string subscriptionRenewalReminderTemplate,
        string subscriptionAutoRenewalReminderSubject, string subscriptionAutoRenewalReminderTemplate,
        string subscriptionGracePeriodReminderSubject, string subscriptionGracePeriodReminderTemplate,
        string subscriptionAutoRenewalFailedSubject, string subscriptionAutoRenewalFailedTemplate)
        {
            Enabled = enabled;
            EmailProvider = emailProvider;
            // The encryption service is passed to each provider factory. What they do with it is
            // up to those factories.
            SelfHosted = SelfHostedEmailSetting.Create(encryptionService, selfHostedFromName,
            selfHostedSmtpServer, selfHostedSmtpPort,
            selfHostedSmtpUser, selfHostedSmtpPassword, selfHostedEnableSsl);

            SendGrid = SendGridEmailSetting.Create(encryptionService, sendGridFromEmail, sendGridFromName, sendGridApiKey);

            Mailgun = MailgunEmailSetting.Create(encryptionService, mailgunFromEmail, mailgunFromName, mailgunApiKey, mailgunDomain);

            // Every property must be assigned before CheckPolicies runs below. Otherwise it would
            // read null and reject a setting whose arguments were valid.
            ResetPasswordSubject = resetPasswordSubject;
            ResetPasswordTemplate = resetPasswordTemplate;
            EmailConfirmationSubject = emailConfirmationSubject;
            EmailConfirmationTemplate = emailConfirmationTemplate;
            TwoFactorSubject = twoFactorSubject;
            TwoFactorTemplate = twoFactorTemplate;
            WelcomeSubject = welcomeSubject;
            WelcomeTemplate = welcomeTemplate;
            OrderConfirmationSubject = orderConfirmationSubject;
            OrderConfirmationTemplate = orderConfirmationTemplate;
            SubscriptionConfirmationSubject = subscriptionConfirmationSubject;
            SubscriptionConfirmationTemplate = subscriptionConfirmationTemplate;
            SubscriptionRenewalSubject = subscriptionRenewalSubject;
            SubscriptionRenewalTemplate = subscriptionRenewalTemplate;
            SubscriptionRenewalReminderSubject = subscriptionRenewalReminderSubject;
            SubscriptionRenewalReminderTemplate = subscriptionRenewalReminderTemplate;
            SubscriptionAutoRenewalReminderSubject = subscriptionAutoRenewalReminderSubject;
            SubscriptionAutoRenewalReminderTemplate = subscriptionAutoRenewalReminderTemplate;
            SubscriptionGracePeriodReminderSubject = subscriptionGracePeriodReminderSubject;
            SubscriptionGracePeriodReminderTemplate = subscriptionGracePeriodReminderTemplate;
            SubscriptionAutoRenewalFailedSubject = subscriptionAutoRenewalFailedSubject;
            SubscriptionAutoRenewalFailedTemplate = subscriptionAutoRenewalFailedTemplate;

            // Runs last, after every assignment. A throw here means the caller gets no instance.
            CheckPolicies();
        }

        /// <summary>
        /// Gates all validation. When false, none of the fields below are checked.
        /// </summary>
        public bool Enabled { get; private set; }
        /// <summary>
        /// Chooses which provider sub-setting CheckPolicies validates. The other two are kept but
        /// not checked.
        /// </summary>
        public EmailProvider EmailProvider { get; private set; }
        public SelfHostedEmailSetting SelfHosted { get; private set; }
        public SendGridEmailSetting SendGrid { get; private set; }
        public MailgunEmailSetting Mailgun { get; private set; }
        /// <summary>
        /// The subject and template properties from here on are required only when Enabled is true.
        /// Each one is checked in CheckPolicies in declaration order.
        /// </summary>
        public string ResetPasswordSubject { get; private set; }
        public string ResetPasswordTemplate { get; private set; }
        public string EmailConfirmationSubject { get; private set; }
        public string EmailConfirmationTemplate { get; private set; }
        public string TwoFactorSubject { get; private set; }
        public string TwoFactorTemplate { get; private set; }
        public string WelcomeSubject { get; private set; }
        public string WelcomeTemplate { get; private set; }
        public string OrderConfirmationSubject { get; private set; }
        public string OrderConfirmationTemplate { get; private set; }
        public string SubscriptionConfirmationSubject { get; private set; }
        public string SubscriptionConfirmationTemplate { get; private set; }
        public string SubscriptionRenewalSubject { get; private set; }
        public string SubscriptionRenewalTemplate { get; private set; }
        public string SubscriptionRenewalReminderSubject { get; private set; }
        public string SubscriptionRenewalReminderTemplate { get; private set; }
        public string SubscriptionAutoRenewalReminderSubject { get; private set; }
        public string SubscriptionAutoRenewalReminderTemplate { get; private set; }
        public string SubscriptionGracePeriodReminderSubject { get; private set; }
        public string SubscriptionGracePeriodReminderTemplate { get; private set; }
        public string SubscriptionAutoRenewalFailedSubject { get; private set; }
        public string SubscriptionAutoRenewalFailedTemplate { get; private set; }
        /// <summary>
        /// Returns a disabled setting with null templates. The null templates are acceptable only
        /// while it stays disabled.
        /// </summary>
        public static EmailSetting CreateDefault()
        {
            return new EmailSetting();
        }

        /// <summary>
        /// Forwards the arguments one to one to the private constructor, so it has the same
        /// validation and throws the same exceptions. The order of arguments is only checked by
        /// type.
        /// </summary>
        public static EmailSetting Create(IEncryptionService encryptionService,
        bool enabled, EmailProvider emailProvider, string mailgunFromEmail,
        string mailgunFromName, string mailgunApiKey, string mailgunDomain,
        string sendGridFromEmail, string sendGridFromName, string sendGridApiKey,
        string selfHostedFromName, string selfHostedSmtpServer, int selfHostedSmtpPort,
        string selfHostedSmtpUser, string selfHostedSmtpPassword, bool selfHostedEnableSsl,
        string resetPasswordSubject, string resetPasswordTemplate,
        string emailConfirmationSubject, string emailConfirmationTemplate,
        string twoFactorSubject, string twoFactorTemplate,
        string welcomeSubject, string welcomeTemplate, string orderConfirmationSubject,
        string orderConfirmationTemplate, string subscriptionConfirmationSubject,
        string subscriptionConfirmationTemplate, string subscriptionRenewalSubject,
        string subscriptionRenewalTemplate,
        string subscriptionRenewalReminderSubject, string subscriptionRenewalReminderTemplate,
        string subscriptionAutoRenewalReminderSubject, string subscriptionAutoRenewalReminderTemplate,
        string subscriptionGracePeriodReminderSubject, string subscriptionGracePeriodReminderTemplate,
        string subscriptionAutoRenewalFailedSubject, string subscriptionAutoRenewalFailedTemplate)
        {
            return new EmailSetting(encryptionService, enabled, emailProvider, mailgunFromEmail,
            mailgunFromName, mailgunApiKey, mailgunDomain, sendGridFromEmail, sendGridFromName, sendGridApiKey, selfHostedFromName,
            selfHostedSmtpServer, selfHostedSmtpPort, selfHostedSmtpUser, selfHostedSmtpPassword, selfHostedEnableSsl,
            resetPasswordSubject, resetPasswordTemplate, emailConfirmationSubject, emailConfirmationTemplate, twoFactorSubject,
            twoFactorTemplate, welcomeSubject, welcomeTemplate, orderConfirmationSubject, orderConfirmationTemplate,
            subscriptionConfirmationSubject, subscriptionConfirmationTemplate, subscriptionRenewalSubject, subscriptionRenewalTemplate,
            subscriptionRenewalReminderSubject, subscriptionRenewalReminderTemplate, subscriptionAutoRenewalReminderSubject, subscriptionAutoRenewalReminderTemplate,
            subscriptionGracePeriodReminderSubject, subscriptionGracePeriodReminderTemplate, subscriptionAutoRenewalFailedSubject, subscriptionAutoRenewalFailedTemplate);
        }


        /// <summary>
        /// Returns at once when disabled. Otherwise it validates the selected provider, then the 22
        /// subject and template strings in a fixed order, and throws on the first blank one. For
        /// example, with Enabled true, provider Mailgun, ResetPasswordSubject "Reset" and
        /// ResetPasswordTemplate "  ": Mailgun.Validate runs, the subject passes, and
        /// ResetPasswordTemplateIsRequired is thrown. No later field is examined.
        /// </summary>
        protected override void CheckPolicies()
        {
            if (!Enabled)
            {
                return;
            }
            // Only the three listed providers have a branch. Any other enum value skips provider
            // validation and goes straight to the template checks.
            if (EmailProvider == EmailProvider.SelfHosted)
            {
                SelfHosted.Validate();
            }
            else if (EmailProvider == EmailProvider.SendGrid)
            {
                SendGrid.Validate();
            }
            else if (EmailProvider == EmailProvider.Mailgun)
            {
                Mailgun.Validate();
            }

            // Each check uses the IsNullOrEmptyOrWhiteSpace extension. Calling an extension method
            // on a null string is legal in C#, so a null property reaches that check instead of
            // failing with a null reference.
            if (ResetPasswordSubject.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.ResetPasswordSubjectIsRequired();
            }

            if (ResetPasswordTemplate.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.ResetPasswordTemplateIsRequired();
            }

            // Each pair checks the subject before the template. When both are blank, the subject
            // exception is the one reported.
            if (EmailConfirmationSubject.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.EmailConfirmationSubjectIsRequired();
            }

            if (EmailConfirmationTemplate.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.EmailConfirmationTemplateIsRequired();
            }

            if (TwoFactorSubject.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.TwoFactorSubjectIsRequired();
            }

            if (TwoFactorTemplate.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.TwoFactorTemplateIsRequired();
            }

            if (WelcomeSubject.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.WelcomeSubjectIsRequired();
            }

            if (WelcomeTemplate.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.WelcomeTemplateIsRequired();
            }

            if (OrderConfirmationSubject.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.OrderConfirmationSubjectIsRequired();
            }

            if (OrderConfirmationTemplate.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.OrderConfirmationTemplateIsRequired();
            }

            // The subscription-related pairs are required just like the account and order ones. An
            // enabled setting cannot leave any message kind unset.
            if (SubscriptionConfirmationSubject.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionConfirmationSubjectIsRequired();
            }

            if (SubscriptionConfirmationTemplate.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionConfirmationTemplateIsRequired();
            }

            if (SubscriptionRenewalSubject.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionRenewalSubjectIsRequired();
            }

            if (SubscriptionRenewalTemplate.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionRenewalTemplateIsRequired();
            }

            if (SubscriptionRenewalReminderSubject.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionRenewalReminderSubjectIsRequired();
            }

            if (SubscriptionRenewalReminderTemplate.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionRenewalReminderTemplateIsRequired();
            }

            if (SubscriptionAutoRenewalReminderSubject.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionAutoRenewalReminderSubjectIsRequired();
            }

            if (SubscriptionAutoRenewalReminderTemplate.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionAutoRenewalReminderTemplateIsRequired();
            }

            // Grace-period reminder pair, checked after the auto-renewal reminder pair. Keeping
            // this order decides which exception wins when several fields are blank.
            if (SubscriptionGracePeriodReminderSubject.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionGracePeriodReminderSubjectIsRequired();
            }

            if (SubscriptionGracePeriodReminderTemplate.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionGracePeriodReminderTemplateIsRequired();
            }

            if (SubscriptionAutoRenewalFailedSubject.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionAutoRenewalFailedSubjectIsRequired();
            }

            // Last check. If it passes, the constructor finishes and the setting is returned as a
            // valid enabled configuration.
            if (SubscriptionAutoRenewalFailedTemplate.IsNullOrEmptyOrWhiteSpace())
            {
                throw SettingExceptions.SubscriptionAutoRenewalFailedTemplateIsRequired();
            }
        }
    }
}
