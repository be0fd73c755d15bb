/*
 * Loads the HTML file named by the first argument, writes its saved form to standard output, then
 * exports it to the file named by the second argument with 24-high page-number bands.
 */
using System;
using System.IO;
using Gtk;

class HtmlExample {

	static void DrawPageNumber (HTML html, PrintOperation operation, PrintContext context, int page_nr, Pango.Rectangle rec)
	{
		Cairo.Context cr = context.CairoContext;
		// Integer halving puts the pen mid-band: a band at Y 10 with height 24 starts the text at
		// 22.
		cr.MoveTo (rec.X, rec.Y + rec.Height / 2);
		// page_nr counts from zero, so the first page reads Page 1.
		cr.ShowText ("Page " + (page_nr + 1));
	}

	static void Main (string [] args)
	{
		Application.Init ();
		HTML html = new HTML ();
		html.LoadFromString (File.ReadAllText (args [0]));
		html.Save (delegate (IntPtr engine, string data) { Console.Write (data); return true; });
		PrintOperation operation = new PrintOperation ();
		operation.ExportFilename = args [1];
		html.PrintOperationRun (operation, PrintOperationAction.Export, null, delegate { return 24; }, delegate { return 24; }, DrawPageNumber, DrawPageNumber);
	}
}
