/*
 * Callback run when a stream is closed, with its final status.
 */
namespace Gtk {

	using System;

	public delegate void HTMLStreamCloseFunc (Gtk.HTMLStream stream, Gtk.HTMLStreamStatus status);
}
