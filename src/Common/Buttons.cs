namespace Ixdalin.Ace.Dialog.Framework.Common
{
	/// <summary>
	/// Defines predefined button collections for dialog modules.
	/// </summary>
	public static class Buttons
	{
		/// <summary>
		/// Navigation buttons found on dialogs: First, Previous, Next, Last, List.
		/// Individual buttons are defined using <see cref="DialogButtons"/>.
		/// </summary>
		public static readonly DialogButtons Navigate = DialogButtons.First
			| DialogButtons.Previous
			| DialogButtons.Next
			| DialogButtons.Last
			| DialogButtons.List;
	}
}
