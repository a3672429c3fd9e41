/*
 * Replacement for the Windows gdi32.dll functions that 008_GdiDrawingControl calls, for Mono on
 * Linux. There an HDC from Graphics.GetHdc() is the libgdiplus GpGraphics itself, so pens,
 * brushes, lines and polygons are handed on to libgdiplus (loaded at run time): CreatePen,
 * CreateSolidBrush, DeleteObject, SelectObject, MoveToEx, LineTo and Polygon. Mono finds this
 * library through GdiDrawingControl.dll.config.
 */
#include <dlfcn.h>
#include <stdlib.h>

typedef int (*CreatePen1Fn)(unsigned int argb, float width, int unit, void **pen);
typedef int (*SetPenDashStyleFn)(void *pen, int style);
typedef int (*CreateSolidFillFn)(unsigned int argb, void **brush);
typedef int (*DeleteFn)(void *obj);
typedef int (*DrawLineIFn)(void *graphics, void *pen, int x1, int y1, int x2, int y2);
typedef int (*PolygonIFn)(void *graphics, void *penOrBrush, const void *points, int count);
typedef int (*FillPolygonIFn)(void *graphics, void *brush, const void *points, int count, int fillMode);

enum { KIND_PEN = 1, KIND_BRUSH = 2 };
enum { UNIT_PIXEL = 2, PS_NULL = 5 };

/* A created pen or brush; SelectObject hands these back. */
typedef struct Object { int kind; int visible; void *gdip; struct Object *next; } Object;
/* What a device context holds: its selected pen and brush and the current position. */
typedef struct Dc { void *hdc; Object *pen; Object *brush; int x, y; struct Dc *next; } Dc;

static void *lib;
static Object *objects;
static Dc *dcs;

static void *gdip(const char *name)
{
    if (!lib) lib = dlopen("libgdiplus.so.0", RTLD_NOW);
    return lib ? dlsym(lib, name) : NULL;
}

static unsigned int argb(int colorref)
{
    /* COLORREF is 0x00BBGGRR. */
    return 0xFF000000u | ((colorref & 0xFF) << 16) | (colorref & 0xFF00) | ((colorref >> 16) & 0xFF);
}

static Object *add(int kind, int visible, void *handle)
{
    Object *o = calloc(1, sizeof(Object));
    o->kind = kind; o->visible = visible; o->gdip = handle; o->next = objects;
    objects = o;
    return o;
}

static Object *find(void *obj)
{
    for (Object *o = objects; o; o = o->next) if (o == obj) return o;
    return NULL;
}

static Dc *dc(void *hdc)
{
    for (Dc *d = dcs; d; d = d->next) if (d->hdc == hdc) return d;
    Dc *d = calloc(1, sizeof(Dc));
    d->hdc = hdc; d->next = dcs;
    dcs = d;
    return d;
}

void *CreatePen(int style, int width, int color)
{
    void *pen = NULL;
    ((CreatePen1Fn)gdip("GdipCreatePen1"))(argb(color), (float)(width < 1 ? 1 : width), UNIT_PIXEL, &pen);
    /* PS_DASH..PS_DASHDOTDOT have the numbers of the GDI+ dash styles. */
    if (style > 0 && style < PS_NULL) ((SetPenDashStyleFn)gdip("GdipSetPenDashStyle"))(pen, style);
    return add(KIND_PEN, style != PS_NULL, pen);
}

void *CreateSolidBrush(int color)
{
    void *brush = NULL;
    ((CreateSolidFillFn)gdip("GdipCreateSolidFill"))(argb(color), &brush);
    return add(KIND_BRUSH, 1, brush);
}

int DeleteObject(void *obj)
{
    for (Object **p = &objects; *p; p = &(*p)->next)
    {
        if (*p != obj) continue;
        Object *o = *p;
        *p = o->next;
        ((DeleteFn)gdip(o->kind == KIND_PEN ? "GdipDeletePen" : "GdipDeleteBrush"))(o->gdip);
        for (Dc *d = dcs; d; d = d->next)
        {
            if (d->pen == o) d->pen = NULL;
            if (d->brush == o) d->brush = NULL;
        }
        free(o);
        return 1;
    }
    return 0;
}

/* Returns the object of the same kind that was selected before, as gdi32 does. */
void *SelectObject(void *hdc, void *obj)
{
    Object *o = find(obj);
    if (!o) return NULL;
    Dc *d = dc(hdc);
    Object **slot = o->kind == KIND_PEN ? &d->pen : &d->brush;
    Object *old = *slot;
    *slot = o;
    return old;
}

int MoveToEx(void *hdc, int x, int y, int *previous)
{
    Dc *d = dc(hdc);
    if (previous) { previous[0] = d->x; previous[1] = d->y; }
    d->x = x; d->y = y;
    return 1;
}

int LineTo(void *hdc, int x, int y)
{
    Dc *d = dc(hdc);
    if (d->pen && d->pen->visible) ((DrawLineIFn)gdip("GdipDrawLineI"))(hdc, d->pen->gdip, d->x, d->y, x, y);
    d->x = x; d->y = y;
    return 1;
}

/* Points are pairs of ints, as POINT and GpPoint both are; the fill uses the alternate mode. */
int Polygon(void *hdc, const int *points, int count)
{
    Dc *d = dc(hdc);
    if (d->brush) ((FillPolygonIFn)gdip("GdipFillPolygonI"))(hdc, d->brush->gdip, points, count, 0);
    if (d->pen && d->pen->visible) ((PolygonIFn)gdip("GdipDrawPolygonI"))(hdc, d->pen->gdip, points, count);
    return 1;
}
