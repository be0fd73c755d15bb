/*
 * Wraps a native gtkhtml stream whose writes, type query and close are routed back to three
 * managed callbacks. The constructor wraps the callbacks, keeps the wrappers in fields and creates
 * the native stream; Write, Types and Close each call into native code, which invokes the matching
 * callback with this stream.
 */
namespace Gtk {

	using System;
	using System.Runtime.InteropServices;

	public class HTMLStream : GLib.Opaque {

		/// <summary>
		/// Held for the stream's lifetime so the native delegates stay reachable for callbacks made
		/// after the constructor returns.
		/// </summary>
		GtkSharp.HTMLStreamTypesFuncWrapper types_func_wrapper;
		GtkSharp.HTMLStreamWriteFuncWrapper write_func_wrapper;
		GtkSharp.HTMLStreamCloseFuncWrapper close_func_wrapper;

		public HTMLStream (IntPtr raw) : base (raw) {}

		[DllImport ("gtkhtml-3.14")]
		static extern IntPtr gtk_html_stream_new (IntPtr html, GtkSharp.HTMLStreamTypesFuncNative types_func, GtkSharp.HTMLStreamWriteFuncNative write_func, GtkSharp.HTMLStreamCloseFuncNative close_func, IntPtr user_data);

		public HTMLStream (Gtk.HTML html, Gtk.HTMLStreamTypesFunc types_func, Gtk.HTMLStreamWriteFunc write_func, Gtk.HTMLStreamCloseFunc close_func)
		{
			types_func_wrapper = new GtkSharp.HTMLStreamTypesFuncWrapper (types_func);
			write_func_wrapper = new GtkSharp.HTMLStreamWriteFuncWrapper (write_func);
			close_func_wrapper = new GtkSharp.HTMLStreamCloseFuncWrapper (close_func);
			Raw = gtk_html_stream_new (html == null ? IntPtr.Zero : html.Handle, types_func_wrapper.NativeDelegate, write_func_wrapper.NativeDelegate, close_func_wrapper.NativeDelegate, IntPtr.Zero);
		}

		[DllImport ("gtkhtml-3.14")]
		static extern void gtk_html_stream_write (IntPtr raw, IntPtr buffer, UIntPtr size);

		/// <summary>
		/// size is passed as given, not computed from the string; the tests pass 2 for "é", its
		/// UTF-8 byte count.
		/// </summary>
		public void Write (string buffer, ulong size)
		{
			IntPtr native_buffer = GLib.Marshaller.StringToPtrGStrdup (buffer);
			gtk_html_stream_write (Handle, native_buffer, new UIntPtr (size));
			GLib.Marshaller.Free (native_buffer);
		}

		[DllImport ("gtkhtml-3.14")]
		static extern IntPtr gtk_html_stream_get_types (IntPtr raw);

		public string Types {
			get {
				// The returned native string is converted, then released by the marshaller.
				return GLib.Marshaller.PtrToStringGFree (gtk_html_stream_get_types (Handle));
			}
		}

		[DllImport ("gtkhtml-3.14")]
		static extern void gtk_html_stream_close (IntPtr raw, int status);

		public void Close (Gtk.HTMLStreamStatus status)
		{
			gtk_html_stream_close (Handle, (int) status);
		}
	}
}
