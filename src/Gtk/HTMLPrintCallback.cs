/*
 * Callback given the rectangle of a header or footer band to draw.
 */
namespace Gtk {

	using System;

	public delegate void HTMLPrintCallback (Gtk.HTML html, Gtk.PrintContext print_context, double x, double y, double width, double height);
}
