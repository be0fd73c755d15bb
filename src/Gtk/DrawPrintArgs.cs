namespace Gtk {
	public class DrawPrintArgs : GLib.SignalArgs {
		public PrintContext Arg2{
			get {
				// The print context is the signal's only argument, at index 0.
				return (PrintContext) Args [0];
			}
		}
	}
}
