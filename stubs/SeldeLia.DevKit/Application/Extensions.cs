// Stand-in for the SeldeLia DevKit framework: what a module registers of the framework.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using SeldeLia.DevKit.Application.Services;

namespace SeldeLia.DevKit.Application.Extensions;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection RegisterHandlers(this IServiceCollection services, Type type)
        => services.AddMediatR(configuration => configuration.RegisterServicesFromAssembly(type.Assembly));

    public static IServiceCollection RegisterBaseModule(this IServiceCollection services, Assembly assembly)
    {
        services.TryAddScoped<IRequestDispatcher, RequestDispatcher>();
        return services;
    }
}
