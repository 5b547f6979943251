using MongoDB.Bson;
using MongoDB.Driver;
using SeldeLia.DevKit.Settings.Services;
namespace SeldeLia.DevKit.Settings.Tests;
public class SmokeTests
{
    [Fact]
    public async Task Smoke()
    {
        using var module = SettingsModule.Started();
        var result = await module.Get<ISettingService>().GetSetting();
        Assert.True(result.IsSuccess, result.Error);
        Console.WriteLine(module.AppSettings.Find(FilterDefinition<BsonDocument>.Empty).First().ToJson());
    }
}
