/*
 * Builds, but does not throw, the DomainException values that report settings validation failures,
 * returning a new instance on every call so callers decide when to throw. Each instance pairs a
 * message key with the resource type that holds it and, usually, a list of placeholders that fill
 * that message. Most factories reuse generic CoreResource templates such as Required or
 * Min_Range_Error and insert a field label taken from SettingsResource, so one template serves
 * many fields. A few pass no placeholders and look up a settings-specific key. The localization
 * pair at the end inserts untranslated plain text instead of a resource label.
 */
using SeldeLia.DevKit.Core.Exceptions;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Domain.Exceptions;
using SeldeLia.DevKit.Settings.Resources;
using System.Collections.Generic;

namespace SeldeLia.DevKit.Settings.Domain;

/// <summary>
/// The class is internal, so its public members are still only reachable where the class itself is
/// visible; marking a factory public or internal makes no practical difference.
/// </summary>
internal static class SettingExceptions
{
    /// <summary>
    /// The key comes from nameof, so renaming or removing CoreResource.Required breaks the build
    /// instead of producing a failed lookup at runtime. The single placeholder is the FromEmail
    /// label, resolved through SettingsResource.
    /// </summary>
    public static DomainException FromEmailIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.FromEmail,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// The key is the literal "Invalid" rather than a nameof expression, so the compiler does not
    /// confirm that CoreResource defines it. SmtpUserIsInvalid uses the same template and differs
    /// only in the label.
    /// </summary>
    public static DomainException FromEmailIsInvalid()
    {
        return new("Invalid", typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.FromEmail,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// This shares the "Invalid" template with FromEmailIsInvalid. The SmtpUser label is also used
    /// by SelfHostedSmtpUserIsRequired, so both messages name the field the same way.
    /// </summary>
    public static DomainException SmtpUserIsInvalid()
    {
        return new("Invalid", typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SmtpUser,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// This returns the same key, resource type and placeholder as SelfHostedFromNameIsRequired, so
    /// the two cannot be told apart from the resulting message.
    /// </summary>
    internal static DomainException FromNameIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.FromName,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// This uses the shared Required template with the ApiKey label. The provider is not named in
    /// the message.
    /// </summary>
    internal static DomainException ApiKeyIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.ApiKey,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException DomainRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.Domain,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// The bound comes from the caller and is rendered with int.ToString, which formats by the
    /// current culture. For example, with max 500 the Max_Range_Error template gets the
    /// MaxRecordsPerEntity label in its first slot and the text "500" in its second. Placeholder
    /// order must therefore match the template's slot order.
    /// </summary>
    internal static DomainException MaxRecordsPerEntityMaxRangeIsInvalid(int max)
    {
        return new(nameof(CoreResource.Max_Range_Error), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.MaxRecordsPerEntity,typeof(SettingsResource)),
            MessagePlaceholder.CreatePlainText(max.ToString())
        ]);
    }

    /// <summary>
    /// The minimum is the fixed text "1", not a parameter or constant. If the lower bound that the
    /// caller checks ever changes, this string must change with it or the message will state the
    /// wrong limit.
    /// </summary>
    internal static DomainException MaxRecordsPerEntityMinRangeIsInvalid()
    {
        return new(nameof(CoreResource.Min_Range_Error), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.MaxRecordsPerEntity,typeof(SettingsResource)),
            MessagePlaceholder.CreatePlainText("1")
        ]);
    }

    /// <summary>
    /// This follows the same fixed-"1" Min_Range_Error pattern as the MaxRecordsPerEntity minimum
    /// and the Logs and Metrics retention factories below. Only the label differs.
    /// </summary>
    internal static DomainException DaysRetentionLimitMinRangeIsInvalid()
    {
        return new(nameof(CoreResource.Min_Range_Error), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.DaysRetentionLimit,typeof(SettingsResource)),
            MessagePlaceholder.CreatePlainText("1")
        ]);
    }

    /// <summary>
    /// The key is this method's own name, looked up in SettingsResource instead of CoreResource,
    /// and the placeholder list is null. The resource entry must therefore be a complete message on
    /// its own, and renaming the method silently changes the key it looks up.
    /// </summary>
    internal static DomainException EmailMustBeEnabledIfNeededByIdentity()
    {
        return new(nameof(EmailMustBeEnabledIfNeededByIdentity), typeof(SettingsResource), null);
    }

    /// <summary>
    /// This uses the same scheme as the email variant: the key follows the method name and no
    /// placeholders are supplied.
    /// </summary>
    internal static DomainException SmsMustBeEnabledIfNeededByIdentity()
    {
        return new(nameof(SmsMustBeEnabledIfNeededByIdentity), typeof(SettingsResource), null);
    }

    /// <summary>
    /// The output is identical to FromNameIsRequired's. The self-hosted context appears only in the
    /// method name, not in the message.
    /// </summary>
    internal static DomainException SelfHostedFromNameIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.FromName,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// This uses the shared Required template with the SmtpServer label.
    /// </summary>
    internal static DomainException SelfHostedSmtpServerIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SmtpServer,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// No placeholders are passed, so the Port_Is_Invalid template must read correctly without a
    /// field name or the offending port value.
    /// </summary>
    internal static DomainException SelfHostedSmtpPortIsInvalid()
    {
        return new(nameof(CoreResource.Port_Is_Invalid), typeof(CoreResource), null);
    }

    /// <summary>
    /// The SmtpUser label here matches the one in SmtpUserIsInvalid, so the required and invalid
    /// messages refer to the field identically.
    /// </summary>
    internal static DomainException SelfHostedSmtpUserIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SmtpUser,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// This is the Required template with the SmtpPassword label. No value of the password enters
    /// the message.
    /// </summary>
    internal static DomainException SelfHostedSmtpPasswordIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SmtpPassword,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// The minimum is the fixed text "1", as in the other retention factories, and it must be kept
    /// in step with the check the caller performs.
    /// </summary>
    internal static DomainException LogsDaysRetentionLimitMinRangeIsInvalid()
    {
        return new(nameof(CoreResource.Min_Range_Error), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.LogsDaysRetentionLimit,typeof(SettingsResource)),
            MessagePlaceholder.CreatePlainText("1")
        ]);
    }

    /// <summary>
    /// This is the same pattern as the logs retention factory, with the MetricsDaysRetentionLimit
    /// label.
    /// </summary>
    internal static DomainException MetricsDaysRetentionLimitMinRangeIsInvalid()
    {
        return new(nameof(CoreResource.Min_Range_Error), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.MetricsDaysRetentionLimit,typeof(SettingsResource)),
            MessagePlaceholder.CreatePlainText("1")
        ]);
    }

    /// <summary>
    /// The label is the generic SecretKey entry, so the provider appears only in the method name
    /// and not in the text shown to the user.
    /// </summary>
    internal static DomainException StripeSecretKeyIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SecretKey,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// The label is the generic PublishableKey entry, with the same provider-neutral wording as the
    /// secret key message.
    /// </summary>
    internal static DomainException StripePublishableKeyIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.PublishableKey,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// The label is the MerchantId entry, provider-neutral like the Stripe labels.
    /// </summary>
    internal static DomainException ZarinpalMerchantIdIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.MerchantId,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// This uses the Required template with the CurrencyToTomanRate label. It reports a missing
    /// rate only; no range is expressed.
    /// </summary>
    internal static DomainException CurrencyToTomanRateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.CurrencyToTomanRate,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// The success and cancel URL factories differ only in their label.
    /// </summary>
    internal static DomainException PaymentSuccessUrlIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SuccessUrl,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException PaymentCancelUrlIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.CancelUrl,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// The Twilio factories use the generic AccountSid, AuthToken and FromPhoneNumber labels, so
    /// the provider name does not reach the message.
    /// </summary>
    internal static DomainException TwilioAccountSidIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.AccountSid,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException TwilioAuthTokenIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.AuthToken,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException TwilioFromPhoneNumberIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.FromPhoneNumber,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// From here on, each template and subject factory follows the Required pattern, with one
    /// placeholder naming the missing entry from SettingsResource.
    /// </summary>
    internal static DomainException ResetPasswordTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.ResetPasswordTemplate,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException MobileConfirmationTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.MobileConfirmationTemplate,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException TwoFactorTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.TwoFactorTemplate,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// The subject factories mirror the template factories one for one, so adding a new message
    /// kind usually means adding both a subject label and a template label.
    /// </summary>
    internal static DomainException ResetPasswordSubjectIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.ResetPasswordSubject,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException EmailConfirmationSubjectIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.EmailConfirmationSubject,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException TwoFactorSubjectIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.TwoFactorSubject,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException WelcomeSubjectIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.WelcomeSubject,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException OrderConfirmationSubjectIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.OrderConfirmationSubject,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionConfirmationSubjectIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionConfirmationSubject,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionRenewalSubjectIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionRenewalSubject,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionRenewalReminderSubjectIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionRenewalReminderSubject,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionAutoRenewalReminderSubjectIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionAutoRenewalReminderSubject,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionGracePeriodReminderSubjectIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionGracePeriodReminderSubject,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionAutoRenewalFailedSubjectIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionAutoRenewalFailedSubject,typeof(SettingsResource)),
        ]);
    }

    /// <summary>
    /// This is the template counterpart of EmailConfirmationSubjectIsRequired. It appears here
    /// rather than next to the other identity templates above.
    /// </summary>
    internal static DomainException EmailConfirmationTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.EmailConfirmationTemplate,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException WelcomeTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.WelcomeTemplate,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException OrderConfirmationTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.OrderConfirmationTemplate,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionConfirmationTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionConfirmationTemplate,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionRenewalTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionRenewalTemplate,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionRenewalReminderTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionRenewalReminderTemplate,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionAutoRenewalReminderTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionAutoRenewalReminderTemplate,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionGracePeriodReminderTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionGracePeriodReminderTemplate,typeof(SettingsResource)),
        ]);
    }

    internal static DomainException SubscriptionAutoRenewalFailedTemplateIsRequired()
    {
        return new(nameof(CoreResource.Required), typeof(CoreResource),
        [
            MessagePlaceholder.CreateResource(SettingsResource.SubscriptionAutoRenewalFailedTemplate,typeof(SettingsResource)),
        ]);
    }

    #region Localization Action
    /// <summary>
    /// The placeholder is built with CreatePlainText, so the word "Culture" appears as written in
    /// every language rather than being resolved from SettingsResource. The literal "Required" key
    /// equals what nameof(CoreResource.Required) produces elsewhere.
    /// </summary>
    public static DomainException CultureIsRequired()
    {
        return new("Required", typeof(CoreResource), new List<MessagePlaceholder> { MessagePlaceholder.CreatePlainText("Culture") });
    }
    /// <summary>
    /// The "Not_Found" key is a literal string, and the placeholder "Setting Localizations" is
    /// plain text, so it stays untranslated. This factory builds its list with a List initializer
    /// rather than the collection expressions used above, with the same effect.
    /// </summary>
    public static DomainException NoLocalizationsAvailable()
    {
        return new("Not_Found", typeof(CoreResource), new List<MessagePlaceholder> { MessagePlaceholder.CreatePlainText("Setting Localizations") });
    }
    #endregion
}
