/*
 * Shows that ISettingAccessorService serves cached settings: a change written straight to the
 * AppSettings collection stays unseen until an update goes through ISettingService.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Settings.Dtos;
using SeldeLia.DevKit.Settings.Services;

namespace SeldeLia.DevKit.Settings.Tests;

public class SettingAccessorServiceTests
{
    [Fact]
    public async Task Settings_are_kept_in_the_cache_until_an_update_publishes_SettingUpdated()
    {
        using var module = SettingsModule.Started();
        var first = module.Get<ISettingAccessorService>().Settings;
        Assert.Equal((await module.Get<ISettingService>().GetSetting()).Value.Id, first.Id);
        Assert.True(first.Tracking.Enabled);

        module.AppSettings.UpdateOne(FilterDefinition<BsonDocument>.Empty, Builders<BsonDocument>.Update.Set("Tracking.Enabled", false));
        // Still true: the raw database change is not seen through the cache.
        Assert.True(module.Get<ISettingAccessorService>().Settings.Tracking.Enabled);

        await module.Get<ISettingService>().UpdateMonitoringSetting(new UpdateMonitoringSettingDto { MetricsDaysRetentionLimit = 5, LogsDaysRetentionLimit = 5 });
        var fresh = module.Get<ISettingAccessorService>().Settings;
        // The raw Tracking change now shows as well, so the cache was reloaded from the database
        // rather than patched with the update alone.
        Assert.False(fresh.Tracking.Enabled);
        Assert.Equal(5, fresh.Monitoring.LogsDaysRetentionLimit);
    }
}
