using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace WizardBase
{
	internal class WizardStepCollectionEditor : CollectionEditor
	{
		// constructor ////////////////////////////////////////////////////////

		public WizardStepCollectionEditor(Type type)
			: base(type)
		{
		}

		// protected methods //////////////////////////////////////////////////

		protected override Type[] CreateNewItemTypes()
		{
			// Only these three step types are offered when adding items in the designer.
			return new Type[] {typeof(StartStep), typeof(IntermediateStep), typeof(FinishStep)};
		}

		// public methods ///////////////////////////////////////////////////

		// override
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			WizardStepCollection col = (WizardStepCollection)value;

			Object retval;

			// The count is taken before the editor opens so a removal can be detected afterwards.
			int count = col.Count;

			// get designer
			WizardControl wizardControl = col.Owner;
			// Throws if the container is not an IDesignerHost; a null host is handled in
			// SelectWizard.
			IDesignerHost host = (IDesignerHost)context.Container;

			// show editor
			retval = base.EditValue(context, provider, value);

			// if count stayed the same, don't bother
			// resetting
			if(col.Count >= count) {
				// Reselection happens only when steps were removed, since the current selection
				// may point at a deleted step.
				return retval;
			}

			SelectWizard(wizardControl, host);

			return retval;            
		}

		// private methods ////////////////////////////////////////////////////
		private void SelectWizard(WizardControl wizardControl, IDesignerHost host) {
			// check to see that we got a wizard control
			if(null == wizardControl) {
				return;
			}

			// check to see if we got a host
			if(null == host) {
				return;
			}

			// get designer
			WizardDesigner wizardDesigner = 
				(WizardDesigner)host.GetDesigner(wizardControl);

			// check to see that we were given a designer
			if(null == wizardDesigner) {
				return;
			}

			// get access to the selection service
			ISelectionService selectionService = 
				(ISelectionService)host.GetService(typeof(ISelectionService));

			// check to see if we got the service
			if(null == selectionService) {
				return;
			}

			// select the wizard
			object[] objects = { wizardControl };
			// Replaces the current selection with the wizard control itself, so the designer no
			// longer shows a removed step.
			selectionService.SetSelectedComponents(objects, SelectionTypes.Replace);
		}
	}
}
