/*
 * Builds a dependency-injection container for the settings module's host. MongoDB points at one
 * process-wide MongoStandInServer, and each instance uses a fresh GUID as its database name, so
 * tests never see each other's data. Started runs UseSettingsModule after building, which migrates
 * and seeds the settings document. Constructing an instance directly lets a test write data before
 * that happens.
 */
using System.Globalization;
using EasyCaching.Core;
using FluentValidation;
using Microsoft.Extensions.DependencyInjection;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDb.StandIn;
using SeldeLia.DevKit.Application.Extensions;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Infrastructure.Database;
using SeldeLia.DevKit.Infrastructure.Database.Migrations;
using SeldeLia.DevKit.Infrastructure.Mapping;
using SeldeLia.DevKit.Infrastructure.Services;
using SeldeLia.DevKit.Settings.Infrastructure;

namespace SeldeLia.DevKit.Settings.Tests;

// The host's part and what AddSettingsModule registers behind its licence check, against a database of its own on the MongoDB stand-in.
internal sealed class SettingsModule : IDisposable
{
    /// <summary>
    /// Static, so it is started once for all tests. Port 0 is passed, and the connection string
    /// below uses whatever Server.Port reports.
    /// </summary>
    private static readonly MongoStandInServer Server = MongoStandInServer.Start(0);

    public SettingsModule(string culture = "en-US")
    {
        // Sets the UI culture that localized resources read. The registered ICulture stays en-US
        // whatever culture is passed.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddLocalization();
        services.AddSingleton<ICulture>(new CultureService("en-US"));
        services.AddSingleton<IEncryptionService>(new AesEncryptionService("tests"));
        services.AddSingleton<IEasyCachingProvider, InMemoryCachingProvider>();
        services.AddSingleton(new MongoDbSettings { ConnectionString = $"mongodb://127.0.0.1:{Server.Port}", DatabaseName = Guid.NewGuid().ToString("N") });
        services.AddSingleton<IDbMigrationRunner, MongoDbMigrationRunner>();

        // All three assembly scans use Startup's assembly, so handlers, base-module registrations
        // and validators come from the settings project.
        services.RegisterHandlers(typeof(Startup));
        services.AddScoped<SettingsDbContext>();
        services.AddDomainServices();
        services.AddServices();
        services.AddMappingProfileFromAssemblyContaining<MappingProfile>();
        services.RegisterBaseModule(typeof(Startup).Assembly);
        services.AddValidatorsFromAssembly(typeof(Startup).Assembly);
        Provider = services.BuildServiceProvider();
    }

    public ServiceProvider Provider { get; }

    /// <summary>
    /// Each call opens a new scope, so no two calls share a scoped instance such as
    /// SettingsDbContext.
    /// </summary>
    public T Get<T>() => Provider.CreateScope().ServiceProvider.GetRequiredService<T>();

    public IMongoCollection<BsonDocument> AppSettings => Get<SettingsDbContext>().GetCollection("CB_AppSettings");

    public static SettingsModule Started(string culture = "en-US")
    {
        var module = new SettingsModule(culture);
        module.Provider.UseSettingsModule();
        return module;
    }

    public void Dispose() => Provider.Dispose();
}
