/*
 * Stand-in for user32.dll's GetAsyncKeyState, which CancelBid's Form1 calls to see whether
 * F5, F11 or F12 is held at the start. Built into libuser32.so beside CancelBid.exe, where
 * Mono's DllImport("user32.dll") finds it; it asks the X server which keys are down.
 * Only the function keys (VK_F1..VK_F24) are mapped; any other key answers "not held".
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>

#define VK_F1 0x70
#define VK_F24 0x87

short GetAsyncKeyState(int vKey)
{
	static Display *dpy;
	char keys[32];
	KeyCode code;

	if (vKey < VK_F1 || vKey > VK_F24)
		return 0;
	if (dpy == NULL && (dpy = XOpenDisplay(NULL)) == NULL)
		return 0;

	code = XKeysymToKeycode(dpy, XK_F1 + (vKey - VK_F1));
	XQueryKeymap(dpy, keys);
	if (code != 0 && (keys[code / 8] & (1 << (code % 8))))
		return (short)0x8000;
	return 0;
}
