/*
 * Keeps how many days metrics and logs are retained. Each limit must be at least one day whenever
 * a caller supplies the values.
 */
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects;

public record MonitoringSetting : BaseValueObject
{
    public int MetricsDaysRetentionLimit { get; private set; }
    public int LogsDaysRetentionLimit { get; private set; }

    /// <summary>
    /// Used only by CreateDefault; sets both limits to 1826 without running CheckPolicies.
    /// </summary>
    private MonitoringSetting()
    {
        MetricsDaysRetentionLimit = 1826;
        LogsDaysRetentionLimit = 1826;
    }

    public MonitoringSetting(int metricsDaysRetentionLimit, int logsDaysRetentionLimit)
    {
        MetricsDaysRetentionLimit = metricsDaysRetentionLimit;
        LogsDaysRetentionLimit = logsDaysRetentionLimit;

        CheckPolicies();
    }

    public static MonitoringSetting CreateDefault()
    {
        return new MonitoringSetting();
    }

    public static MonitoringSetting Create(int metricsDaysRetentionLimit, int logsDaysRetentionLimit)
    {
        return new MonitoringSetting(metricsDaysRetentionLimit, logsDaysRetentionLimit);
    }

    /// <summary>
    /// Metrics is checked first, so with both limits at 0 only the metrics exception is thrown; a
    /// limit of 1 passes and there is no upper bound.
    /// </summary>
    protected override void CheckPolicies()
    {
        if (MetricsDaysRetentionLimit < 1)
        {
            throw SettingExceptions.MetricsDaysRetentionLimitMinRangeIsInvalid();
        }

        if (LogsDaysRetentionLimit < 1)
        {
            throw SettingExceptions.LogsDaysRetentionLimitMinRangeIsInvalid();
        }
    }
}
