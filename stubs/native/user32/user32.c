/* Stand-in for the Windows user32.dll window functions that the I/O monitor calls and Mono on
 * Linux lacks: finding a running copy's main window by its title and bringing it to the front.
 * Windows are X11 windows (Mono's Windows Forms draws through X11), and a handle is the X window
 * id. libX11 is opened at run time, so building this needs no X11 headers. With no display, or
 * no window of that title, FindWindow returns 0, as on Windows. */
#include <dlfcn.h>
#include <stddef.h>
#include <string.h>

typedef struct _XDisplay Display;
typedef unsigned long XID, Window, Atom;
typedef int (*XErrorHandler)(Display *, void *);

static struct {
	void *lib;
	Display *(*OpenDisplay)(const char *);
	int (*CloseDisplay)(Display *);
	Window (*DefaultRootWindow)(Display *);
	int (*QueryTree)(Display *, Window, Window *, Window *, Window **, unsigned int *);
	Atom (*InternAtom)(Display *, const char *, int);
	int (*GetWindowProperty)(Display *, Window, Atom, long, long, int, Atom, Atom *, int *,
		unsigned long *, unsigned long *, unsigned char **);
	int (*Free)(void *);
	int (*MapWindow)(Display *, Window);
	int (*MapRaised)(Display *, Window);
	int (*UnmapWindow)(Display *, Window);
	int (*RaiseWindow)(Display *, Window);
	int (*SetInputFocus)(Display *, Window, int, unsigned long);
	int (*Sync)(Display *, int);
	XErrorHandler (*SetErrorHandler)(XErrorHandler);
} x;

static int load(void)
{
	if (x.lib)
		return 1;
	void *lib = dlopen("libX11.so.6", RTLD_NOW);
	if (!lib)
		return 0;
#define SYM(f) if (!(*(void **)&x.f = dlsym(lib, "X" #f))) return 0
	SYM(OpenDisplay); SYM(CloseDisplay); SYM(DefaultRootWindow); SYM(QueryTree); SYM(InternAtom);
	SYM(GetWindowProperty); SYM(Free); SYM(MapWindow); SYM(MapRaised); SYM(UnmapWindow);
	SYM(RaiseWindow); SYM(SetInputFocus); SYM(Sync); SYM(SetErrorHandler);
#undef SYM
	x.lib = lib;
	return 1;
}

/* A window that vanished meanwhile raises an X error: ignore it rather than end the process. */
static int ignore_error(Display *d, void *e) { (void)d; (void)e; return 0; }

static Display *open_display(XErrorHandler *previous)
{
	Display *d = load() ? x.OpenDisplay(NULL) : NULL;
	if (d)
		*previous = x.SetErrorHandler(ignore_error);
	return d;
}

static void close_display(Display *d, XErrorHandler previous)
{
	x.Sync(d, 0);
	x.SetErrorHandler(previous);
	x.CloseDisplay(d);
}

/* Reads a text property; the caller frees the result with XFree. */
static unsigned char *property(Display *d, Window w, Atom name, Atom *type, unsigned long *count)
{
	int format;
	unsigned long after;
	unsigned char *data = NULL;
	if (x.GetWindowProperty(d, w, name, 0, 1024, 0, 0 /* AnyPropertyType */, type, &format, count,
		&after, &data) != 0)
		return NULL;
	return data;
}

static int has_title(Display *d, Window w, const char *title)
{
	static const char *names[] = { "_NET_WM_NAME", "WM_NAME" };
	for (int i = 0; i < 2; i++) {
		Atom type;
		unsigned long n = 0;
		unsigned char *text = property(d, w, x.InternAtom(d, names[i], 0), &type, &n);
		int same = text && n == strlen(title) && memcmp(text, title, n) == 0;
		if (text)
			x.Free(text);
		if (same)
			return 1;
	}
	return 0;
}

static Window find(Display *d, Window w, const char *title)
{
	Window root, parent, *children = NULL, found = 0;
	unsigned int n = 0;
	if (has_title(d, w, title))
		return w;
	if (!x.QueryTree(d, w, &root, &parent, &children, &n))
		return 0;
	for (unsigned int i = 0; i < n && !found; i++)
		found = find(d, children[i], title);
	if (children)
		x.Free(children);
	return found;
}

/* Only the title is matched; the class name is not (the caller passes none). */
int FindWindow(const char *className, const char *windowName)
{
	XErrorHandler previous;
	Display *d;
	Window w = 0;
	(void)className;
	if (windowName == NULL || (d = open_display(&previous)) == NULL)
		return 0;
	w = find(d, x.DefaultRootWindow(d), windowName);
	close_display(d, previous);
	return (int)w;
}

/* Iconic when the window manager's WM_STATE says so (IconicState is 3). */
int IsIconic(int hwnd)
{
	XErrorHandler previous;
	Display *d = open_display(&previous);
	int iconic = 0;
	if (d == NULL)
		return 0;
	Atom type;
	unsigned long n = 0;
	unsigned char *state = property(d, (Window)(unsigned int)hwnd, x.InternAtom(d, "WM_STATE", 0), &type, &n);
	if (state) {
		iconic = n > 0 && *(long *)state == 3;
		x.Free(state);
	}
	close_display(d, previous);
	return iconic;
}

enum { RAISE = 1, MAP = 2, MAP_RAISED = 3, UNMAP = 4, FOCUS = 8 };

static int act(int hwnd, int what)
{
	XErrorHandler previous;
	Display *d = open_display(&previous);
	Window w = (Window)(unsigned int)hwnd;
	if (d == NULL || w == 0)
		return 0;
	if (what & UNMAP)
		x.UnmapWindow(d, w);
	else if ((what & MAP_RAISED) == MAP_RAISED)
		x.MapRaised(d, w);
	else if (what & MAP)
		x.MapWindow(d, w);
	else if (what & RAISE)
		x.RaiseWindow(d, w);
	if (what & FOCUS)
		x.SetInputFocus(d, w, 2 /* RevertToParent */, 0 /* CurrentTime */);
	close_display(d, previous);
	return 1;
}

/* SW_HIDE (0) hides the window; every other command shows it. */
int ShowWindow(int hwnd, int nCmdShow) { return act(hwnd, nCmdShow == 0 ? UNMAP : MAP); }
int OpenIcon(int hwnd) { return act(hwnd, MAP_RAISED); }
int BringWindowToTop(int hwnd) { return act(hwnd, RAISE); }
int SetForegroundWindow(int hwnd) { return act(hwnd, RAISE | FOCUS); }
