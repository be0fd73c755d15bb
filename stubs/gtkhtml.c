/* A plain stand-in for the native GtkHTML widget library: it keeps the loaded text as plain text,
 * hands it to savers and prints it with Pango, and declares the widgets' signals. It parses and
 * lays out no HTML. Only the functions that the binding calls are here. */
#include <gtk/gtk.h>

typedef struct { GtkLayout parent; gchar *text; } GtkHTML;
typedef struct { GtkLayoutClass parent_class; } GtkHTMLClass;
typedef struct { GtkBin parent; } GtkHTMLEmbedded;
typedef struct { GtkBinClass parent_class; } GtkHTMLEmbeddedClass;

typedef gboolean (*GtkHTMLSaveReceiverFn) (gpointer engine, const gchar *data, gsize len, gpointer user_data);
typedef void (*GtkHTMLPrintCallback) (GtkHTML *html, GtkPrintContext *context, gdouble x, gdouble y, gdouble width, gdouble height, gpointer user_data);
typedef gint (*GtkHTMLPrintCalcHeight) (GtkHTML *html, GtkPrintOperation *operation, GtkPrintContext *context, gpointer user_data);
typedef void (*GtkHTMLPrintDrawFunc) (GtkHTML *html, GtkPrintOperation *operation, GtkPrintContext *context, gint page_nr, PangoRectangle *rec, gpointer user_data);

typedef struct GtkHTMLStream GtkHTMLStream;
typedef gchar *(*GtkHTMLStreamTypesFunc) (GtkHTMLStream *stream, gpointer user_data);
typedef void (*GtkHTMLStreamWriteFunc) (GtkHTMLStream *stream, const gchar *buffer, gsize size, gpointer user_data);
typedef void (*GtkHTMLStreamCloseFunc) (GtkHTMLStream *stream, gint status, gpointer user_data);
struct GtkHTMLStream {
	GtkHTMLStreamTypesFunc types_func;
	GtkHTMLStreamWriteFunc write_func;
	GtkHTMLStreamCloseFunc close_func;
	gpointer user_data;
};

G_DEFINE_TYPE (GtkHTML, gtk_html, GTK_TYPE_LAYOUT)
G_DEFINE_TYPE (GtkHTMLEmbedded, gtk_html_embedded, GTK_TYPE_BIN)

static void
gtk_html_class_init (GtkHTMLClass *klass)
{
	GType type = G_TYPE_FROM_CLASS (klass);

	g_signal_new ("current_paragraph_style_changed", type, G_SIGNAL_RUN_FIRST, 0, NULL, NULL, NULL, G_TYPE_NONE, 1, G_TYPE_INT);
	g_signal_new ("current_paragraph_alignment_changed", type, G_SIGNAL_RUN_FIRST, 0, NULL, NULL, NULL, G_TYPE_NONE, 1, G_TYPE_INT);
	g_signal_new ("current_paragraph_indentation_changed", type, G_SIGNAL_RUN_FIRST, 0, NULL, NULL, NULL, G_TYPE_NONE, 1, G_TYPE_UINT);
	g_signal_new ("cursor_move", type, G_SIGNAL_RUN_FIRST, 0, NULL, NULL, NULL, G_TYPE_NONE, 2, GTK_TYPE_DIRECTION_TYPE, G_TYPE_INT);
}

static void
gtk_html_init (GtkHTML *html)
{
}

static void
gtk_html_embedded_class_init (GtkHTMLEmbeddedClass *klass)
{
	GType type = G_TYPE_FROM_CLASS (klass);

	g_signal_new ("draw_gdk", type, G_SIGNAL_RUN_FIRST, 0, NULL, NULL, NULL, G_TYPE_NONE, 4, GDK_TYPE_PIXMAP, GDK_TYPE_GC, G_TYPE_INT, G_TYPE_INT);
	g_signal_new ("draw_print", type, G_SIGNAL_RUN_FIRST, 0, NULL, NULL, NULL, G_TYPE_NONE, 1, GTK_TYPE_PRINT_CONTEXT);
}

static void
gtk_html_embedded_init (GtkHTMLEmbedded *embedded)
{
}

GtkWidget *
gtk_html_new (void)
{
	return g_object_new (gtk_html_get_type (), NULL);
}

GtkWidget *
gtk_html_embedded_new (const gchar *classid, const gchar *name, const gchar *type, const gchar *data, gint width, gint height)
{
	GtkWidget *embedded = g_object_new (gtk_html_embedded_get_type (), NULL);

	gtk_widget_set_size_request (embedded, width, height);
	return embedded;
}

void
gtk_html_load_from_string (GtkHTML *html, const gchar *str, gint len)
{
	g_free (html->text);
	html->text = len < 0 ? g_strdup (str) : g_strndup (str, len);
}

gboolean
gtk_html_save (GtkHTML *html, GtkHTMLSaveReceiverFn receiver, gpointer data)
{
	const gchar *line = html->text ? html->text : "", *end;

	for (; *line; line = end) {
		end = strchr (line, '\n');
		end = end ? end + 1 : line + strlen (line);
		gchar *copy = g_strndup (line, end - line);
		gboolean ok = receiver (html, copy, end - line, data);
		g_free (copy);
		if (!ok)
			return FALSE;
	}
	return TRUE;
}

/* Lays the text out across the context's width and draws the lines of page page_nr (none when it
 * is negative) in the band of the given height below top; returns the number of pages. */
static gint
print_text (GtkHTML *html, GtkPrintContext *context, gdouble top, gdouble height, gint page_nr)
{
	PangoLayout *layout = gtk_print_context_create_pango_layout (context);
	cairo_t *cr = gtk_print_context_get_cairo_context (context);
	gint i, lines, line_height, per_page;

	pango_layout_set_width (layout, gtk_print_context_get_width (context) * PANGO_SCALE);
	pango_layout_set_wrap (layout, PANGO_WRAP_WORD_CHAR);
	pango_layout_set_text (layout, html->text ? html->text : "", -1);
	lines = pango_layout_get_line_count (layout);
	pango_layout_get_size (layout, NULL, &line_height);
	line_height /= lines;
	per_page = MAX (1, (gint) (height * PANGO_SCALE) / line_height);
	for (i = page_nr * per_page; page_nr >= 0 && i < lines && i < (page_nr + 1) * per_page; i++) {
		cairo_move_to (cr, 0, top + (gdouble) ((i % per_page) * line_height + pango_layout_get_baseline (layout)) / PANGO_SCALE);
		pango_cairo_show_layout_line (cr, pango_layout_get_line_readonly (layout, i));
	}
	g_object_unref (layout);
	return (lines + per_page - 1) / per_page;
}

void
gtk_html_print_page_with_header_footer (GtkHTML *html, GtkPrintContext *context, gdouble header_height, gdouble footer_height, GtkHTMLPrintCallback header_print, GtkHTMLPrintCallback footer_print, gpointer user_data)
{
	gdouble width = gtk_print_context_get_width (context), height = gtk_print_context_get_height (context);

	if (header_print)
		header_print (html, context, 0, 0, width, header_height, user_data);
	print_text (html, context, header_height, height - header_height - footer_height, 0);
	if (footer_print)
		footer_print (html, context, 0, height - footer_height, width, footer_height, user_data);
}

typedef struct {
	GtkHTML *html;
	GtkHTMLPrintCalcHeight calc_header_height, calc_footer_height;
	GtkHTMLPrintDrawFunc draw_header, draw_footer;
	gpointer user_data;
	gint header_height, footer_height;
} PrintJob;

static gdouble
body_height (PrintJob *job, GtkPrintContext *context)
{
	return gtk_print_context_get_height (context) - job->header_height - job->footer_height;
}

static void
begin_print (GtkPrintOperation *operation, GtkPrintContext *context, PrintJob *job)
{
	job->header_height = job->calc_header_height ? job->calc_header_height (job->html, operation, context, job->user_data) : 0;
	job->footer_height = job->calc_footer_height ? job->calc_footer_height (job->html, operation, context, job->user_data) : 0;
	gtk_print_operation_set_n_pages (operation, print_text (job->html, context, 0, body_height (job, context), -1));
}

static void
draw_page (GtkPrintOperation *operation, GtkPrintContext *context, gint page_nr, PrintJob *job)
{
	gint width = gtk_print_context_get_width (context), height = gtk_print_context_get_height (context);
	PangoRectangle header = { 0, 0, width, job->header_height };
	PangoRectangle footer = { 0, height - job->footer_height, width, job->footer_height };

	if (job->draw_header)
		job->draw_header (job->html, operation, context, page_nr, &header, job->user_data);
	print_text (job->html, context, job->header_height, body_height (job, context), page_nr);
	if (job->draw_footer)
		job->draw_footer (job->html, operation, context, page_nr, &footer, job->user_data);
}

GtkPrintOperationResult
gtk_html_print_operation_run (GtkHTML *html, GtkPrintOperation *operation, GtkPrintOperationAction action, GtkWindow *parent, GtkHTMLPrintCalcHeight calc_header_height, GtkHTMLPrintCalcHeight calc_footer_height, GtkHTMLPrintDrawFunc draw_header, GtkHTMLPrintDrawFunc draw_footer, gpointer user_data, GError **error)
{
	PrintJob job = { html, calc_header_height, calc_footer_height, draw_header, draw_footer, user_data };
	GtkPrintOperationResult result;

	g_signal_connect (operation, "begin-print", G_CALLBACK (begin_print), &job);
	g_signal_connect (operation, "draw-page", G_CALLBACK (draw_page), &job);
	result = gtk_print_operation_run (operation, action, parent, error);
	g_signal_handlers_disconnect_matched (operation, G_SIGNAL_MATCH_DATA, 0, 0, NULL, NULL, &job);
	return result;
}

GtkHTMLStream *
gtk_html_stream_new (GtkHTML *html, GtkHTMLStreamTypesFunc types_func, GtkHTMLStreamWriteFunc write_func, GtkHTMLStreamCloseFunc close_func, gpointer user_data)
{
	GtkHTMLStream *stream = g_new (GtkHTMLStream, 1);

	stream->types_func = types_func;
	stream->write_func = write_func;
	stream->close_func = close_func;
	stream->user_data = user_data;
	return stream;
}

void
gtk_html_stream_write (GtkHTMLStream *stream, const gchar *buffer, gsize size)
{
	stream->write_func (stream, buffer, size, stream->user_data);
}

gchar *
gtk_html_stream_get_types (GtkHTMLStream *stream)
{
	return stream->types_func ? stream->types_func (stream, stream->user_data) : NULL;
}

void
gtk_html_stream_close (GtkHTMLStream *stream, gint status)
{
	stream->close_func (stream, status, stream->user_data);
	g_free (stream);
}
