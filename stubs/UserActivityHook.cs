// Stand-in for the Windows-only global mouse and keyboard hook (SetWindowsHookEx) the editor
// names as gma.System.Windows.UserActivityHook. The editor only declares a field of this type
// and never installs the hook, so the stand-in is an empty class.
namespace gma.System.Windows
{
  public class UserActivityHook
  {
  }
}
