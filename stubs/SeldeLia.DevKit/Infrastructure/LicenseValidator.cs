// Stand-in for the SeldeLia DevKit framework's licence check: it always refuses, and nothing makes it pass.
using Microsoft.Extensions.DependencyInjection;

namespace SeldeLia.DevKit.Infrastructure.Services.LicenseValidator;

public static class LicenseValidatorService
{
    public static bool ValidateLicense(IServiceCollection services, int productId, string moduleName) => false;
}
