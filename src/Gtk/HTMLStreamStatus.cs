/*
 * Close status passed to an HTML stream and its close callback.
 */
namespace Gtk {

	public enum HTMLStreamStatus {

		Ok,
		Error,
	}
}
