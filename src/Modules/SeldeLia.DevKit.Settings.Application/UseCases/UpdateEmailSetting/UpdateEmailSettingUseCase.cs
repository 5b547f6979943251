/*
 * Updates the email part of the stored setting record: the enabled flag, the provider choice,
 * credentials for each supported provider, and the subject and template pairs for each
 * notification mail. It follows the same load, stamp, update, version-checked save and event
 * publish sequence as the chat bot command. The encryption service is passed into the entity's
 * update alongside the credential fields.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Settings.Domain;
using SeldeLia.DevKit.Settings.Exceptions;
using SeldeLia.DevKit.Settings.Resources;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Settings.UseCases.UpdateEmailSetting;

internal class UpdateEmailSettingUseCase : BaseCommandHandler, IRequestHandler<UpdateEmailSettingRequest, CommandResult> {
    private readonly ISettingRepository _settingRepository;
    private readonly IStringLocalizer<SettingsResource> _localizer;
    /// <summary>
    /// Not used directly here; it is only handed on to UpdateEmail.
    /// </summary>
    private readonly IEncryptionService _encryptionService;
    private readonly ICulture _culture;

    public UpdateEmailSettingUseCase(ISettingRepository settingRepository, IRequestDispatcher requestDispatcher, ILogger<UpdateEmailSettingUseCase> logger,
        IStringLocalizer<SettingsResource> localizer, IEncryptionService encryptionService, ICulture culture) : base(requestDispatcher, logger) {
        _settingRepository = settingRepository;
        _localizer = localizer;
        _encryptionService = encryptionService;
        _culture = culture;
    }

    public async Task<CommandResult> Handle(UpdateEmailSettingRequest request, CancellationToken cancellationToken) {
        var setting = await _settingRepository.GetAsync();

        // No default record is created, so a missing setting ends the command with an exception
        // before anything is changed.
        if (setting is null) {
            throw SettingsExceptions.SettingNotFound();
        }

        var concurrencyStamp = setting.Version;
        // Arguments are positional and many are adjacent strings, so a swapped pair such as a
        // subject and its template would still compile; the order must follow UpdateEmail's
        // parameter list.
        setting.UpdateEmail(_culture, _encryptionService, request.Enabled, request.EmailProvider, request.MailgunFromEmail, request.MailgunFromName, request.MailgunApiKey, request.MailgunDomain,
            request.SendGridFromEmail, request.SendGridFromName, request.SendGridApiKey, request.SelfHostedFromName, request.SelfHostedSmtpServer, request.SelfHostedSmtpPort,
            request.SelfHostedSmtpUser, request.SelfHostedSmtpPassword, request.SelfHostedEnableSsl,
            request.ResetPasswordSubject, request.ResetPasswordTemplate, request.EmailConfirmationSubject, request.EmailConfirmationTemplate, request.TwoFactorSubject, request.TwoFactorTemplate,
            request.WelcomeSubject, request.WelcomeTemplate, request.OrderConfirmationSubject, request.OrderConfirmationTemplate, request.SubscriptionConfirmationSubject, request.SubscriptionConfirmationTemplate,
            request.SubscriptionRenewalSubject, request.SubscriptionRenewalTemplate, request.SubscriptionRenewalReminderSubject, request.SubscriptionRenewalReminderTemplate,
            request.SubscriptionAutoRenewalReminderSubject, request.SubscriptionAutoRenewalReminderTemplate, request.SubscriptionGracePeriodReminderSubject, request.SubscriptionGracePeriodReminderTemplate,
            request.SubscriptionAutoRenewalFailedSubject, request.SubscriptionAutoRenewalFailedTemplate);
        // Uses the Version copied before the update, so the check covers the state that was
        // loaded.
        await _settingRepository.ConcurrencySafeUpdateAsync(setting, concurrencyStamp);
        // Events are published only after the save succeeds; a failed save throws first and
        // nothing is announced.
        await PublishDomainEventsAsync(setting.GetDomainEvents());
        return CommandResult.Create(_localizer[SettingsResource.Settings_Updated], setting.Id);
    }
}
