/*
 * Carries a single Cancel flag, false by default, that event handlers can set.
 */
using System;

namespace WizardBase
{
  public class WizardClickEventArgs : EventArgs
  {
    private bool cancel;
    public bool Cancel
    {
      get
      {
        return this.cancel; 
      }
      set
      {
        this.cancel = value;
      }
    }


  }
}
