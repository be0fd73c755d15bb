/*
 * Wraps a native gtkhtml embedded-object container as a Gtk bin: the constructor copies its four
 * strings to native memory, creates the native widget at the given size, and frees the copies. Two
 * events attach handlers to the draw_gdk and draw_print signals by name.
 */
namespace Gtk {

	using System;
	using System.Runtime.InteropServices;

	public class HTMLEmbedded : Gtk.Bin {

		public HTMLEmbedded (IntPtr raw) : base (raw) {}

		[DllImport ("gtkhtml-3.14")]
		static extern IntPtr gtk_html_embedded_new (IntPtr classid, IntPtr name, IntPtr type, IntPtr data, int width, int height);

		/// <summary>
		/// The copies are freed only after the native constructor returns, since it reads them
		/// during the call; width and height pass through unchanged.
		/// </summary>
		public HTMLEmbedded (string classid, string name, string type, string data, int width, int height) : base (IntPtr.Zero)
		{
			IntPtr native_classid = GLib.Marshaller.StringToPtrGStrdup (classid);
			IntPtr native_name = GLib.Marshaller.StringToPtrGStrdup (name);
			IntPtr native_type = GLib.Marshaller.StringToPtrGStrdup (type);
			IntPtr native_data = GLib.Marshaller.StringToPtrGStrdup (data);
			Raw = gtk_html_embedded_new (native_classid, native_name, native_type, native_data, width, height);
			GLib.Marshaller.Free (native_classid);
			GLib.Marshaller.Free (native_name);
			GLib.Marshaller.Free (native_type);
			GLib.Marshaller.Free (native_data);
		}

		[DllImport ("gtkhtml-3.14")]
		static extern IntPtr gtk_html_embedded_get_type ();

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_html_embedded_get_type ());
			}
		}

		/// <summary>
		/// The tests see Arg2 to Arg5 as the emitted pixmap, GC and two integers; for draw_print,
		/// Arg2 is the print context.
		/// </summary>
		[GLib.Signal ("draw_gdk")]
		public event Gtk.DrawGdkHandler DrawGdk {
			add {
				GLib.Signal.Lookup (this, "draw_gdk", typeof (Gtk.DrawGdkArgs)).AddDelegate (value);
			}
			remove {
				GLib.Signal.Lookup (this, "draw_gdk", typeof (Gtk.DrawGdkArgs)).RemoveDelegate (value);
			}
		}

		[GLib.Signal ("draw_print")]
		public event Gtk.DrawPrintHandler DrawPrint {
			add {
				GLib.Signal.Lookup (this, "draw_print", typeof (Gtk.DrawPrintArgs)).AddDelegate (value);
			}
			remove {
				GLib.Signal.Lookup (this, "draw_print", typeof (Gtk.DrawPrintArgs)).RemoveDelegate (value);
			}
		}
	}
}
