/*
 * Drives WinForms controls from tests the way a user would. Host shows a control in a form at the
 * screen's top-left, or shows it directly if it is itself a form, then pumps pending messages. All
 * and Find walk the control tree, and Field and Call reach non-public members by reflection. Type,
 * Key and AnswerFileDialog raise what typing, a key press or a file dialog answer would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// Minimal WinForms helpers: host a control, reach its parts, act as the user would.
static class Ui
{
    public static T Host<T>(T c, int width = 1200) where T : Control
    {
        var f = new Form { Width = width, Height = 600, StartPosition = FormStartPosition.Manual, Left = 0, Top = 0 };
        if (c is Form) { ((Form)(object)c).Show(); } else { c.Dock = DockStyle.Fill; f.Controls.Add(c); f.Show(); }
        // Pumping messages here lets creation and layout finish before the test touches the
        // control.
        Application.DoEvents();
        return c;
    }

    /// <summary>
    /// The walk is depth-first and lists each parent before its children.
    /// </summary>
    public static IEnumerable<Control> All(Control c) =>
        c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));

    /// <summary>
    /// First throws InvalidOperationException when no control of that type exists.
    /// </summary>
    public static T Find<T>(Control c) => All(c).OfType<T>().First();

    public static T Field<T>(object o, string name)
    {
        // The loop climbs base types, since private fields of a base type are not found on the
        // derived type. If no type has the name, t becomes null and the next GetField call throws.
        for (var t = o.GetType(); ; t = t.BaseType)
        {
            var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (f != null) return (T)f.GetValue(o);
        }
    }

    public static object Call(object o, string name, params object[] args) =>
        o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);

    // The user types text into a box and moves on.
    public static void Type(Control box, string text)
    {
        box.Text = text;
        // Invoking the protected OnLeave runs Leave handlers without moving the focus.
        typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
    }

    // The user presses a key on a control.
    public static void Key(Control c, Keys key) =>
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { new KeyEventArgs(key) });

    // Answers the next open/save file dialog with the given path.
    public static void AnswerFileDialog(string path)
    {
        // It is a WinForms timer, so its ticks run on the UI thread and keep firing while the
        // modal dialog's message loop runs. It must be started before the dialog is shown.
        var t = new Timer { Interval = 200 };
        t.Tick += (s, e) =>
        {
            // Until a dialog form appears, each tick returns early and polling goes on every 200
            // ms.
            var dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().FullName.Contains("CommonDialog"));
            if (dlg == null) return;
            t.Stop();
            // The editable combo box is taken as the file-name box, then the Open or Save button
            // is clicked.
            All(dlg).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            All(dlg).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        };
        t.Start();
    }
}
