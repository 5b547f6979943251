/*
 * Checks what UseSettingsModule does to stored settings on start. One test writes an old-shaped
 * document into a module that has not been started and then starts it. The other starts the same
 * module twice.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using SeldeLia.DevKit.Settings.Services;

namespace SeldeLia.DevKit.Settings.Tests;

public class StartupTests
{
    [Fact]
    public void Start_migrates_a_document_of_an_older_version()
    {
        using var module = new SettingsModule();
        module.AppSettings.InsertOne(new BsonDocument
        {
            { "Authorization", new BsonDocument("EnableRegister", true) },
            { "Payment", new BsonDocument { { "Gateway", "Stripe" }, { "Currency", "USD" } } }
        });

        // Starting after the insert lets migration see the old document. The assertions then
        // expect Authorization renamed to Identity, and Payment reduced to its Currency with
        // Gateway dropped.
        module.Provider.UseSettingsModule();

        var stored = module.AppSettings.Find(FilterDefinition<BsonDocument>.Empty).Single();
        Assert.False(stored.Contains("Authorization"));
        Assert.True(stored["Identity"]["EnableRegister"].AsBoolean);
        Assert.Equal(new BsonDocument("Currency", "USD"), stored["Payment"]);
    }

    [Fact]
    public async Task Start_seeds_the_default_settings_once()
    {
        using var module = SettingsModule.Started();
        // This second start runs on the same database. Finding a single document afterwards shows
        // that seeding adds nothing when settings already exist.
        module.Provider.UseSettingsModule();

        Assert.Single(module.AppSettings.Find(FilterDefinition<BsonDocument>.Empty).ToList());
        Assert.True((await module.Get<ISettingService>().GetSetting()).IsSuccess);
    }
}
