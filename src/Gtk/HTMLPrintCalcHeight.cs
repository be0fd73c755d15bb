/*
 * Callback returning a header or footer band height for print runs.
 */
namespace Gtk {

	using System;

	public delegate int HTMLPrintCalcHeight (Gtk.HTML html, Gtk.PrintOperation operation, Gtk.PrintContext context);
}
