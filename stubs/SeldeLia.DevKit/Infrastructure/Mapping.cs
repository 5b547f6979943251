// Stand-in for the SeldeLia DevKit framework: a module's AutoMapper profiles and mapping actions, built from DI.
using Microsoft.Extensions.DependencyInjection;

namespace SeldeLia.DevKit.Infrastructure.Mapping;

public static class MappingExtensions
{
    public static IServiceCollection AddMappingProfileFromAssemblyContaining<T>(this IServiceCollection services)
        => services.AddAutoMapper(typeof(T).Assembly);
}
