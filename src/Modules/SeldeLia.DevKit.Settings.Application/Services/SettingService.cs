/*
 * Exposes settings reads and updates as a thin facade over the request dispatcher inherited from
 * ApplicationService. Each method builds exactly one request from its arguments, sends it, and
 * returns the awaited Result. GetSetting goes out as a query. Every update goes out as a command
 * built from its DTO's fields. The class keeps no state of its own beyond the dispatcher handed to
 * the base constructor, so calls need no particular order.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Contracts.Dtos.Settings;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Settings.Dtos;
using SeldeLia.DevKit.Settings.UseCases.GetSetting;
using SeldeLia.DevKit.Settings.UseCases.UpdateAIChatBotSetting;
using SeldeLia.DevKit.Settings.UseCases.UpdateEmailSetting;
using SeldeLia.DevKit.Settings.UseCases.UpdateIdentitySetting;
using SeldeLia.DevKit.Settings.UseCases.UpdateMonitoringSetting;
using SeldeLia.DevKit.Settings.UseCases.UpdatePaymentSetting;
using SeldeLia.DevKit.Settings.UseCases.UpdateSmsSetting;
using SeldeLia.DevKit.Settings.UseCases.UpdateTrackingSetting;

namespace SeldeLia.DevKit.Settings.Services;

internal class SettingService : ApplicationService, ISettingService {
    /// <summary>
    /// The dispatcher is kept by the base class and read here through _requestDispatcher.
    /// </summary>
    public SettingService(IRequestDispatcher requestDispatcher) : base(requestDispatcher) {
    }

    /// <summary>
    /// Null options are allowed and passed unchanged into GetSettingRequest, whose own parameter
    /// also defaults to null.
    /// </summary>
    public async Task<Result<GetSettingDto>> GetSetting(QueryOptions queryOptions = null) {
        return await _requestDispatcher.SendQuery(new GetSettingRequest(queryOptions));
    }

    /// <summary>
    /// Arguments bind to the request constructor by position, so these nine flags must stay in its
    /// parameter order. Swapping two bools still compiles but stores each value in the other
    /// setting. A null Input throws NullReferenceException before anything is dispatched.
    /// </summary>
    public async Task<Result<CommandResult>> UpdateIdentitySetting(UpdateIdentitySettingDto Input) {
        return await _requestDispatcher.SendCommand(new UpdateIdentitySettingRequest(Input.EnableTwoFactor, Input.EnableMobileConfirmation, Input.EnableEmailConfirmation,
            Input.ForceEmailConfirmationOnRegister, Input.EnableExternalLogin, Input.EnableRegister, Input.ShowLogo, Input.ShowAppName, Input.SendWelcomeEmailOnRegister));
    }

    public async Task<Result<CommandResult>> UpdateEmailSetting(UpdateEmailSettingDto Input) {
        // The fields for every email provider are sent together, whichever EmailProvider is
        // chosen. The long positional list must match the request constructor exactly, because
        // same-typed neighbours, such as subject and template pairs, can be swapped without a
        // compile error.
        return await _requestDispatcher.SendCommand(new UpdateEmailSettingRequest(Input.Enabled, Input.EmailProvider, Input.MailgunFromEmail, Input.MailgunFromName, Input.MailgunApiKey,
            Input.MailgunDomain, Input.SelfHostedFromName, Input.SelfHostedSmtpServer, Input.SelfHostedSmtpPort, Input.SelfHostedSmtpUser, Input.SelfHostedSmtpPassword, Input.SelfHostedEnableSsl,
            Input.SendGridFromEmail, Input.SendGridFromName, Input.SendGridApiKey, Input.ResetPasswordSubject, Input.ResetPasswordTemplate, Input.EmailConfirmationSubject, Input.EmailConfirmationTemplate,
            Input.TwoFactorSubject, Input.TwoFactorTemplate, Input.WelcomeSubject, Input.WelcomeTemplate, Input.OrderConfirmationSubject, Input.OrderConfirmationTemplate, Input.SubscriptionConfirmationSubject,
            Input.SubscriptionConfirmationTemplate, Input.SubscriptionRenewalSubject, Input.SubscriptionRenewalTemplate, Input.SubscriptionRenewalReminderSubject, Input.SubscriptionRenewalReminderTemplate,
            Input.SubscriptionAutoRenewalReminderSubject, Input.SubscriptionAutoRenewalReminderTemplate, Input.SubscriptionGracePeriodReminderSubject, Input.SubscriptionGracePeriodReminderTemplate,
            Input.SubscriptionAutoRenewalFailedSubject, Input.SubscriptionAutoRenewalFailedTemplate));
    }

    public async Task<Result<CommandResult>> UpdateMonitoringSetting(UpdateMonitoringSettingDto Input) {
        return await _requestDispatcher.SendCommand(new UpdateMonitoringSettingRequest(Input.MetricsDaysRetentionLimit, Input.LogsDaysRetentionLimit));
    }

    public async Task<Result<CommandResult>> UpdatePaymentSetting(UpdatePaymentSettingDto Input) {
        // Stripe and Zarinpal values travel in one command, so updating one gateway also resends
        // the other gateway's current fields from the same DTO.
        return await _requestDispatcher.SendCommand(new UpdatePaymentSettingRequest(Input.SuccessUrl, Input.CancelUrl, Input.StripeSecretKey, Input.StripePublishableKey, Input.StripeEnabled,
            Input.ZarinpalMerchantId, Input.ZarinpalEnabled, Input.ZarinpalSandbox, Input.ZarinpalCurrencyToTomanRate, Input.Currency));
    }

    public async Task<Result<CommandResult>> UpdateSmsSetting(UpdateSmsSettingDto Input) {
        // The Twilio credentials and the three SMS templates are forwarded in constructor order
        // alongside the provider choice.
        return await _requestDispatcher.SendCommand(new UpdateSmsSettingRequest(Input.Enabled, Input.SmsProvider, Input.TwilioAccountSid, Input.TwilioAuthToken, Input.TwilioFromPhoneNumber,
            Input.ResetPasswordTemplate, Input.MobileConfirmationTemplate, Input.TwoFactorTemplate));
    }

    public async Task<Result<CommandResult>> UpdateTrackingSetting(UpdateTrackingSettingDto Input) {
        // Both limits are passed through as given; any range checks happen outside this method.
        return await _requestDispatcher.SendCommand(new UpdateTrackingSettingRequest(Input.Enabled, Input.DaysRetentionLimit, Input.MaxRecordsPerEntity));
    }

    public async Task<Result<CommandResult>> UpdateAIChatBotSetting(UpdateAIChatBotSettingDto Input) {
        // The three chat bot flags keep the same order as the UpdateAIChatBotSettingRequest
        // constructor.
        return await _requestDispatcher.SendCommand(new UpdateAIChatBotSettingRequest(Input.EnableChatBotClient, Input.ShowChatBotWidgetOnWebsite, Input.ShowChatBotWidgetInUserPanel));
    }
}
