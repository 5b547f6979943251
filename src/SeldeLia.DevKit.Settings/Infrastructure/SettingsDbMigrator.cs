/*
 * Opens a fresh dependency-injection scope on the service provider, resolves the settings database
 * context and a migration runner there, builds a fixed list of migrations bound to that context,
 * and passes each to the runner in list order.
 */
using System;
using System.Collections.Generic;
using SeldeLia.DevKit.Infrastructure.Database.Migrations;
using SeldeLia.DevKit.Settings.Infrastructure.DbMigrations;
using Microsoft.Extensions.DependencyInjection;

namespace SeldeLia.DevKit.Settings.Infrastructure;

internal static class SettingsDbMigrator {
    public static void MigrateDatabase(this IServiceProvider serviceProvider) {
        using var scope = serviceProvider.CreateScope();
        var dbContext = scope.ServiceProvider.GetService<SettingsDbContext>();

        var dbMigrationRunner = scope.ServiceProvider.GetService<IDbMigrationRunner>();
        var migrations = new List<IDbMigration>();
        // Migrations
        migrations.Add(new RenameAuthorizationToIdentity(dbContext));
        migrations.Add(new RemoveGatewayFromPayment(dbContext));

        // The runner gets migrations in the order they were added above.
        foreach (var migration in migrations) {
            dbMigrationRunner.ApplyMigration(migration);
        }
    }
}
