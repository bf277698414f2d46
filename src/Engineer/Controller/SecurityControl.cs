/*
 * Keeps four access-level passwords in memory, checks logins against them and sets the shared
 * AccessLevel to the matching slot plus one. Passwords arrive through SetPassword, and changes
 * made locally go out through ChangePassword, which pushes them to the protocol handler.
 */
using System;
using Engineer;
using Engineer.Data;
using Engineer.Controller;
using Engineer.Wizzards;
using System.Windows.Forms;
using Engineer.Data.Security;

namespace Engineer.Controller
{
    static class SecurityControl
    {
        internal static AccessLevel AccessLevel = new AccessLevel(0);

        /// <summary>
        /// Slot a holds the password for access level a + 1; the slots are null until
        /// ResetPasswords or SetPassword fills them.
        /// </summary>
        static String[] _passwords = new String[4];

        internal static void ResetPasswords()
        {
            for (Int32 a = 0; a < 4; a++)
                _passwords[a] = String.Empty;
        }

        internal static void SetPassword(Int32 index, String password)
        {
            if (index > 3) return;
            // Stored trimmed and upper-cased; Login and ChangePassword compare without regard to
            // case, so the stored case does not affect them.
            password = password.Trim().ToUpper();
            if (!String.Equals(_passwords[index], password))
            {
                _passwords[index] = password;

                // A change to the highest slot opens a modal login dialog on the main form's UI
                // thread, then tells the protocol handler that a password was entered; any
                // exception there is swallowed.
                if (index == 3)
                {
                    Static.FormsPool.GetForm(Formnames.MainForm).Invoke(new MethodInvoker(delegate()
                    {
                        try
                        {
                            LoginForm lf = new LoginForm();
                            lf.StartPosition = FormStartPosition.CenterScreen;
                            lf.ShowDialog(Static.FormsPool.GetForm(Formnames.MainForm));
                            Static.Communication.protocolHandler.PasswordEntered();
                        }
                        catch (Exception)
                        {
                        }
                    }));
                }
            }
        }

        internal static Boolean Login(String pass)
        {
            for (UInt16 a = 0; a < 4; a++)
            {
                // The scan starts at slot 0 and the first match wins; for example, a match in slot
                // 2 sets AccessLevel to 3.
                if (String.Equals(pass, _passwords[a], StringComparison.InvariantCultureIgnoreCase))
                {
                    AccessLevel.Value = (UInt16)(a + 1);
                    return true;
                }
            }
            return false;
        }

        internal static Boolean ChangePassword(Int32 level, String pass, IWin32Window owner)
        {
            // Check that password isn't already in use
            for (Int32 a = 0; a < _passwords.Length; a++)
            {
                // The level's own slot may match, so re-entering the same password is not refused.
                // Letter case is ignored, as Login ignores it.
                if (String.Equals(pass, _passwords[a], StringComparison.InvariantCultureIgnoreCase) && (level - 1) != a)
                {
                    MessageBox.Show(owner,
                        "The password you entered is already in use for a different acceslevel, please enter a password that's unique from other passwords in use.",
                        "Can't use this pasword",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return false;
                }
            }
            // Apply
            level--;
            _passwords[level] = pass;
            Static.Communication.protocolHandler.SendNewPassword(level, pass);
            // If the changed level is the user's current level, the handler is asked to
            // authenticate the user again.
            if (level + 1 == AccessLevel.Value)
            {
                Static.Communication.protocolHandler.RequestUserAuthentication(true);
            }
            return true;
        }
    }
}
