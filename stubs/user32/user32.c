/*
 * Replacement for the Windows user32.dll functions that 056_WelnevanUIControls calls, for Mono on
 * Linux: WindowFromPoint and SendMessage, through which CustomListViewUC's application-wide message
 * filter hands a mouse-wheel message on to the window under the pointer. Under Mono the windows
 * are Mono's own and this library has none, so no window of its own lies under a point and the
 * filter leaves the wheel to Mono's dispatch; a message sent to a window it has no part in is not
 * handled. Mono finds this library through Welnevan.UIControls.dll.config.
 */
#include <stdint.h>

typedef struct { int32_t x, y; } POINT;

void *WindowFromPoint(POINT point)
{
    (void)point;
    return 0;
}

intptr_t SendMessage(void *window, int32_t message, intptr_t wParam, intptr_t lParam)
{
    (void)window; (void)message; (void)wParam; (void)lParam;
    return 0;
}
