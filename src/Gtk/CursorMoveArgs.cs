/*
 * Gives handlers a cursor direction and a skip kind, cast from the first two signal arguments.
 */
namespace Gtk {
	public delegate void CursorMoveHandler (object o, CursorMoveArgs args);

	public class CursorMoveArgs : GLib.SignalArgs {
		public DirectionType DirType{
			get {
				return (DirectionType) Args [0];
			}
		}
		public HTMLCursorSkipType Skip{
			get {
				return (HTMLCursorSkipType) Args [1];
			}
		}
	}
}
