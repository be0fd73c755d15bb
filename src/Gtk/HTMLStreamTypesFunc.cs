/*
 * Callback supplying the type string a stream reports through Types.
 */
namespace Gtk {

	using System;

	public delegate string HTMLStreamTypesFunc (Gtk.HTMLStream stream);
}
