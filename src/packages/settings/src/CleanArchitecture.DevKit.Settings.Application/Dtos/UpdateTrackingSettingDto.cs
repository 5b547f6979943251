/*
 * Carries the tracking switch plus its age and per-entity record limits.
 */
namespace SeldeLia.DevKit.Settings.Dtos;

public class UpdateTrackingSettingDto
{
  public bool Enabled { get; set; }
  public int DaysRetentionLimit { get; set; }
  public int MaxRecordsPerEntity { get; set; }
}
