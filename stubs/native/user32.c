/* Stand-in for the Windows library User32.dll (GetKeyState). Caps Lock is read
   from the X server (pressed: high bit, toggled: low bit); other keys read 0. */
#include <dlfcn.h>

typedef void *(*OpenFn)(const char *);
typedef unsigned long (*RootFn)(void *);
typedef int (*PointerFn)(void *, unsigned long, unsigned long *, unsigned long *,
                         int *, int *, int *, int *, unsigned int *);
typedef int (*KeymapFn)(void *, char *);
typedef unsigned char (*KeycodeFn)(void *, unsigned long);

short GetKeyState(int nVirtKey)
{
    static void *dpy;
    static PointerFn query;
    static RootFn root;
    static KeymapFn keymap;
    static KeycodeFn keycode;
    unsigned long r, c;
    int x, y, wx, wy, code;
    unsigned int mask = 0;
    char keys[32] = { 0 };

    if (nVirtKey != 0x14)
    {
        return 0;
    }
    if (!dpy)
    {
        void *lib = dlopen("libX11.so.6", RTLD_LAZY);
        OpenFn open = lib ? (OpenFn)dlsym(lib, "XOpenDisplay") : 0;
        if (!open || !(dpy = open(0)))
        {
            return 0;
        }
        query = (PointerFn)dlsym(lib, "XQueryPointer");
        root = (RootFn)dlsym(lib, "XDefaultRootWindow");
        keymap = (KeymapFn)dlsym(lib, "XQueryKeymap");
        keycode = (KeycodeFn)dlsym(lib, "XKeysymToKeycode");
    }
    query(dpy, root(dpy), &r, &c, &x, &y, &wx, &wy, &mask);
    keymap(dpy, keys);
    code = keycode(dpy, 0xffe5); /* XK_Caps_Lock */
    return (short)(((keys[code / 8] >> (code % 8)) & 1 ? 0x8000 : 0) | (mask & 2 ? 1 : 0)); /* 2: LockMask */
}
