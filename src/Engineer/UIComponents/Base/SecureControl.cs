/*
 * Enables or disables a user control by comparing a shared access level with the level the control
 * requires. It subscribes to the access level's change event when built and unsubscribes on
 * dispose, and both that event and a new SecurityLevel recompute Enabled through SecurityUpdate.
 */
using System.ComponentModel;

using System.Windows.Forms;



using Engineer.Data.Security;

using Engineer.Controller;



namespace Engineer.UIComponents.Base {
  public class SecureControl : UserControl {
    ushort security_level;

    [Description("Defines the securitylevel from which to enable this control."), Category("Security"), DefaultValue(0), Bindable(BindableSupport.Yes)]
    public ushort SecurityLevel {
      get { return security_level; }
      set {
        if (security_level != value) {
          security_level = value;
          SecurityUpdate();
        }
      }
    }

    private readonly PropertyChangedEventHandler accessChanged;

    public SecureControl() {
      // The handler is kept in a field so Dispose can remove this same delegate instance.
      accessChanged = (sender, e) => { SecurityUpdate(); };
      SecurityControl.AccessLevel.PropertyChanged += accessChanged;
    }

    /// <summary>
    /// The access level outlives the control, so it lets go of it here.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing)
        SecurityControl.AccessLevel.PropertyChanged -= accessChanged;
      base.Dispose(disposing);
    }

    protected virtual void SecurityUpdate() {
      // Off the UI thread, the update is re-queued onto it, because Enabled must be set there.
      if (this.InvokeRequired) {
        this.BeginInvoke(new MethodInvoker(SecurityUpdate));
        return;
      }

      // Equal levels enable the control: access 3 with level 3 enables it, and access 2 with level
      // 3 disables it.
      this.Enabled = SecurityControl.AccessLevel.Value >= security_level;
    }
  }
}
