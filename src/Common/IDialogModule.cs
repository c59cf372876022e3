namespace Ixdalin.Ace.Dialog.Framework.Common
{
	/// <summary>
	/// Interface description for an UI dialog. Must be implemented by all dialogs displayed by the dialog manager.
	/// </summary>
	public interface IDialogModule
	{
		#region Methods

		/// <summary>
		/// Called by the dialog manager to determine which buttons should be enabled for this dialog.
		/// Equivalent to DML's DISIO/BUTTONS.
		/// The dialog my enable/disable these buttons later on using: DISIO/BUTTON.
		/// </summary>
		/// <returns>
		/// Default button status message: 64 (Save is denied for new records -> no data available)
		/// </returns>
		long GetSupportedButtons();
		/// <summary>
		/// Called by the dialog manager after the dialog has been created. Equivalent to DML's DIOINI.
		/// During this phase, the dialog may perform its initialization.
		/// </summary>
		/// <returns>
		/// true if successful, false otherwise.
		/// </returns>
		bool Initialize();
		/// <summary>
		/// Called by the dialog manager when the dialog is about to close. Equivalent to DML's DIOEND.
		/// WARNING: it's highly recommended to unregister ExecuteAsync callbacks registered with the dialog manager
		/// or you will experience performance issues on subsequent dialog activations.
		/// </summary>
		void Terminate();
		/// <summary>
		/// Called by the dialog manager when the dialog is being refocused. Equivalent to DML's DIOSTT.
		/// </summary>
		void Activate();
		/// <summary>
		/// Called by the dialog manager when the dialog is about to be defocused. Equivalent to DML's DIOLST.
		/// </summary>
		void Deactivate();
		/// <summary>
		/// Called by the dialog manager to check whether or not changes were made on the dialog. Equivalent to DML's SIOCHG. 
		/// </summary>
		bool HasChanges();
		/// <summary>
		/// Called by the dialog manager to validate changes. Equivalent to DML's SIOVAL.
		/// </summary>
		/// <returns>
		/// true if successful, false otherwise.
		/// </returns>
		bool ValidateChanges();
		/// <summary>
		/// Called by the dialog manager after changes have been validated. Equivalent to DML's DIOSAV.
		/// The dialog should store the changes here and return true. That's all the dialog manager needs.
		/// It's entirely up to the dialog to actually commit the changes to the datasource if need be.
		/// </summary>
		/// <returns>
		/// true if successful, false otherwise.
		/// </returns>
		bool Save();
		/// <summary>
		/// Called by the dialog manager after save is successful. Equivalent to DML's DIOSAV with /EMPTYCUR=0.
		/// </summary>
		void RefreshData();
		/// <summary>
		/// Called by the dialog manager after save is successful with or without commit changed. Equivalent to DML's DIOSAV with /EMPTYCUR=1.
		/// </summary>
		void EmptyCur();
		/// <summary>
		/// Called by the dialog manager when printing is performed. Equivalent to DML's DIOPRN.
		/// </summary>
		void Print();
		#endregion Methods
	}
}
