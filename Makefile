MCS = mcs -nologo -pkg:gtk-sharp-2.0 -r:Mono.Cairo

all: stubs/libgtkhtml-3.14.so Gtk.HTML.dll

stubs/libgtkhtml-3.14.so: stubs/gtkhtml.c
	gcc -shared -fPIC -Wno-deprecated-declarations -o $@ $< `pkg-config --cflags --libs gtk+-2.0`

Gtk.HTML.dll: $(wildcard src/*/*.cs)
	$(MCS) -target:library -out:$@ $^

HTMLTests.dll: Gtk.HTML.dll tests/HTMLTests.cs
	$(MCS) -target:library -r:Gtk.HTML.dll -r:/usr/lib/cli/nunit.framework-2.6.3/nunit.framework.dll -out:$@ tests/HTMLTests.cs

check: all HTMLTests.dll
	LD_LIBRARY_PATH=stubs xvfb-run -a nunit-console -nologo -noresult HTMLTests.dll

HtmlExample.exe: Gtk.HTML.dll example/HtmlExample.cs
	$(MCS) -r:Gtk.HTML.dll -out:$@ example/HtmlExample.cs

example: all HtmlExample.exe

.PHONY: all check example
