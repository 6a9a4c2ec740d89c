/*
 * Reflection helpers for tests that drive WinForms controls. Field and Call start at the object's
 * runtime type and walk up through each base type, searching only the members declared at each
 * level, so private members of base classes are found too. Call matches by name and argument count
 * and rethrows the invoked method's own exception. Mouse, Click and Host are built on these. The
 * assembly attribute turns off parallel test runs, so tests that show forms run one at a time.
 */
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace JsDraw.Tests
{
    /// <summary>
    /// Drives controls the way a user does: mouse and key events are delivered through the
    /// controls' own On… handlers, and designer fields are looked up by name.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Public and non-public instance members; static members are not searched.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object owner, string name)
        {
            for (System.Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                // DeclaredOnly keeps each lookup to one level, so a field in a derived type is
                // found before a base field of the same name.
                FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            for (System.Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Any | BindingFlags.DeclaredOnly))
                {
                    // Only the parameter count is compared, so the first method with that name and
                    // count at the most derived level is invoked.
                    if (m.Name == name && m.GetParameters().Length == args.Length)
                    {
                        // TargetInvocationException is unwrapped so Assert.Throws sees the type
                        // the method threw; throwing InnerException restarts its stack trace.
                        try { return m.Invoke(owner, args); }
                        catch (TargetInvocationException e) { throw e.InnerException; }
                    }
                }
            }
            throw new MissingMethodException(name);
        }

        public static void Mouse(Control c, string what, MouseButtons button, int x, int y, int clicks = 1)
        {
            // what is joined to OnMouse to form the method name, so it must be a suffix such as
            // Move, Down or Up; the wheel delta is always 0.
            Call(c, "OnMouse" + what, new MouseEventArgs(button, clicks, x, y, 0));
        }

        /// <summary>Moves over (x, y), presses and releases the button there.</summary>
        public static void Click(Control c, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            // The move comes first so the control sees the pointer at the spot before the press.
            Mouse(c, "Move", MouseButtons.None, x, y, 0);
            Mouse(c, "Down", button, x, y);
            Mouse(c, "Up", button, x, y);
        }

        public static Form Host(Control c, int width = 800, int height = 600)
        {
            Form f = new Form();
            f.ClientSize = new System.Drawing.Size(width, height);
            // Filling the form gives the control the requested client size.
            c.Dock = DockStyle.Fill;
            f.Controls.Add(c);
            f.Show();
            // Pending window messages are processed so the shown form is created and laid out
            // before the test continues.
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// Thrown with the missing member's name as the message.
        /// </summary>
        private class MissingFieldException : System.Exception { public MissingFieldException(string n) : base(n) { } }
        private class MissingMethodException : System.Exception { public MissingMethodException(string n) : base(n) { } }
    }
}
