// Stand-in for MobileNativeDialog, MobileNativeMessage and MobileNativeRateUs (Mobile Native Popups plugin): each logs its title and message and answers with the button the host names. Compiled with the game (src/Game.csproj), since OnComplete carries the project's own MNDialogResult.
using System;

public class MobileNativeDialog
{
    private static readonly string[] s_buttons = { "Yes", "No" };
    private static readonly MNDialogResult[] s_results = { MNDialogResult.YES, MNDialogResult.NO };

    public Action<MNDialogResult> OnComplete;

    public MobileNativeDialog(string title, string message)
    {
        NativePopup.Show(title, message, s_buttons, index =>
        {
            if (OnComplete != null)
            {
                OnComplete(s_results[index]);
            }
        });
    }
}

public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message)
    {
        NativePopup.Show(title, message, new[] { "Ok" }, index => { });
    }
}

public class MobileNativeRateUs
{
    private static readonly string[] s_buttons = { "Rate", "Remind", "Decline" };
    private static readonly MNDialogResult[] s_results = { MNDialogResult.RATED, MNDialogResult.REMIND, MNDialogResult.DECLINED };

    private readonly string m_title;
    private readonly string m_message;

    public Action<MNDialogResult> OnComplete;

    public MobileNativeRateUs(string title, string message)
    {
        m_title = title;
        m_message = message;
    }

    public void SetAndroidAppUrl(string url)
    {
    }

    public void SetAppleId(string id)
    {
    }

    public void Start()
    {
        NativePopup.Show(m_title, m_message, s_buttons, index =>
        {
            if (OnComplete != null)
            {
                OnComplete(s_results[index]);
            }
        });
    }
}
