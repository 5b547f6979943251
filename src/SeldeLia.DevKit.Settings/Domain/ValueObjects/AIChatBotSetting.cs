/*
 * Holds three independent on/off switches for a chatbot client and where its widget appears. The
 * constructor is private, so instances come only from the two static factories.
 */
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Settings.Domain.ValueObjects;

public record AIChatBotSetting : BaseValueObject
{
    public bool EnableChatBotClient { get; private set; }
    public bool ShowChatBotWidgetOnWebsite { get; private set; }
    public bool ShowChatBotWidgetInUserPanel { get; private set; }

    /// <summary>
    /// Assigns the flags before calling CheckPolicies, so any rule added there would see the final
    /// values.
    /// </summary>
    private AIChatBotSetting(bool enableChatBotClient, bool showChatBotWidgetOnWebsite, bool showChatBotWidgetInUserPanel)
    {
        EnableChatBotClient = enableChatBotClient;
        ShowChatBotWidgetOnWebsite = showChatBotWidgetOnWebsite;
        ShowChatBotWidgetInUserPanel = showChatBotWidgetInUserPanel;

        CheckPolicies();
    }

    /// <summary>
    /// The default turns every switch on.
    /// </summary>
    public static AIChatBotSetting CreateDefault()
    {
        return new AIChatBotSetting(
            enableChatBotClient: true,
            showChatBotWidgetOnWebsite: true,
            showChatBotWidgetInUserPanel: true);
    }

    public static AIChatBotSetting Create(bool enableChatBotClient, bool showChatBotWidgetOnWebsite, bool showChatBotWidgetInUserPanel)
    {
        return new AIChatBotSetting(
            enableChatBotClient,
            showChatBotWidgetOnWebsite,
            showChatBotWidgetInUserPanel);
    }

    /// <summary>
    /// Imposes no rules, so every combination of the three flags is accepted.
    /// </summary>
    protected override void CheckPolicies()
    {
    }
}
