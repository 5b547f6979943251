/*
 * Carries day counts for how long metrics and logs are kept.
 */
namespace SeldeLia.DevKit.Settings.Dtos;

public class UpdateMonitoringSettingDto
{
  public int MetricsDaysRetentionLimit { get; set; }

  public int LogsDaysRetentionLimit { get; set; }

}
