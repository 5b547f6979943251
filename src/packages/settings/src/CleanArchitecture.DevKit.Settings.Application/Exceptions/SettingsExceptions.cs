/*
 * Builds the application exception for a missing setting, pairing the message key
 * Setting_Not_Found with SettingsResource; each call returns a new instance.
 */
using SeldeLia.DevKit.Core.Exceptions;
using SeldeLia.DevKit.Settings.Resources;

namespace SeldeLia.DevKit.Settings.Exceptions;

internal static class SettingsExceptions
{

  internal static SeldeLia.DevKit.Application.Exceptions.ApplicationException SettingNotFound() 
    => new("Setting_Not_Found", typeof(SettingsResource));
}
