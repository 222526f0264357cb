/* Plain stand-in for the Windows libraries user32, kernel32 and gdi32, as far as
 * Alnonix.Controls.NativeMethods calls them, so the controls' code runs under Mono on Linux
 * (mapped by Alnonix.Controls.dll.config). There are no Windows windows, device contexts or
 * libraries here: each function gives the plain answer of "nothing there, nothing done".
 * LoadLibrary finds no library (NULL), so the licensing library is absent. */
#include <stddef.h>
#include <string.h>

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { void *hdc; int fErase; RECT rcPaint; int fRestore, fIncUpdate; unsigned char rgbReserved[32]; } PAINTSTRUCT;

/* kernel32 */
void *LoadLibrary(const char *name) { return NULL; }
void *GetProcAddress(void *module, const char *name) { return NULL; }
int FreeLibrary(void *module) { return 0; }

/* user32: no desktop window, no capture, no parent/child links, no class names */
void *GetDesktopWindow(void) { return NULL; }
void *GetCapture(void) { return NULL; }
int IsChild(void *parent, void *wnd) { return 0; }
int GetClassName(void *wnd, char *buf, int max) { if (max > 0) buf[0] = 0; return 0; }
int EnableWindow(void *wnd, int enable) { return 0; }
int GetWindowLong(void *wnd, int index) { return 0; }
void *SetWindowLong(void *wnd, int index, void *value) { return NULL; }
int SetWindowPos(void *wnd, void *after, int x, int y, int cx, int cy, unsigned flags) { return 0; }
int ShowWindow(void *wnd, int cmd) { return 0; }
int UpdateWindow(void *wnd) { return 0; }
int GetWindowRect(void *wnd, RECT *rc) { memset(rc, 0, sizeof *rc); return 0; }
int GetWindowRgn(void *wnd, void *rgn) { return 0; }
int SetWindowRgn(void *wnd, void *rgn, int redraw) { return 0; }
int SetLayeredWindowAttributes(void *wnd, void *key, unsigned char alpha, void *flags) { return 0; }
void *BeginPaint(void *wnd, PAINTSTRUCT *ps) { memset(ps, 0, sizeof *ps); return NULL; }
int EndPaint(void *wnd, PAINTSTRUCT *ps) { return 0; }
void *GetWindowDC(void *wnd) { return NULL; }
int ReleaseDC(void *wnd, void *dc) { return 0; }

/* Nothing is moved: the whole scroll rectangle is left to be repainted. */
int ScrollWindowEx(void *wnd, int dx, int dy, const RECT *scroll, const RECT *clip, void *rgn, RECT *update, unsigned flags)
{
	if (scroll) *update = *scroll; else memset(update, 0, sizeof *update);
	return scroll ? 2 : 1; /* SIMPLEREGION : NULLREGION */
}

/* gdi32 */
int ExcludeClipRect(void *dc, int left, int top, int right, int bottom) { return 0; }
