/*
 * Callback drawing a header or footer band for a zero-based page.
 */
namespace Gtk {

	using System;

	public delegate void HTMLPrintDrawFunc (Gtk.HTML html, Gtk.PrintOperation operation, Gtk.PrintContext context, int page_nr, Pango.Rectangle rec);
}
