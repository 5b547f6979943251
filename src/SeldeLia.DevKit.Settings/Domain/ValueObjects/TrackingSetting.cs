/*
 * Controls tracking: whether it is on, how many days records are kept, and a per-entity record cap
 * from 1 to 12000. Every instance comes through a private constructor that runs CheckPolicies, so
 * even CreateDefault is validated.
 */
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects;

public record TrackingSetting : BaseValueObject
{
    private const int MAX_RECORDS_LIMIT = 12000;
    private const int DEFAULT_DAYSRETENTIONLIMIT = 1826;

    public bool Enabled { get; private set; }
    public int DaysRetentionLimit { get; private set; }
    public int MaxRecordsPerEntity { get; private set; }

    private TrackingSetting(bool enabled, int daysRetentionLimit, int maxRecordsPerEntity)
    {
        Enabled = enabled;
        DaysRetentionLimit = daysRetentionLimit;
        MaxRecordsPerEntity = maxRecordsPerEntity;

        CheckPolicies();
    }

    public static TrackingSetting CreateDefault()
    {
        return new TrackingSetting(enabled: true, daysRetentionLimit: DEFAULT_DAYSRETENTIONLIMIT, maxRecordsPerEntity: MAX_RECORDS_LIMIT);
    }

    public static TrackingSetting Create(bool enabled, int daysRetentionLimit, int maxRecordsPerEntity)
    {
        return new TrackingSetting(enabled, daysRetentionLimit, maxRecordsPerEntity);
    }

    /// <summary>
    /// The rules apply even when Enabled is false. Checks run cap-high, cap-low, then days:
    /// maxRecordsPerEntity 12001 throws the max-range error. A cap of 0 with daysRetentionLimit 0
    /// throws only the record minimum error, and 12000 with 1 day passes.
    /// </summary>
    protected override void CheckPolicies()
    {
        if (MaxRecordsPerEntity > MAX_RECORDS_LIMIT)
        {
            throw SettingExceptions.MaxRecordsPerEntityMaxRangeIsInvalid(MAX_RECORDS_LIMIT);
        }

        if (MaxRecordsPerEntity < 1)
        {
            throw SettingExceptions.MaxRecordsPerEntityMinRangeIsInvalid();
        }

        if (DaysRetentionLimit < 1)
        {
            throw SettingExceptions.DaysRetentionLimitMinRangeIsInvalid();
        }
    }
}
