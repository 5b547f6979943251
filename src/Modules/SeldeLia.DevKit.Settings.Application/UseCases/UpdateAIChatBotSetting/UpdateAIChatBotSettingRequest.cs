/*
 * Command carrying three chat bot visibility flags, copied from primary-constructor parameters
 * into get-only properties so they cannot change once built.
 */
using SeldeLia.DevKit.Application.Commands;

namespace SeldeLia.DevKit.Settings.UseCases.UpdateAIChatBotSetting;

internal class UpdateAIChatBotSettingRequest(bool enableChatBotClient, bool showChatBotWidgetOnWebsite, bool showChatBotWidgetInUserPanel) : BaseCommand {
    public bool EnableChatBotClient { get; } = enableChatBotClient;
    public bool ShowChatBotWidgetOnWebsite { get; } = showChatBotWidgetOnWebsite;
    public bool ShowChatBotWidgetInUserPanel { get; } = showChatBotWidgetInUserPanel;
}
