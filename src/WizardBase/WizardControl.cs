using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace WizardBase
{
    /// <summary>
    /// Shows one step at a time above a Back, Next/Finish, Cancel and Help button bar.
    /// </summary>
    [Designer(typeof(WizardDesigner))]
    public class WizardControl : UserControl
    {
        private readonly WizardStepCollection wizardSteps;
        private readonly FlowLayoutPanel buttonBar = new FlowLayoutPanel();
        private readonly Button backButton;
        private readonly Button nextButton;
        private readonly Button cancelButton;
        private readonly Button helpButton;
        private WizardStep currentStep;
        private int currentStepIndex;
        private bool raisingClick;
        private bool backButtonEnabled = true;
        private bool nextButtonEnabled = true;
        private bool cancelButtonEnabled = true;
        private bool helpButtonEnabled = true;
        private bool backButtonVisible = true;
        private bool nextButtonVisible = true;
        private bool cancelButtonVisible = true;
        private bool helpButtonVisible = true;

        /// <summary>
        /// Raised by Next on any step but the last, before moving; Cancel stops the move.
        /// </summary>
        public event WizardNextButtonClickEventHandler NextButtonClick;

        /// <summary>
        /// Raised by Back before moving; Cancel stops the move.
        /// </summary>
        public event WizardClickEventHandler BackButtonClick;

        /// <summary>
        /// Raised by Next on the last step, where the button reads "Finish".
        /// </summary>
        public event EventHandler FinishButtonClick;

        public WizardControl()
        {
            wizardSteps = new WizardStepCollection(this);
            buttonBar.Dock = DockStyle.Bottom;
            buttonBar.Height = 40;
            buttonBar.FlowDirection = FlowDirection.RightToLeft;
            buttonBar.Padding = new Padding(8, 6, 8, 0);
            buttonBar.BackColor = SystemColors.Control;
            buttonBar.ForeColor = SystemColors.ControlText;
            // Right to left: Help ends up rightmost, Back leftmost.
            helpButton = AddButton("Help", null);
            cancelButton = AddButton("Cancel", CancelClicked);
            nextButton = AddButton("Next >", NextClicked);
            backButton = AddButton("< Back", BackClicked);
            Controls.Add(buttonBar);
            UpdateButtons();
        }

        [Editor(typeof(WizardStepCollectionEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(WizardCollectionEnumConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WizardStepCollection WizardSteps
        {
            get { return wizardSteps; }
        }

        /// <summary>
        /// 0-based index of the shown step. While a click event runs it is the index before the move.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentStepIndex
        {
            get { return currentStepIndex; }
        }

        private bool IsLastStep
        {
            get { return currentStepIndex >= wizardSteps.Count - 1; }
        }

        [DefaultValue(true)]
        public bool BackButtonEnabled
        {
            get { return backButtonEnabled; }
            set { backButtonEnabled = value; UpdateButtons(); }
        }

        [DefaultValue(true)]
        public bool NextButtonEnabled
        {
            get { return nextButtonEnabled; }
            set { nextButtonEnabled = value; UpdateButtons(); }
        }

        [DefaultValue(true)]
        public bool CancelButtonEnabled
        {
            get { return cancelButtonEnabled; }
            set { cancelButtonEnabled = value; UpdateButtons(); }
        }

        [DefaultValue(true)]
        public bool HelpButtonEnabled
        {
            get { return helpButtonEnabled; }
            set { helpButtonEnabled = value; UpdateButtons(); }
        }

        [DefaultValue(true)]
        public bool BackButtonVisible
        {
            get { return backButtonVisible; }
            set { backButtonVisible = value; UpdateButtons(); }
        }

        [DefaultValue(true)]
        public bool NextButtonVisible
        {
            get { return nextButtonVisible; }
            set { nextButtonVisible = value; UpdateButtons(); }
        }

        [DefaultValue(true)]
        public bool CancelButtonVisible
        {
            get { return cancelButtonVisible; }
            set { cancelButtonVisible = value; UpdateButtons(); }
        }

        [DefaultValue(true)]
        public bool HelpButtonVisible
        {
            get { return helpButtonVisible; }
            set { helpButtonVisible = value; UpdateButtons(); }
        }

        /// <summary>
        /// Puts a step added to the collection into Controls, hidden and in front of the button bar,
        /// so the bar keeps its place at the bottom.
        /// </summary>
        internal void AddStepControl(WizardStep step)
        {
            step.Visible = false;
            Controls.Add(step);
            step.BringToFront();
        }

        /// <summary>
        /// Called after every change to the steps. Outside a click it shows the current step
        /// again, found by reference; a click re-finds it itself once its event has run.
        /// </summary>
        internal void OnStepsChanged()
        {
            if (!raisingClick)
            {
                ShowStep(FindCurrentStep());
            }
        }

        private Button AddButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.UseVisualStyleBackColor = true;
            if (click != null)
            {
                button.Click += click;
            }
            buttonBar.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Index of the current step in the list; if it was removed, its old index.
        /// </summary>
        private int FindCurrentStep()
        {
            int index = currentStep == null ? -1 : wizardSteps.IndexOf(currentStep);
            return index < 0 ? currentStepIndex : index;
        }

        /// <summary>
        /// Shows the step at index (kept within the list) and hides the others.
        /// </summary>
        private void ShowStep(int index)
        {
            index = Math.Max(0, Math.Min(index, wizardSteps.Count - 1));
            currentStepIndex = index;
            currentStep = wizardSteps.Count > 0 ? wizardSteps[index] : null;
            foreach (WizardStep step in wizardSteps)
            {
                step.Visible = step == currentStep;
            }
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            backButton.Enabled = backButtonEnabled && currentStepIndex > 0;
            nextButton.Enabled = nextButtonEnabled && wizardSteps.Count > 0;
            nextButton.Text = IsLastStep ? "Finish" : "Next >";
            cancelButton.Enabled = cancelButtonEnabled;
            helpButton.Enabled = helpButtonEnabled;
            backButton.Visible = backButtonVisible;
            nextButton.Visible = nextButtonVisible;
            cancelButton.Visible = cancelButtonVisible;
            helpButton.Visible = helpButtonVisible;
        }

        private void NextClicked(object sender, EventArgs e)
        {
            if (wizardSteps.Count == 0)
            {
                return;
            }
            if (!IsLastStep)
            {
                Navigate(1);
            }
            else if (FinishButtonClick != null)
            {
                FinishButtonClick(this, EventArgs.Empty);
            }
        }

        private void BackClicked(object sender, EventArgs e)
        {
            if (currentStepIndex > 0)
            {
                Navigate(-1);
            }
        }

        /// <summary>
        /// Raises Next (offset 1) or Back (offset -1), then moves unless a handler cancelled. The
        /// handler may have rebuilt the list, so the current step is found again by reference
        /// first; if it was removed, the step now at its old place is shown and no move is made.
        /// </summary>
        private void Navigate(int offset)
        {
            WizardClickEventArgs args = offset > 0 ? new WizardNextButtonClickEventArgs() : new WizardClickEventArgs();
            raisingClick = true;
            try
            {
                if (offset > 0 && NextButtonClick != null)
                {
                    NextButtonClick(this, (WizardNextButtonClickEventArgs)args);
                }
                else if (offset < 0 && BackButtonClick != null)
                {
                    BackButtonClick(this, args);
                }
            }
            finally
            {
                raisingClick = false;
            }
            int index = currentStep == null ? -1 : wizardSteps.IndexOf(currentStep);
            ShowStep(index < 0 ? currentStepIndex : args.Cancel ? index : index + offset);
        }

        /// <summary>
        /// Cancel closes the form the wizard sits on.
        /// </summary>
        private void CancelClicked(object sender, EventArgs e)
        {
            Form form = FindForm();
            if (form != null)
            {
                form.DialogResult = DialogResult.Cancel;
                form.Close();
            }
        }
    }
}
