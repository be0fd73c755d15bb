/*
 * Gives delegate handlers the new paragraph alignment, cast from the signal's first stored
 * argument.
 */
namespace Gtk {
	public delegate void CurrentParagraphAlignmentChangedHandler (object o, CurrentParagraphAlignmentChangedArgs args);

	public class CurrentParagraphAlignmentChangedArgs : GLib.SignalArgs {
		public HTMLParagraphAlignment NewAlignment{
			get {
				return (HTMLParagraphAlignment) Args [0];
			}
		}
	}
}
