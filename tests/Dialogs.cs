using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Answers each modal dialog that opens while an action runs, as a person would, by pressing
/// its accept button (or its cancel button), and tells the captions of the dialogs it answered.
/// </summary>
static class Dialogs
{
    public static List<string> Answer(Action action, bool accept = true)
    {
        List<string> captions = new List<string>();
        List<Form> answered = new List<Form>();
        Timer timer = new Timer();
        timer.Interval = 100;
        timer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f.Modal && f.Visible && !answered.Contains(f))
                {
                    answered.Add(f);
                    captions.Add(f.Text);
                    IButtonControl button = accept ? f.AcceptButton : f.CancelButton;
                    if (button != null)
                        button.PerformClick();
                    else
                        f.DialogResult = accept ? DialogResult.OK : DialogResult.Cancel;
                    break;
                }
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
            timer.Dispose();
        }
        return captions;
    }

    /// <summary>Reads a private field of the form, such as a control or a dialog.</summary>
    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }

    /// <summary>Calls an event handler the designer wires, as the control would.</summary>
    public static void Raise(object owner, string handler, EventArgs e)
    {
        owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, new object[] { owner, e });
    }
}
