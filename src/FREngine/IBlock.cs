using System;
using System.Runtime.InteropServices;

namespace FREngine
{
	/// <summary>
	/// Represents IBlock interface.
	/// Class is a part of MiReader object model.
	/// </summary>
	[ComImport, Guid("11001003-0000-1056-976E-008048D53AE3"), TypeIdentifier]
	public interface IBlock
	{
		/// <summary>
		/// Returns this block as a barcode block; DispId 21 must match the engine's interface.
		/// </summary>
		[DispId(21)]
		[return: MarshalAs(UnmanagedType.Interface)]
		BarcodeBlock GetAsBarcodeBlock();
	}
}
