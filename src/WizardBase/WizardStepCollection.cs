using System;
using System.Collections.ObjectModel;

namespace WizardBase
{
    /// <summary>
    /// The steps of a wizard, in order. Adding a step puts it into the owner's Controls; removing
    /// or clearing takes it out again.
    /// </summary>
    public class WizardStepCollection : Collection<WizardStep>
    {
        private readonly WizardControl owner;

        public WizardStepCollection(WizardControl owner)
        {
            this.owner = owner;
        }

        public WizardControl Owner
        {
            get { return owner; }
        }

        protected override void InsertItem(int index, WizardStep item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            base.InsertItem(index, item);
            owner.AddStepControl(item);
            owner.OnStepsChanged();
        }

        protected override void SetItem(int index, WizardStep item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            WizardStep old = this[index];
            base.SetItem(index, item);
            if (!Contains(old))
            {
                owner.Controls.Remove(old);
            }
            owner.AddStepControl(item);
            owner.OnStepsChanged();
        }

        protected override void RemoveItem(int index)
        {
            WizardStep step = this[index];
            base.RemoveItem(index);
            if (!Contains(step))
            {
                owner.Controls.Remove(step);
            }
            owner.OnStepsChanged();
        }

        protected override void ClearItems()
        {
            foreach (WizardStep step in this)
            {
                owner.Controls.Remove(step);
            }
            base.ClearItems();
            owner.OnStepsChanged();
        }
    }
}
