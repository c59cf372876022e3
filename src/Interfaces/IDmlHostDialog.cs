using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.Dialog.Framework.Interfaces
{
	/// <summary>
	/// Exposes AMS interface from dialog.
	/// Modules can use this interface to retrieve information from AMS and/or interact with controls.
	/// </summary>
	public interface IDmlHostDialog
	{
		/// <summary>
		/// Equivalent to DML's GUI/SETSTA.
		/// </summary>
		void EnableButton(int button, bool enable);  

		/// <summary>
		/// Equivalent to DML's SYS/GETCLIENTS.
		/// </summary>
		Dictionary<string, string> GetClients();

		/// <summary>
		/// Retrieves an api token using identity server
		/// </summary>
		string GetIdentityServerToken();

		/// <summary>
		/// Retrieves the dlg manager BFF url
		/// </summary>
		string GetDlgMgrBFFUrl();
	}
}
