/*
 * Stand-in for the Windows API on X11: the few kernel32 and user32 calls that Workday Timeline
 * makes, built into libKERNEL32.so and libuser32.so, the names Mono resolves for its DllImports.
 * kernel32: the INI file reading of GetPrivateProfileString / GetPrivateProfileInt.
 * user32: the application's X window with the focus, its title and process (_NET_WM_PID or the
 * X-Resource extension), the idle time from the X screen saver extension, and a plain browser
 * stand-in for the DDE WWW_GetWindowInfo request (a window's URL is its string property WWW_URL).
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <stdint.h>

#ifdef KERNEL32

/* Finds key in [section] of the INI file; copies its value into value (size bytes). As with the
 * API, a name without a full path is looked for in the Windows directory, which has none here. */
static int find_profile(const char *section, const char *key, const char *path,
                        char *value, size_t size)
{
    FILE *f = path[0] == '/' ? fopen(path, "r") : NULL;
    char line[4096];
    int in_section = 0, found = 0;
    if (f == NULL)
        return 0;
    while (!found && fgets(line, sizeof line, f)) {
        char *s = line, *e;
        while (isspace((unsigned char)*s))
            s++;
        e = s + strlen(s);
        while (e > s && isspace((unsigned char)e[-1]))
            *--e = '\0';
        if (*s == '[') {
            char *close = strchr(s, ']');
            if (close) {
                *close = '\0';
                in_section = strcasecmp(s + 1, section) == 0;
            }
        } else if (in_section && *s != ';') {
            char *eq = strchr(s, '='), *k = eq;
            if (eq == NULL)
                continue;
            while (k > s && isspace((unsigned char)k[-1]))
                k--;
            *k = '\0';
            if (strcasecmp(s, key) == 0) {
                char *v = eq + 1;
                while (isspace((unsigned char)*v))
                    v++;
                snprintf(value, size, "%s", v);
                found = 1;
            }
        }
    }
    fclose(f);
    return found;
}

uint32_t GetPrivateProfileString(const char *section, const char *key, const char *def,
                                 char *buf, uint32_t size, const char *path)
{
    char value[4096];
    const char *src = find_profile(section, key, path, value, sizeof value) ? value
                      : (def ? def : "");
    size_t n = strlen(src);
    if (size == 0)
        return 0;
    if (n > size - 1)
        n = size - 1;
    memcpy(buf, src, n);
    buf[n] = '\0';
    return (uint32_t)n;
}

uint32_t GetPrivateProfileInt(const char *section, const char *key, int def, const char *path)
{
    char value[4096];
    if (!find_profile(section, key, path, value, sizeof value))
        return (uint32_t)def;
    return (uint32_t)strtol(value, NULL, 10);
}

#else /* user32 */

#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <X11/extensions/scrnsaver.h>
#include <X11/extensions/XRes.h>

static Display *dpy;
static int (*prev_handler)(Display *, XErrorEvent *);

/* A window may vanish between two calls: errors on this connection are ignored. */
static int on_error(Display *d, XErrorEvent *ev)
{
    if (d != dpy && prev_handler)
        return prev_handler(d, ev);
    return 0;
}

static Display *display(void)
{
    if (dpy == NULL) {
        dpy = XOpenDisplay(NULL);
        if (dpy)
            prev_handler = XSetErrorHandler(on_error);
    }
    return dpy;
}

/* The property as a newly allocated string, or NULL. */
static char *get_string(Window w, const char *name)
{
    Atom type;
    int format;
    unsigned long count, rest;
    unsigned char *data = NULL;
    if (XGetWindowProperty(dpy, w, XInternAtom(dpy, name, False), 0, 65536, False,
                           AnyPropertyType, &type, &format, &count, &rest, &data) != Success
        || data == NULL)
        return NULL;
    if (format != 8) {
        XFree(data);
        return NULL;
    }
    return (char *)data;
}

static int has_wm_state(Window w)
{
    Atom type = None;
    int format;
    unsigned long count, rest;
    unsigned char *data = NULL;
    XGetWindowProperty(dpy, w, XInternAtom(dpy, "WM_STATE", False), 0, 0, False,
                       AnyPropertyType, &type, &format, &count, &rest, &data);
    if (data)
        XFree(data);
    return type != None;
}

/* The first window below w, depth first, that carries WM_STATE; None where none does. */
static Window find_client(Window w)
{
    Window root, parent, *children, found = None;
    unsigned int n, i;
    if (!XQueryTree(dpy, w, &root, &parent, &children, &n))
        return None;
    for (i = 0; i < n && found == None; i++)
        found = has_wm_state(children[i]) ? children[i] : find_client(children[i]);
    if (children)
        XFree(children);
    return found;
}

/*
 * The application's window with the focus: the focus window or its ancestor that carries
 * WM_STATE, else the client inside the focused top-level window (a window manager's frame),
 * else that top-level window. The root window is no window.
 */
intptr_t GetForegroundWindow(void)
{
    Window focus, root, parent, *children, client;
    unsigned int n;
    int revert;
    if (display() == NULL)
        return 0;
    XGetInputFocus(dpy, &focus, &revert);
    if (focus == None || focus == PointerRoot)
        return 0;
    for (;;) {
        if (!XQueryTree(dpy, focus, &root, &parent, &children, &n) || focus == root)
            return 0;
        if (children)
            XFree(children);
        if (has_wm_state(focus))
            return (intptr_t)focus;
        if (parent == root || parent == None)
            break;
        focus = parent;
    }
    client = find_client(focus);
    return (intptr_t)(client != None ? client : focus);
}

int GetWindowText(intptr_t hwnd, char *buf, int max)
{
    char *title;
    int n = 0;
    if (max <= 0)
        return 0;
    buf[0] = '\0';
    if (hwnd == 0 || display() == NULL)
        return 0;
    title = get_string((Window)hwnd, "_NET_WM_NAME");
    if (title == NULL)
        title = get_string((Window)hwnd, "WM_NAME");
    if (title) {
        n = (int)strlen(title);
        if (n > max - 1)
            n = max - 1;
        memcpy(buf, title, n);
        buf[n] = '\0';
        XFree(title);
    }
    return n;
}

/* The window's process: its _NET_WM_PID, else its X client's from the X-Resource extension. */
uint32_t GetWindowThreadProcessId(intptr_t hwnd, uint32_t *pid)
{
    Atom type;
    int format;
    unsigned long count, rest;
    unsigned char *data = NULL;
    XResClientIdSpec spec;
    XResClientIdValue *ids = NULL;
    long n = 0, i;
    *pid = 0;
    if (hwnd == 0 || display() == NULL)
        return 0;
    if (XGetWindowProperty(dpy, (Window)hwnd, XInternAtom(dpy, "_NET_WM_PID", False), 0, 1,
                           False, XA_CARDINAL, &type, &format, &count, &rest, &data) == Success
        && data) {
        if (count == 1 && format == 32)
            *pid = (uint32_t)*(unsigned long *)data;
        XFree(data);
    }
    if (*pid != 0)
        return *pid;
    spec.client = (XID)hwnd;
    spec.mask = XRES_CLIENT_ID_PID_MASK;
    if (XResQueryClientIds(dpy, 1, &spec, &n, &ids) != Success)
        return 0;
    for (i = 0; i < n && *pid == 0; i++) {
        pid_t p = XResGetClientPid(&ids[i]);
        if (p > 0)
            *pid = (uint32_t)p;
    }
    XResClientIdsDestroy(n, ids);
    return *pid;
}

typedef struct {
    uint32_t cbSize;
    uint32_t dwTime;
} LASTINPUTINFO;

/* The last input time on the clock of Mono's Environment.TickCount (CLOCK_MONOTONIC, ms). */
int GetLastInputInfo(LASTINPUTINFO *info)
{
    struct timespec ts;
    XScreenSaverInfo *ss;
    int event, error;
    if (display() == NULL || !XScreenSaverQueryExtension(dpy, &event, &error))
        return 0;
    ss = XScreenSaverAllocInfo();
    XScreenSaverQueryInfo(dpy, DefaultRootWindow(dpy), ss);
    clock_gettime(CLOCK_MONOTONIC, &ts);
    info->dwTime = (uint32_t)((uint64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000 - ss->idle);
    XFree(ss);
    return 1;
}

/* DDE: string handles are copies of the strings, a conversation is the window it reads. */
int DdeInitialize(uint32_t *inst, void *callback, uint32_t cmd, uint32_t res)
{
    *inst = 1;
    return 0;
}

intptr_t DdeCreateStringHandle(uint32_t inst, const char *s, int codepage)
{
    return (intptr_t)strdup(s);
}

int DdeFreeStringHandle(uint32_t inst, intptr_t hsz)
{
    free((void *)hsz);
    return 1;
}

intptr_t DdeConnect(uint32_t inst, intptr_t service, intptr_t topic, void *context)
{
    intptr_t w = GetForegroundWindow();
    char *url;
    if (w == 0 || strcasecmp((const char *)topic, "WWW_GetWindowInfo") != 0)
        return 0;
    url = get_string((Window)w, "WWW_URL");
    if (url == NULL)
        return 0;
    XFree(url);
    return w;
}

int DdeDisconnect(intptr_t conv)
{
    return 1;
}

int DdeUninitialize(uint32_t inst)
{
    return 1;
}

typedef struct {
    uint32_t size;
    char data[];
} DdeData;

/* Answers a request as a browser does: "url","title","" */
intptr_t DdeClientTransaction(void *data, uint32_t cb, intptr_t conv, intptr_t item,
                              uint32_t fmt, uint32_t type, uint32_t timeout, uint32_t *result)
{
    char *url, *title;
    char buf[2048];
    DdeData *d;
    if (conv == 0 || display() == NULL)
        return 0;
    url = get_string((Window)conv, "WWW_URL");
    if (url == NULL)
        return 0;
    GetWindowText(conv, buf, sizeof buf);
    title = strdup(buf);
    snprintf(buf, sizeof buf, "\"%s\",\"%s\",\"\"", url, title);
    XFree(url);
    free(title);
    d = malloc(sizeof(DdeData) + strlen(buf) + 1);
    d->size = (uint32_t)strlen(buf) + 1;
    memcpy(d->data, buf, d->size);
    if (result)
        *result = 0;
    return (intptr_t)d;
}

uint32_t DdeGetData(intptr_t hdata, unsigned char *dst, uint32_t max, uint32_t off)
{
    DdeData *d = (DdeData *)hdata;
    uint32_t n;
    if (d == NULL || off > d->size)
        return 0;
    n = d->size - off;
    if (dst == NULL)
        return n;
    if (n > max)
        n = max;
    memcpy(dst, d->data + off, n);
    return n;
}

int DdeFreeDataHandle(intptr_t hdata)
{
    free((void *)hdata);
    return 1;
}

#endif
