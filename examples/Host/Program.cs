// A host's part: it registers what a DevKit host hands its modules, loads the Settings module and prints its settings.
using System.Text.Json;
using EasyCaching.Core;
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Infrastructure.Database;
using SeldeLia.DevKit.Infrastructure.Database.Migrations;
using SeldeLia.DevKit.Infrastructure.Services;
using SeldeLia.DevKit.Settings;
using SeldeLia.DevKit.Settings.Services;

// A set environment variable wins; an unset one gives the fallback.
static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;

var services = new ServiceCollection();
services.AddLogging();
services.AddLocalization();
services.AddSingleton<ICulture>(new CultureService());
// The key is read inside the factory, so a missing SETTINGS_ENCRYPTION_KEY throws when
// IEncryptionService is first resolved, not at registration.
services.AddSingleton<IEncryptionService>(_ => new AesEncryptionService(Environment.GetEnvironmentVariable("SETTINGS_ENCRYPTION_KEY")
    ?? throw new InvalidOperationException("Set SETTINGS_ENCRYPTION_KEY: the settings' secrets are encrypted with it.")));
services.AddSingleton<IEasyCachingProvider, InMemoryCachingProvider>();
services.AddSingleton(new MongoDbSettings
{
    ConnectionString = Setting("SETTINGS_MONGODB_CONNECTION_STRING", "mongodb://localhost:27017"),
    DatabaseName = Setting("SETTINGS_MONGODB_DATABASE", "DevKit")
});
services.AddSingleton<IDbMigrationRunner, MongoDbMigrationRunner>();
services.AddSettingsModule();

// A missing ISettingService registration is taken to mean the module was not added, and the run
// then ends with exit code 1 before a provider is built.
if (!services.Any(service => service.ServiceType == typeof(ISettingService)))
{
    Console.WriteLine("The Settings module was not added: its licence was refused.");
    return 1;
}

// UseSettingsModule runs on the built provider before the first read; the provider and the scope
// are disposed on return.
using var provider = services.BuildServiceProvider();
provider.UseSettingsModule();
using var scope = provider.CreateScope();
var result = await scope.ServiceProvider.GetRequiredService<ISettingService>().GetSetting();
// Success prints the settings as indented JSON and exits 0; failure prints the error and exits 1.
Console.WriteLine(result.IsSuccess ? JsonSerializer.Serialize(result.Value, new JsonSerializerOptions { WriteIndented = true }) : result.Error);
return result.IsSuccess ? 0 : 1;
