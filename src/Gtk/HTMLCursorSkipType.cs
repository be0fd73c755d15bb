/*
 * Skip units carried by the cursor_move signal, from one step to all.
 */
namespace Gtk {

	public enum HTMLCursorSkipType {

		One,
		Word,
		Page,
		All,
	}
}
