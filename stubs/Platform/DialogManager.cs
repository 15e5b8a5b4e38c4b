// Stand-in for the native dialog plugin (DialogManager): records the button labels set and the
// dialogs asked for; a test answers the open dialog (Answer), which calls back the caller's handler.
using System.Collections.Generic;

public class DialogManager
{
    static DialogManager current;

    public static DialogManager Instance => current ?? (current = new DialogManager());

    /// <summary>One dialog asked for, with the labels in force when it was shown.</summary>
    public sealed class Dialog
    {
        public string message, decideLabel, cancelLabel, closeLabel;
        public bool answered, result;
        internal System.Action<bool> callback;
    }

    /// <summary>Stand-in only: the labels set last by SetLabel.</summary>
    public string decideLabel, cancelLabel, closeLabel;

    /// <summary>Stand-in only: every dialog shown, in order.</summary>
    public readonly List<Dialog> shown = new List<Dialog>();

    public void SetLabel(string decide, string cancel, string close)
    {
        decideLabel = decide;
        cancelLabel = cancel;
        closeLabel = close;
    }

    public void ShowSelectDialog(string message, System.Action<bool> callback)
    {
        shown.Add(new Dialog
        {
            message = message, decideLabel = decideLabel, cancelLabel = cancelLabel, closeLabel = closeLabel,
            callback = callback,
        });
    }

    /// <summary>Stand-in only: the latest dialog not yet answered, or null.</summary>
    public Dialog pending
    {
        get
        {
            for (int i = shown.Count - 1; i >= 0; i--) if (!shown[i].answered) return shown[i];
            return null;
        }
    }

    /// <summary>Stand-in only: the player presses decide (true) or cancel/close (false) on the open dialog.</summary>
    public void Answer(bool result)
    {
        Dialog d = pending;
        if (d == null) throw new System.InvalidOperationException("No dialog is open.");
        d.answered = true;
        d.result = result;
        d.callback?.Invoke(result);
    }

    /// <summary>Stand-in only: a fresh instance with no labels and no dialogs.</summary>
    public static void Reset() => current = null;
}
