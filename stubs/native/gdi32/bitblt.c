/* Stand-in for the Windows gdi32.dll BitBlt, which Mono on Linux lacks (Mono maps gdi32.dll to
 * libgdiplus, which has no BitBlt). Built into bin/libgdi32.so; the consuming assembly's
 * .dll.config maps gdi32.dll to it. Under Mono, Graphics.GetHdc hands out libgdiplus' own
 * graphics object as the device context, and that object begins with its backend kind and its
 * cairo context; the copy is done with cairo from the source's surface (a window or an image)
 * into the destination's. Only SRCCOPY is done, which is what the callers ask for. Returns
 * non-zero on success, as on Windows. */
#include <stddef.h>

typedef struct _cairo cairo_t;
typedef struct _cairo_surface cairo_surface_t;
enum { CAIRO_OPERATOR_SOURCE = 1 };
#define SRCCOPY 0x00CC0020

extern cairo_surface_t *cairo_get_target(cairo_t *cr);
extern void cairo_surface_flush(cairo_surface_t *surface);
extern void cairo_surface_mark_dirty(cairo_surface_t *surface);
extern void cairo_save(cairo_t *cr);
extern void cairo_restore(cairo_t *cr);
extern void cairo_identity_matrix(cairo_t *cr);
extern void cairo_reset_clip(cairo_t *cr);
extern void cairo_set_operator(cairo_t *cr, int op);
extern void cairo_set_source_surface(cairo_t *cr, cairo_surface_t *surface, double x, double y);
extern void cairo_rectangle(cairo_t *cr, double x, double y, double width, double height);
extern void cairo_fill(cairo_t *cr);

/* The head of libgdiplus' GpGraphics. */
typedef struct {
	int backend;
	cairo_t *ct;
} GraphicsHead;

int BitBlt(void *hdcDest, int xDest, int yDest, int width, int height,
           void *hdcSrc, int xSrc, int ySrc, int rop)
{
	GraphicsHead *dest = hdcDest, *src = hdcSrc;
	cairo_surface_t *source, *target;

	if (dest == NULL || src == NULL || dest->ct == NULL || src->ct == NULL || rop != SRCCOPY)
		return 0;
	source = cairo_get_target(src->ct);
	target = cairo_get_target(dest->ct);
	cairo_surface_flush(source);

	cairo_save(dest->ct);
	cairo_identity_matrix(dest->ct);
	cairo_reset_clip(dest->ct);
	cairo_set_operator(dest->ct, CAIRO_OPERATOR_SOURCE);
	cairo_set_source_surface(dest->ct, source, xDest - xSrc, yDest - ySrc);
	cairo_rectangle(dest->ct, xDest, yDest, width, height);
	cairo_fill(dest->ct);
	cairo_restore(dest->ct);
	cairo_surface_flush(target);
	return 1;
}
