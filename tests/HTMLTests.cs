/*
 * Exercises the bindings against the native library: saving round-trips loaded text, stream and
 * print callbacks receive the values the native side passes, print errors become exceptions, and
 * signals emitted by name reach the typed events with their arguments. Application.Init runs once
 * before any test creates a widget.
 */
namespace Gtk.Tests {

	using System;
	using System.Collections.Generic;
	using System.IO;
	using NUnit.Framework;

	[TestFixture]
	public class HTMLTests {

		[TestFixtureSetUp]
		public void Init ()
		{
			Application.Init ();
		}

		[Test]
		public void SaveHandsBackTheLoadedText ()
		{
			// Non-ASCII letters and line breaks check that the text survives the native round trip
			// unchanged.
			string text = "<p>Grüße</p>\n<p>ça va</p>\nend";
			HTML html = new HTML ();
			html.LoadFromString (text);
			string saved = "";
			// The receiver may be handed several chunks, so they are concatenated before
			// comparing.
			Assert.IsTrue (html.Save (delegate (IntPtr engine, string data) { saved += data; return true; }));
			Assert.AreEqual (text, saved);
		}

		[Test]
		public void SaveFailsWhenTheReceiverRefusesOrThrows ()
		{
			HTML html = new HTML ();
			html.LoadFromString ("one\ntwo\nthree\n");
			int calls = 0;
			// A single call shows the first refusal ends the save rather than skipping one chunk.
			Assert.IsFalse (html.Save (delegate { calls++; return false; }));
			Assert.AreEqual (1, calls);
			// An exception thrown in the callback goes to GLib's unhandled-exception event instead
			// of propagating; the handler counts it, bringing calls to 2, and is removed so later
			// tests are unaffected.
			GLib.UnhandledExceptionHandler handler = delegate { calls++; };
			GLib.ExceptionManager.UnhandledException += handler;
			Assert.IsFalse (html.Save (delegate { throw new InvalidOperationException (); }));
			GLib.ExceptionManager.UnhandledException -= handler;
			Assert.AreEqual (2, calls);
		}

		[Test]
		public void StreamCallsReachTheCallbacks ()
		{
			List<string> calls = new List<string> ();
			// Declared before assignment so the callbacks can compare the stream they are handed
			// with the constructed one.
			HTMLStream stream = null;
			stream = new HTMLStream (new HTML (),
				delegate (HTMLStream s) { calls.Add ("types " + s.Equals (stream)); return "text/html"; },
				delegate (HTMLStream s, string buffer, ulong size) { calls.Add (buffer + " " + size + " " + s.Equals (stream)); },
				delegate (HTMLStream s, HTMLStreamStatus status) { calls.Add (status + " " + s.Equals (stream)); });
			stream.Write ("<p>", 3);
			stream.Write ("é", 2);
			Assert.AreEqual ("text/html", stream.Types);
			stream.Close (HTMLStreamStatus.Error);
			// Order follows the calls: two writes, the Types read, then Close; each entry ends
			// True because the callbacks get a stream equal to this one.
			Assert.AreEqual (new string [] { "<p> 3 True", "é 2 True", "types True", "Error True" }, calls.ToArray ());
		}

		[Test]
		public void PrintPageWithHeaderFooterGivesTheBands ()
		{
			HTML html = new HTML ();
			html.LoadFromString ("body");
			PrintOperation operation = new PrintOperation ();
			operation.ExportFilename = Path.GetTempFileName ();
			// One page keeps the list at exactly two calls of six values each: header, then
			// footer.
			operation.NPages = 1;
			List<double> bands = new List<double> ();
			HTMLPrintCallback band = delegate (HTML ht, PrintContext c, double x, double y, double width, double height) {
				bands.AddRange (new double [] { x, y, width, height, c.Width, c.Height });
			};
			operation.DrawPage += delegate (object o, DrawPageArgs args) {
				html.PrintPageWithHeaderFooter (args.Context, 40, 25, band, band);
			};
			operation.Run (PrintOperationAction.Export, null);
			// The page size is read back from the context so the expected bands don't depend on
			// paper size; with a height of 800 the footer would start at 775.
			double w = bands [4], h = bands [5];
			Assert.AreEqual (new double [] { 0, 0, w, 40, w, h, 0, h - 25, w, 25, w, h }, bands.ToArray ());
			Assert.Greater (new FileInfo (operation.ExportFilename).Length, 0);
		}

		[Test]
		public void PrintOperationRunDrawsHeaderAndFooterOnEveryPage ()
		{
			HTML html = new HTML ();
			// Two hundred lines make the content span several pages.
			html.LoadFromString (new System.Text.StringBuilder ().Insert (0, "a line\n", 200).ToString ());
			PrintOperation operation = new PrintOperation ();
			operation.ExportFilename = Path.GetTempFileName ();
			int w = 0, h = 0;
			List<string> calls = new List<string> ();
			HTMLPrintDrawFunc draw = delegate (HTML ht, PrintOperation o, PrintContext c, int page_nr, Pango.Rectangle rec) {
				calls.Add (String.Format ("{0} {1} {2} {3} {4}", page_nr, rec.X, rec.Y, rec.Width, rec.Height));
			};
			// The header height callback also records the context size for the expected
			// rectangles.
			Assert.AreEqual (PrintOperationResult.Apply, html.PrintOperationRun (operation, PrintOperationAction.Export, null,
				delegate (HTML ht, PrintOperation o, PrintContext c) { w = (int) c.Width; h = (int) c.Height; return 30; },
				delegate { return 20; }, draw, draw));
			List<string> expected = new List<string> ();
			// One header and one footer call per page, in that order; more than two expected
			// entries proves at least two pages were drawn.
			for (int page = 0; page < calls.Count / 2; page++)
				expected.AddRange (new string [] { page + " 0 0 " + w + " 30", page + " 0 " + (h - 20) + " " + w + " 20" });
			Assert.Greater (expected.Count, 2);
			Assert.AreEqual (expected, calls);
			Assert.Greater (new FileInfo (operation.ExportFilename).Length, 0);
		}

		[Test]
		public void PrintOperationRunThrowsTheOperationsError ()
		{
			PrintOperation operation = new PrintOperation ();
			// The export target's directory is not expected to exist, so the native run reports an
			// error.
			operation.ExportFilename = "/nonexistent/out.pdf";
			Assert.Throws<GLib.GException> (delegate { new HTML ().PrintOperationRun (operation, PrintOperationAction.Export, null, null, null, null, null); });
		}

		[Test]
		public void ParagraphEventsGiveTheNewValues ()
		{
			HTML html = new HTML ();
			List<object> got = new List<object> ();
			html.CurrentParagraphStyleChanged += delegate (object o, CurrentParagraphStyleChangedArgs args) { got.Add (args.NewStyle); };
			html.CurrentParagraphAlignmentChanged += delegate (object o, CurrentParagraphAlignmentChangedArgs args) { got.Add (args.NewAlignment); };
			html.CurrentParagraphIndentationChanged += delegate (object o, CurrentParagraphIndentationChangedArgs args) { got.Add (args.NewIndentation); };
			// Signals are emitted by name with raw integers; the handlers receive enum values, and
			// the indentation stays an unsigned 3.
			GLib.Signal.Emit (html, "current_paragraph_style_changed", (int) HTMLParagraphStyle.H2);
			GLib.Signal.Emit (html, "current_paragraph_alignment_changed", (int) HTMLParagraphAlignment.Center);
			GLib.Signal.Emit (html, "current_paragraph_indentation_changed", 3u);
			Assert.AreEqual (new object [] { HTMLParagraphStyle.H2, HTMLParagraphAlignment.Center, 3u }, got.ToArray ());
		}

		[Test]
		public void CursorMoveGivesDirectionAndSkip ()
		{
			HTML html = new HTML ();
			string got = null;
			html.CursorMove += delegate (object o, CursorMoveArgs args) { got = args.DirType + " " + args.Skip; };
			// The skip unit is emitted as an int and read back as its enum name.
			GLib.Signal.Emit (html, "cursor_move", DirectionType.Down, (int) HTMLCursorSkipType.Page);
			Assert.AreEqual ("Down Page", got);
		}

		[Test]
		public void EmbeddedDrawEventsGiveTheirArguments ()
		{
			HTMLEmbedded embedded = new HTMLEmbedded ("clsid:x", "obj", "application/x-test", "data", 30, 40);
			// A 10 by 10, 24-bit pixmap with no parent drawable gives the GC something to be
			// created for.
			Gdk.Pixmap pixmap = new Gdk.Pixmap (null, 10, 10, 24);
			Gdk.GC gc = new Gdk.GC (pixmap);
			List<object> got = new List<object> ();
			embedded.DrawGdk += delegate (object o, DrawGdkArgs args) { got.AddRange (new object [] { args.Arg2, args.Arg3, args.Arg4, args.Arg5 }); };
			embedded.DrawPrint += delegate (object o, DrawPrintArgs args) { got.Add (args.Arg2); };
			GLib.Signal.Emit (embedded, "draw_gdk", pixmap, gc, 3, 4);
			PrintOperation operation = new PrintOperation ();
			operation.ExportFilename = Path.GetTempFileName ();
			operation.NPages = 1;
			PrintContext context = null;
			// draw_print needs a real print context, so it is emitted from inside the page drawing
			// handler, and that context is kept for comparison.
			operation.DrawPage += delegate (object o, DrawPageArgs args) {
				context = args.Context;
				GLib.Signal.Emit (embedded, "draw_print", context);
			};
			operation.Run (PrintOperationAction.Export, null);
			// draw_gdk's four arguments come first, then the context from draw_print.
			Assert.AreEqual (new object [] { pixmap, gc, 3, 4, context }, got.ToArray ());
		}
	}
}
