/*
 * Gives handlers a pixmap, a graphics context and two ints, cast in order from the signal
 * arguments; each ArgN reads index N-2.
 */
namespace Gtk {

	using System;

	public delegate void DrawGdkHandler (object o, DrawGdkArgs args);

	public class DrawGdkArgs : GLib.SignalArgs {
		public Gdk.Pixmap Arg2{
			get {
				return (Gdk.Pixmap) Args [0];
			}
		}
		public Gdk.GC Arg3{
			get {
				return (Gdk.GC) Args [1];
			}
		}
		public int Arg4{
			get {
				return (int) Args [2];
			}
		}
		public int Arg5{
			get {
				return (int) Args [3];
			}
		}
	}
}
