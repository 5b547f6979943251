/*
 * Extension method that seeds a default Setting document, built for the resolved culture, when the
 * settings collection is empty.
 */
using System;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Settings.Domain;
using Microsoft.Extensions.DependencyInjection;
using MongoDB.Driver;

namespace SeldeLia.DevKit.Settings.Infrastructure;

internal static class SettingsDbSeeder
{
    public static void SeedSettingsData(this IServiceProvider serviceProvider) {
        // A dedicated scope lets scoped services such as the repository and culture be resolved
        // outside a request.
        using var scope = serviceProvider.CreateScope();
        var dbContext = scope.ServiceProvider.GetService<SettingsDbContext>();

        SeedSettings(scope, dbContext);
    }

    private static void SeedSettings(this IServiceScope serviceScope, SettingsDbContext dbContext) {
        // The check makes seeding safe to repeat on every startup. Existing settings are never
        // overwritten.
        if (dbContext.AppSettings.Find(u => true).Any()) {
            return; // Settings already seeded
        }
        var settingsRepository = serviceScope.ServiceProvider.GetService<ISettingRepository>();
        var setting = Setting.CreateDefault(serviceScope.ServiceProvider.GetService<ICulture>());
        settingsRepository.Add(setting);
    }
}
