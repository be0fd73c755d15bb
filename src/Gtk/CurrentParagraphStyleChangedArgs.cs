/*
 * Gives handlers the new paragraph style, cast from the first stored signal argument.
 */
namespace Gtk {
	public delegate void CurrentParagraphStyleChangedHandler (object o, CurrentParagraphStyleChangedArgs args);

	public class CurrentParagraphStyleChangedArgs : GLib.SignalArgs {
		public HTMLParagraphStyle NewStyle{
			get {
				return (HTMLParagraphStyle) Args [0];
			}
		}
	}
}
