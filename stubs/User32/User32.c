/*
 * Stand-in for User32.dll's GetAsyncKeyState, the one call the editor makes (Shift-drag). Mono
 * loads it as libUser32.so from the editor's folder. It answers from the X server's live
 * keyboard state: the high bit is set while the key is down.
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>

#define VK_LSHIFT 0xA0
#define VK_RSHIFT 0xA1

short GetAsyncKeyState(int vKey)
{
    static Display *display;
    char keys[32];
    KeyCode code;

    if (vKey != VK_LSHIFT && vKey != VK_RSHIFT) return 0;
    if (display == NULL) display = XOpenDisplay(NULL);
    if (display == NULL) return 0;
    code = XKeysymToKeycode(display, vKey == VK_LSHIFT ? XK_Shift_L : XK_Shift_R);
    XQueryKeymap(display, keys);
    return (keys[code / 8] & (1 << (code % 8))) ? (short)0x8000 : 0;
}
