using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Answers each modal dialog that opens while an action runs, as a person would, by pressing
/// its accept button (or its cancel button), and tells the captions of the dialogs it answered.
/// A dialog without such a button, which closes by itself, is left alone.
/// </summary>
static class Dialogs
{
    public static List<string> Answer(Action action, bool accept = true, Action<Form> fill = null)
    {
        List<string> captions = new List<string>();
        List<Form> answered = new List<Form>();
        Timer timer = new Timer();
        timer.Interval = 100;
        timer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms)
            {
                IButtonControl button = accept ? f.AcceptButton : f.CancelButton;
                if (f.Modal && f.Visible && button != null && !answered.Contains(f))
                {
                    answered.Add(f);
                    captions.Add(f.Text);
                    if (fill != null)
                        fill(f);
                    // Pressed after this tick, so the timer goes on answering what the press opens.
                    f.BeginInvoke((MethodInvoker)button.PerformClick);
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

    /// <summary>Types a file name into a file dialog's name box, which holds the name it proposes.</summary>
    public static Action<Form> FileName(string proposed, string path)
    {
        return delegate(Form f)
        {
            foreach (Control c in All(f))
            {
                if (c is ComboBox && c.Text == proposed)
                    c.Text = path;
            }
        };
    }

    private static IEnumerable<Control> All(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            yield return c;
            foreach (Control child in All(c))
                yield return child;
        }
    }

    /// <summary>Reads a private field of the form, such as a control or a dialog.</summary>
    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }

    /// <summary>Calls an event handler the designer wires, as the control (sender) would.</summary>
    public static void Raise(object owner, string handler, EventArgs e, object sender = null)
    {
        owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, new object[] { sender ?? owner, e });
    }
}
