/*
 * Handles UpdateTrackingSettingRequest by loading the settings record, throwing SettingNotFound
 * when it is missing, applying the three values through UpdateTracking, and saving with the
 * version read beforehand. It then publishes the entity's domain events and returns the localized
 * success message with the setting's id.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Settings.Domain;
using SeldeLia.DevKit.Settings.Exceptions;
using SeldeLia.DevKit.Settings.Resources;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Settings.UseCases.UpdateTrackingSetting;

internal class UpdateTrackingSettingUseCase(ISettingRepository settingRepository
	, IRequestDispatcher requestDispatcher
	, ILogger<UpdateTrackingSettingUseCase> logger
	, IStringLocalizer<SettingsResource> localizer)
	: BaseCommandHandler(requestDispatcher, logger)
	, IRequestHandler<UpdateTrackingSettingRequest, CommandResult>
{
	private readonly ISettingRepository _settingRepository = settingRepository;
	private readonly IStringLocalizer<SettingsResource> _localizer = localizer;

	public async Task<CommandResult> Handle(UpdateTrackingSettingRequest request,
		CancellationToken cancellationToken)
	{
		var setting = await _settingRepository.GetAsync();
		if (setting is null)
		{
			throw SettingsExceptions.SettingNotFound();
		}

		// Held from before the mutation, so the save gets the version as loaded rather than one
		// changed by UpdateTracking.
		var versionBeforeChange = setting.Version;

		// Unlike the other settings updates, this call takes no culture or encryption service.
		setting.UpdateTracking(request.Enabled, request.DaysRetentionLimit, request.MaxRecordsPerEntity);
		await _settingRepository.ConcurrencySafeUpdateAsync(setting, versionBeforeChange);
		await PublishDomainEventsAsync(domainEvents: setting.GetDomainEvents());

		return CommandResult.Create(message: _localizer[SettingsResource.Settings_Updated], id: setting.Id);
	}
}
