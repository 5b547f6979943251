using SeldeLia.DevKit.Domain.Specifications;
using SeldeLia.DevKit.Settings.Domain.SettingAggregate;

namespace SeldeLia.DevKit.Settings.Domain;

internal class EmailShouldBeEnabledIfNeededByIdentity : ISpecification<Setting>
{
    public bool IsSatisfiedBy(Setting setting) {
        // If any of the features that need email are enabled, the notification must also be active.
        return !(setting.Identity.SendWelcomeEmailOnRegister || setting.Identity.EnableEmailConfirmation || setting.Identity.ForceEmailConfirmationOnRegister) || setting.Email.Enabled;
    }
}
