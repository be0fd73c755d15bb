/*
 * Binds the native gtkhtml widget to a Gtk# layout: constructors set or adopt the native handle,
 * and each other member forwards to a native function or signal through that handle. Strings are
 * copied to native memory for one call and freed afterwards, callbacks are wrapped as native
 * delegates that the library invokes while saving or printing, and signals are looked up by name.
 * A native print error becomes a GLib.GException.
 */
namespace Gtk {

	using System;
	using System.Runtime.InteropServices;

	public class HTML : Gtk.Layout {

		public HTML (IntPtr raw) : base (raw) {}

		[DllImport ("gtkhtml-3.14")]
		static extern IntPtr gtk_html_new ();

		/// <summary>
		/// The base gets a null handle first; setting Raw to the widget from the native constructor
		/// then binds this object to it.
		/// </summary>
		public HTML () : base (IntPtr.Zero)
		{
			Raw = gtk_html_new ();
		}

		[DllImport ("gtkhtml-3.14")]
		static extern IntPtr gtk_html_get_type ();

		/// <summary>
		/// new hides the layout's GType so this class reports the native gtkhtml type.
		/// </summary>
		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_html_get_type ());
			}
		}

		/// <summary>
		/// Handlers are added and removed by looking the signal up by name on this instance; the
		/// args type given decides the class that carries the emitted value, such as NewStyle.
		/// </summary>
		[GLib.Signal ("current_paragraph_style_changed")]
		public event Gtk.CurrentParagraphStyleChangedHandler CurrentParagraphStyleChanged {
			add {
				GLib.Signal.Lookup (this, "current_paragraph_style_changed", typeof (Gtk.CurrentParagraphStyleChangedArgs)).AddDelegate (value);
			}
			remove {
				GLib.Signal.Lookup (this, "current_paragraph_style_changed", typeof (Gtk.CurrentParagraphStyleChangedArgs)).RemoveDelegate (value);
			}
		}

		[GLib.Signal ("current_paragraph_alignment_changed")]
		public event Gtk.CurrentParagraphAlignmentChangedHandler CurrentParagraphAlignmentChanged {
			add {
				GLib.Signal.Lookup (this, "current_paragraph_alignment_changed", typeof (Gtk.CurrentParagraphAlignmentChangedArgs)).AddDelegate (value);
			}
			remove {
				GLib.Signal.Lookup (this, "current_paragraph_alignment_changed", typeof (Gtk.CurrentParagraphAlignmentChangedArgs)).RemoveDelegate (value);
			}
		}

		[GLib.Signal ("current_paragraph_indentation_changed")]
		public event Gtk.CurrentParagraphIndentationChangedHandler CurrentParagraphIndentationChanged {
			add {
				GLib.Signal.Lookup (this, "current_paragraph_indentation_changed", typeof (Gtk.CurrentParagraphIndentationChangedArgs)).AddDelegate (value);
			}
			remove {
				GLib.Signal.Lookup (this, "current_paragraph_indentation_changed", typeof (Gtk.CurrentParagraphIndentationChangedArgs)).RemoveDelegate (value);
			}
		}

		[GLib.Signal ("cursor_move")]
		public event Gtk.CursorMoveHandler CursorMove {
			add {
				GLib.Signal.Lookup (this, "cursor_move", typeof (Gtk.CursorMoveArgs)).AddDelegate (value);
			}
			remove {
				GLib.Signal.Lookup (this, "cursor_move", typeof (Gtk.CursorMoveArgs)).RemoveDelegate (value);
			}
		}

		[DllImport ("gtkhtml-3.14")]
		static extern void gtk_html_load_from_string (IntPtr raw, IntPtr str, int len);

		public void LoadFromString (string str)
		{
			// The copy is NUL-terminated and passed with length -1 instead of a count, and it is
			// freed as soon as the native call returns.
			IntPtr native_str = GLib.Marshaller.StringToPtrGStrdup (str);
			gtk_html_load_from_string (Handle, native_str, -1);
			GLib.Marshaller.Free (native_str);
		}

		[DllImport ("gtkhtml-3.14")]
		static extern bool gtk_html_save (IntPtr raw, GtkSharp.HTMLSaveReceiverFnNative receiver, IntPtr data);

		/// <summary>
		/// Returns the native result; the tests see false when the receiver returns false, which
		/// stops further calls, or when it throws.
		/// </summary>
		public bool Save (Gtk.HTMLSaveReceiverFn receiver)
		{
			GtkSharp.HTMLSaveReceiverFnWrapper receiver_wrapper = new GtkSharp.HTMLSaveReceiverFnWrapper (receiver);
			// No user data is passed; the receiver reaches native code only through the wrapper.
			return gtk_html_save (Handle, receiver_wrapper.NativeDelegate, IntPtr.Zero);
		}

		[DllImport ("gtkhtml-3.14")]
		static extern void gtk_html_print_page_with_header_footer (IntPtr raw, IntPtr context, double header_height, double footer_height, GtkSharp.HTMLPrintCallbackNative header_print, GtkSharp.HTMLPrintCallbackNative footer_print, IntPtr user_data);

		/// <summary>
		/// Prints one page into context with bands reserved at top and bottom; for heights 40 and
		/// 25 the tests see the header at (0, 0, width, 40) and the footer at (0, height - 25,
		/// width, 25).
		/// </summary>
		public void PrintPageWithHeaderFooter (Gtk.PrintContext context, double header_height, double footer_height, Gtk.HTMLPrintCallback header_print, Gtk.HTMLPrintCallback footer_print)
		{
			GtkSharp.HTMLPrintCallbackWrapper header_print_wrapper = new GtkSharp.HTMLPrintCallbackWrapper (header_print);
			GtkSharp.HTMLPrintCallbackWrapper footer_print_wrapper = new GtkSharp.HTMLPrintCallbackWrapper (footer_print);
			gtk_html_print_page_with_header_footer (Handle, context == null ? IntPtr.Zero : context.Handle, header_height, footer_height, header_print_wrapper.NativeDelegate, footer_print_wrapper.NativeDelegate, IntPtr.Zero);
		}

		[DllImport ("gtkhtml-3.14")]
		static extern int gtk_html_print_operation_run (IntPtr raw, IntPtr operation, int action, IntPtr parent, GtkSharp.HTMLPrintCalcHeightNative calc_header_height, GtkSharp.HTMLPrintCalcHeightNative calc_footer_height, GtkSharp.HTMLPrintDrawFuncNative draw_header, GtkSharp.HTMLPrintDrawFuncNative draw_footer, IntPtr user_data, out IntPtr error);

		/// <summary>
		/// Lets gtkhtml lay out and print the whole document: the two height callbacks size the
		/// bands, and the draw callbacks get a zero-based page number and band rectangle for each
		/// page. A null operation or parent becomes a null pointer.
		/// </summary>
		public Gtk.PrintOperationResult PrintOperationRun (Gtk.PrintOperation operation, Gtk.PrintOperationAction action, Gtk.Window parent, Gtk.HTMLPrintCalcHeight calc_header_height, Gtk.HTMLPrintCalcHeight calc_footer_height, Gtk.HTMLPrintDrawFunc draw_header, Gtk.HTMLPrintDrawFunc draw_footer)
		{
			GtkSharp.HTMLPrintCalcHeightWrapper calc_header_height_wrapper = new GtkSharp.HTMLPrintCalcHeightWrapper (calc_header_height);
			GtkSharp.HTMLPrintCalcHeightWrapper calc_footer_height_wrapper = new GtkSharp.HTMLPrintCalcHeightWrapper (calc_footer_height);
			GtkSharp.HTMLPrintDrawFuncWrapper draw_header_wrapper = new GtkSharp.HTMLPrintDrawFuncWrapper (draw_header);
			GtkSharp.HTMLPrintDrawFuncWrapper draw_footer_wrapper = new GtkSharp.HTMLPrintDrawFuncWrapper (draw_footer);
			IntPtr error;
			int raw_ret = gtk_html_print_operation_run (Handle, operation == null ? IntPtr.Zero : operation.Handle, (int) action, parent == null ? IntPtr.Zero : parent.Handle, calc_header_height_wrapper.NativeDelegate, calc_footer_height_wrapper.NativeDelegate, draw_header_wrapper.NativeDelegate, draw_footer_wrapper.NativeDelegate, IntPtr.Zero, out error);
			// A set error pointer means the run failed, as when the export file cannot be written,
			// and it is thrown instead of returning a result.
			if (error != IntPtr.Zero)
				throw new GLib.GException (error);
			return (Gtk.PrintOperationResult) raw_ret;
		}
	}
}
