/*
 * Registers the settings module's handlers, database context, repository, services, mapping
 * profiles and validators in the DI container, and at startup migrates and then seeds the settings
 * database. All registration is skipped when the license check fails.
 */
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Application.Extensions;
using SeldeLia.DevKit.Infrastructure.Services.LicenseValidator;
using SeldeLia.DevKit.Settings.Infrastructure;
using SeldeLia.DevKit.Settings.Domain;
using SeldeLia.DevKit.Settings.Services;
using SeldeLia.DevKit.Infrastructure.Mapping;
using FluentValidation;
using SeldeLia.DevKit.Contracts.Services;

namespace SeldeLia.DevKit.Settings;

public static class Startup
{
    public static void AddSettingsModule(this IServiceCollection services)
    {
        // A failed license check returns before anything is registered, so none of the module's
        // services end up in the container.
        if (!LicenseValidatorService.ValidateLicense(services, 0, "Settings"))
        {
            return;
        }

        services.RegisterHandlers(typeof(Startup));
        AddMongoDbContext(services);
        AddDomainServices(services);
        AddServices(services);
        services.AddMappingProfileFromAssemblyContaining<Infrastructure.MappingProfile>();
        services.RegisterBaseModule(typeof(Startup).Assembly);
        services.AddValidatorsFromAssembly(typeof(Startup).Assembly);
    }

    public static void UseSettingsModule(this IServiceProvider serviceProvider)
    {
        // Migration runs before seeding, so the seed step works against the migrated database.
        Infrastructure.SettingsDbMigrator.MigrateDatabase(serviceProvider);
        Infrastructure.SettingsDbSeeder.SeedSettingsData(serviceProvider);
    }

    private static void AddMongoDbContext(this IServiceCollection services)
    {
        // Registered as scoped, so each DI scope gets one context instance.
        services.AddScoped<SettingsDbContext>();
    }

    public static void AddDomainServices(this IServiceCollection services)
    {
        services.AddScoped<ISettingRepository, SettingRepository>();
    }

    public static void AddServices(this IServiceCollection services)
    {
        services.AddScoped<ISettingService, SettingService>();
        services.AddScoped<ISettingAccessorService, SettingAccessorService>();
    }
}
