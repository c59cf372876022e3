using System;

namespace Ixdalin.Ace.Dialog.Framework.Common
{
	/// <summary>
	/// Defines standard dialog buttons that can be used in dialog modules.
	/// </summary>
	[Flags]
	public enum DialogButtons
	{
		/// <summary>
		/// Each value is a distinct power of two so buttons combine with |. New entries must keep
		/// doubling and stay within int.
		/// </summary>
		Seek            = 1,
		First           = 2,
		Previous        = 4,
		Next            = 8,
		Last            = 16,
		List            = 32,
		Save            = 64,
		Delete          = 128,
		New             = 256,
		Copy            = 512,
		Paste           = 1024,
		Popup           = 2048,
		Help            = 4096,
		Print           = 8192,
		Preview         = 16384,
		Clients         = 32768,
		Expand          = 65536,
		Refresh         = 131072,
		LogBook         = 262144,
		Clone           = 524288,
	}
}
