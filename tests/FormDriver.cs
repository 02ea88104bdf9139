using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace DeviceManagement.Tests
{
    /// <summary>
    /// Drives forms as a person would: reads their private controls, calls their handlers and
    /// answers the modal boxes they show.
    /// </summary>
    internal static class FormDriver
    {
        public static T Get<T>(object owner, string name)
        {
            var type = owner.GetType();
            FieldInfo field = null;
            while (field == null && type != null)
            {
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                type = type.BaseType;
            }
            return (T)field.GetValue(owner);
        }

        public static void Call(object owner, string handler)
        {
            var method = owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(owner, method.GetParameters().Length == 0 ? null : new object[] { null, EventArgs.Empty });
        }

        public static string Texts(Control control)
        {
            return control.Text + "|" + string.Join("|", control.Controls.Cast<Control>().Select(Texts));
        }

        /// <summary>The lines of a message box that lists them (the per-person transfer errors).</summary>
        public static IEnumerable<string> MessageLines(Form box)
        {
            return box.Controls.Find("listBoxMessages", true).OfType<ListBox>().SelectMany(list => list.Items.Cast<string>());
        }

        /// <summary>
        /// Runs action; each modal box it shows (the program's message boxes, FrmGenMessage, the pick
        /// lists) is first given to onShown, then closed with answer. Returns the boxes' texts.
        /// </summary>
        public static List<string> Answering(DialogResult answer, Action action, Action<Form> onShown = null)
        {
            var shown = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (onShown != null) onShown(form);
                    shown.Add(Texts(form) + string.Join("|", form.Controls.OfType<ListBox>().SelectMany(l => l.Items.Cast<object>())));
                    form.DialogResult = answer;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return shown;
        }
    }
}
