/*
 * Displays the active preset's name and appends a single "*" once anything in the workspace
 * changes after that preset became active. A pool change calls Bind, which hooks the active
 * preset. When the preset changes, the text is reset, the dirty flag is cleared, and Monitor walks
 * the workspace's object graph, hooking every notifier it finds. Changed marshals each
 * notification to the UI thread before marking the label.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Engineer.Data;

namespace Engineer.Controls
{
    class DirtyLabel: Label
    {
        /// <summary>
        /// True once the asterisk has been added, so later changes add no more; only
        /// ActivePresetChanged clears it.
        /// </summary>
        private bool isDirty;

        public DirtyLabel()
        {
            // Removing first keeps this label at one subscription; the static event holds the
            // label until Dispose detaches it.
            Static.PoolChanged -= Static_PoolChanged;
            Static.PoolChanged += Static_PoolChanged;
        }

        void Static_PoolChanged(object sender, EventArgs e)
        {
            Bind();
        }

        public void Bind()
        {
            // Each pool change calls Bind, so unsubscribing first stops handlers stacking on the
            // same preset.
            Static.PresetPool.ActivePreset.PropertyChanged -= ActivePresetChanged;
            Static.PresetPool.ActivePreset.PropertyChanged += ActivePresetChanged;

            this.Text = Static.PresetPool.ActivePreset.Value;
            if (this.Text.Equals(string.Empty))
                this.Text = "(No preset active)";
        }

        private void ActivePresetChanged(object sender, PropertyChangedEventArgs e)
        {
            this.Text = Static.PresetPool.ActivePreset.Value;
            if (this.Text.Equals(string.Empty))
                this.Text = "(No preset active)";
            // Cleared before monitoring so the freshly reset text starts clean under the new
            // hooks.
            isDirty = false;
            Monitor(Static.Workspace);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Static.PoolChanged -= Static_PoolChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The values of the monitored target, each with the handler attached to it.
        /// </summary>
        private readonly List<INotifiedDataChange> watched = new List<INotifiedDataChange>();

        /// <summary>
        /// Watches every value reachable from the target, as ComBinding finds them, in place of
        /// the last target's; a change marks the label.
        /// </summary>
        public void Monitor(object target)
        {
            // Detach, clear and re-walk under one lock so concurrent calls can't interleave their
            // hooks.
            lock (watched)
            {
                foreach (INotifiedDataChange n in watched)
                    n.PropertyChanged -= Changed;
                watched.Clear();
                Watch(target, new HashSet<object>());
            }
        }

        private void Watch(object target, HashSet<object> seen)
        {
            // An already-seen object is skipped, so cycles terminate and a value reached twice
            // gets one handler.
            if (target == null || !seen.Add(target)) return;
            INotifiedDataChange notifier = target as INotifiedDataChange;
            if (notifier != null)
            {
                notifier.PropertyChanged += Changed;
                watched.Add(notifier);
            }
            // Dictionaries are walked by value only; their keys are never watched.
            if (target is IDictionary)
            {
                foreach (object value in ((IDictionary)target).Values)
                    Watch(value, seen);
            }
            else if (target is ICollection)
            {
                foreach (object value in (ICollection)target)
                    Watch(value, seen);
            }
            if (!(target is IBaseDataContainer)) return;
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Only the field's declared type is checked, so an object-typed field holding a
                // notifier is not followed.
                if (typeof(INotifiedDataChange).IsAssignableFrom(field.FieldType) || typeof(IBaseDataContainer).IsAssignableFrom(field.FieldType) || typeof(ICollection).IsAssignableFrom(field.FieldType))
                    Watch(field.GetValue(target), seen);
            }
        }

        private void Changed(object sender, PropertyChangedEventArgs e)
        {
            // A change raised off the UI thread is posted to it; if no window handle exists yet,
            // it is dropped.
            if (InvokeRequired)
            {
                if (IsHandleCreated) BeginInvoke(new PropertyChangedEventHandler(DirtyLabel_PropertyChanged), sender, e);
            }
            else
                DirtyLabel_PropertyChanged(sender, e);
        }

        private void DirtyLabel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // For example, "Default" becomes "Default*", and further changes leave it unchanged.
            if (!isDirty)
                this.Text += "*";
            isDirty = true;
        }
    }
}
