/*
 * Carries an update of monitoring settings: the days of metrics and of logs to keep, as two ints
 * with no range check here.
 */
using SeldeLia.DevKit.Application.Commands;

namespace SeldeLia.DevKit.Settings.UseCases.UpdateMonitoringSetting
{
	internal class UpdateMonitoringSettingRequest(int metricsDaysRetentionLimit, int logsDaysRetentionLimit)
		: BaseCommand
	{
		public int MetricsDaysRetentionLimit { get; } = metricsDaysRetentionLimit;
		public int LogsDaysRetentionLimit { get; } = logsDaysRetentionLimit;
	}
}
