/*
 * Gives handlers the new indentation, unboxed as uint from the first signal argument.
 */
namespace Gtk {
	public delegate void CurrentParagraphIndentationChangedHandler (object o, CurrentParagraphIndentationChangedArgs args);

	public class CurrentParagraphIndentationChangedArgs : GLib.SignalArgs {
		public uint NewIndentation{
			get {
				return (uint) Args [0];
			}
		}
	}
}
