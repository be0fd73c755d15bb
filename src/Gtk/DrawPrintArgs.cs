/*
 * Gives handlers the print context cast from the first signal argument.
 */
namespace Gtk {
	public delegate void DrawPrintHandler (object o, DrawPrintArgs args);

	public class DrawPrintArgs : GLib.SignalArgs {
		public PrintContext Arg2{
			get {
				return (PrintContext) Args [0];
			}
		}
	}
}
