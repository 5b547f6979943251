/*
 * Carries an update of the tracking settings: an on/off switch, a retention period in days and a
 * per-entity record cap, none of them validated here.
 */
using SeldeLia.DevKit.Application.Commands;

namespace SeldeLia.DevKit.Settings.UseCases.UpdateTrackingSetting;

internal class UpdateTrackingSettingRequest(bool enabled, int daysRetentionLimit, int maxRecordsPerEntity)
	: BaseCommand
{
	public bool Enabled { get; } = enabled;
	public int DaysRetentionLimit { get; } = daysRetentionLimit;
	public int MaxRecordsPerEntity { get; } = maxRecordsPerEntity;
}
