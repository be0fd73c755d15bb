/*
 * Receives saved output chunks; returning false stops the save.
 */
namespace Gtk {

	using System;

	public delegate bool HTMLSaveReceiverFn (IntPtr engine, string data);
}
