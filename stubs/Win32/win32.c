/*
 * Stand-in for the Windows system libraries user32.dll, kernel32.dll, gdi32.dll and shell32.dll,
 * which Mono on Linux does not have. Windows is the host here; this file is not Windows.
 * Each function is one that the program's own code imports, doing the plainest thing that
 * lets the caller go on. The ini-file functions do the real work (the program keeps its
 * settings and language texts in ini files): a Windows path is read with '\' as '/',
 * relative to the working directory, so "C:\x\y.ini" is the file C:/x/y.ini there.
 * Messages, focus, cursor and screen points go to Mono's own window system (XplatUI in
 * System.Windows.Forms), reached through Mono's embedding API from this library.
 * Built by the build with gcc; the programs' .config files map the dll names to it.
 */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <dlfcn.h>
#include <pthread.h>
#include <spawn.h>
#include <unistd.h>
#include <sys/stat.h>

typedef int BOOL;
typedef void *HWND;

typedef struct { int left, top, right, bottom; } RECT;

/* ---- user32: windows and painting ---- */

BOOL GetWindowRect(HWND hwnd, RECT *r) { if (r) memset(r, 0, sizeof *r); return 0; }

void *BeginPaint(HWND hwnd, void *ps) { return NULL; }

BOOL EndPaint(HWND hwnd, void *ps) { return 1; }

/* COMBOBOXINFO: cbSize stays as the caller set it, the rest is empty (no native edit box). */
BOOL GetComboBoxInfo(HWND hwnd, int *info)
{
    if (info && info[0] > (int)sizeof(int)) memset(info + 1, 0, info[0] - sizeof(int));
    return 0;
}

HWND FindWindowEx(HWND parent, HWND after, const char *cls, const char *name) { return NULL; }

/* ---- kernel32: ini files ---- */

/* '\\' becomes '/', and as on Windows a name's trailing dots go ("Documents.\\x" is "Documents/x"). */
static void to_unix_path(const char *in, char *out, size_t n)
{
    size_t i, o = 0, start = 0;
    for (i = 0; in[i] && o + 1 < n; i++) {
        char c = in[i] == '\\' ? '/' : in[i];
        if (c == '/') {
            size_t len = o - start;
            while (o > start && out[o - 1] == '.' && !(len <= 2 && out[start] == '.')) o--;
            start = o + 1;
        }
        out[o++] = c;
    }
    out[o] = 0;
}

static char *read_all(const char *path)
{
    FILE *f = fopen(path, "rb");
    long len;
    char *buf;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    len = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(len + 1);
    len = (long)fread(buf, 1, len, f);
    buf[len] = 0;
    fclose(f);
    return buf;
}

static void make_dirs(char *path)
{
    char *p;
    for (p = path + 1; *p; p++)
        if (*p == '/') { *p = 0; mkdir(path, 0777); *p = '/'; }
}

static const char *skip_bom(const char *s)
{
    return (unsigned char)s[0] == 0xEF && (unsigned char)s[1] == 0xBB && (unsigned char)s[2] == 0xBF ? s + 3 : s;
}

/* Copies the trimmed text [b, e) into out. */
static void trim_copy(const char *b, const char *e, char *out, size_t n)
{
    size_t len;
    while (b < e && isspace((unsigned char)*b)) b++;
    while (e > b && isspace((unsigned char)e[-1])) e--;
    len = (size_t)(e - b);
    if (len >= n) len = n - 1;
    memcpy(out, b, len);
    out[len] = 0;
}

/* Finds key in section; returns the line start of the key line (or NULL) and sets *sec_end to
   where the section ends (NULL when the section is missing). */
static const char *find_key(const char *text, const char *section, const char *key, const char **sec_end, const char **val_b, const char **val_e)
{
    const char *p = skip_bom(text), *line_end, *eq;
    int in_sec = 0;
    char name[512];
    *sec_end = NULL;
    while (*p) {
        line_end = strchr(p, '\n');
        if (!line_end) line_end = p + strlen(p);
        trim_copy(p, line_end, name, sizeof name);
        if (name[0] == '[') {
            if (in_sec) { *sec_end = p; return NULL; }
            char *close = strchr(name, ']');
            if (close) { *close = 0; in_sec = strcasecmp(name + 1, section) == 0; }
        } else if (in_sec && key && (eq = memchr(p, '=', line_end - p))) {
            char k[512];
            trim_copy(p, eq, k, sizeof k);
            if (strcasecmp(k, key) == 0) { *val_b = eq + 1; *val_e = line_end; return p; }
        }
        p = *line_end ? line_end + 1 : line_end;
    }
    if (in_sec) *sec_end = p;
    return NULL;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def, char *out, unsigned int size, const char *file)
{
    char path[4096], value[8192];
    const char *sec_end, *vb, *ve;
    char *text;
    if (!out || size == 0) return 0;
    snprintf(value, sizeof value, "%s", def ? def : "");
    to_unix_path(file ? file : "", path, sizeof path);
    text = read_all(path);
    if (text && section && key && find_key(text, section, key, &sec_end, &vb, &ve)) {
        trim_copy(vb, ve, value, sizeof value);
    }
    free(text);
    snprintf(out, size, "%s", value);
    return (unsigned int)strlen(out);
}

BOOL WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    char path[4096];
    const char *sec_end = NULL, *vb, *ve, *line;
    char *text, *out;
    FILE *f;
    size_t cap;
    if (!section || !file) return 0;
    to_unix_path(file, path, sizeof path);
    text = read_all(path);
    if (!text) { text = malloc(1); text[0] = 0; }
    cap = strlen(text) + strlen(section) + (key ? strlen(key) : 0) + (val ? strlen(val) : 0) + 16;
    out = malloc(cap);
    out[0] = 0;
    line = key ? find_key(text, section, key, &sec_end, &vb, &ve) : NULL;
    if (line) {                                  /* replace or delete the existing line */
        const char *next = *ve ? ve + 1 : ve;
        strncat(out, text, line - text);
        if (val) sprintf(out + strlen(out), "%s=%s\n", key, val);
        strcat(out, next);
    } else if (!key || !val) {                   /* nothing to delete */
        strcpy(out, text);
    } else if (sec_end) {                        /* append the key to its section */
        strncat(out, text, sec_end - text);
        if (sec_end > text && sec_end[-1] != '\n') strcat(out, "\n");
        sprintf(out + strlen(out), "%s=%s\n", key, val);
        strcat(out, sec_end);
    } else {                                     /* new section at the end */
        strcpy(out, text);
        if (out[0] && out[strlen(out) - 1] != '\n') strcat(out, "\n");
        sprintf(out + strlen(out), "[%s]\n%s=%s\n", section, key, val);
    }
    make_dirs(path);
    f = fopen(path, "wb");
    if (f) { fputs(out, f); fclose(f); }
    free(text);
    free(out);
    return f != NULL;
}

/* ---- Mono's window system (XplatUI), called through the embedding API ---- */

static struct {
    int state; /* 0 not tried, 1 ready, -1 not running under Mono */
    void *(*get_root_domain)(void);
    void *(*domain_get)(void);
    void *(*thread_attach)(void *);
    void (*thread_detach)(void *);
    void *(*image_loaded)(const char *);
    void *(*class_from_name)(void *, const char *, const char *);
    void *(*method_from_name)(void *, const char *, int);
    void *(*runtime_invoke)(void *, void *, void **, void **);
    void *(*object_unbox)(void *);
    void *xplatui;
} mono;
static pthread_mutex_t mono_lock = PTHREAD_MUTEX_INITIALIZER;

/* Whether Mono's embedding API is there (the program runs under Mono). */
static int mono_ready(void)
{
    pthread_mutex_lock(&mono_lock);
    if (mono.state == 0) {
        *(void **)&mono.get_root_domain = dlsym(RTLD_DEFAULT, "mono_get_root_domain");
        *(void **)&mono.domain_get = dlsym(RTLD_DEFAULT, "mono_domain_get");
        *(void **)&mono.thread_attach = dlsym(RTLD_DEFAULT, "mono_thread_attach");
        *(void **)&mono.thread_detach = dlsym(RTLD_DEFAULT, "mono_thread_detach");
        *(void **)&mono.image_loaded = dlsym(RTLD_DEFAULT, "mono_image_loaded");
        *(void **)&mono.class_from_name = dlsym(RTLD_DEFAULT, "mono_class_from_name");
        *(void **)&mono.method_from_name = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
        *(void **)&mono.runtime_invoke = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
        *(void **)&mono.object_unbox = dlsym(RTLD_DEFAULT, "mono_object_unbox");
        mono.state = mono.get_root_domain && mono.domain_get && mono.thread_attach && mono.thread_detach && mono.image_loaded
            && mono.class_from_name && mono.method_from_name && mono.runtime_invoke && mono.object_unbox ? 1 : -1;
    }
    pthread_mutex_unlock(&mono_lock);
    return mono.state == 1;
}

/* XplatUI.<name> with params parameters; the calling thread must be attached to Mono. */
static void *xplatui_method(const char *name, int params)
{
    void *m = NULL;
    pthread_mutex_lock(&mono_lock);
    if (!mono.xplatui) {
        void *image = mono.image_loaded("System.Windows.Forms");
        if (image) mono.xplatui = mono.class_from_name(image, "System.Windows.Forms", "XplatUI");
    }
    if (mono.xplatui) m = mono.method_from_name(mono.xplatui, name, params);
    pthread_mutex_unlock(&mono_lock);
    return m;
}

/* Calls the static XplatUI.<name>; a thread Mono does not know is attached for the call. The
   result (IntPtr or bool) goes into *ret when ret is given. 0 when the call could not be made. */
static int xplatui_call(const char *name, int nparams, void **args, intptr_t *ret, int ret_is_bool)
{
    void *method, *thread = NULL, *exc = NULL, *res = NULL;
    if (!mono_ready()) return 0;
    if (!mono.domain_get()) thread = mono.thread_attach(mono.get_root_domain());
    method = xplatui_method(name, nparams);
    if (method) res = mono.runtime_invoke(method, NULL, args, &exc);
    if (ret) *ret = !method || exc || !res ? 0 : ret_is_bool ? *(uint8_t *)mono.object_unbox(res) : *(intptr_t *)mono.object_unbox(res);
    if (thread) mono.thread_detach(thread);
    return method && exc == NULL;
}

/* ---- user32: messages, focus, cursor ---- */

/* A ClientMessage of X (Xlib's XClientMessageEvent in an XEvent). */
typedef struct {
    int type;
    unsigned long serial;
    int send_event;
    void *display;
    unsigned long window, message_type;
    int format;
    long l[5];
} x_client_message;
typedef union { int type; x_client_message xclient; long pad[24]; } x_event;

/* From a thread Mono does not know (the camera stand-in's hot-plug watcher) the message goes
   through the X server, as the ClientMessage "_SWF_PostMessageAtom" that Mono's XplatUIX11
   makes of a posted message itself (hwnd, message, wParam, lParam); the window's thread turns
   it back into the message. This thread has its own connection to the display. */
static BOOL post_through_x(HWND hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam)
{
    static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
    static void *display;
    static unsigned long atom;
    static int (*send_event)(void *, unsigned long, int, long, x_event *);
    static int (*flush)(void *);
    x_event ev;
    int ok = 0;
    if (!hwnd) return 0;
    pthread_mutex_lock(&lock);
    if (!display) {
        void *x11 = dlopen("libX11.so.6", RTLD_NOW);
        void *(*open_display)(const char *) = x11 ? (void *(*)(const char *))dlsym(x11, "XOpenDisplay") : NULL;
        unsigned long (*intern_atom)(void *, const char *, int) = x11 ? (unsigned long (*)(void *, const char *, int))dlsym(x11, "XInternAtom") : NULL;
        *(void **)&send_event = x11 ? dlsym(x11, "XSendEvent") : NULL;
        *(void **)&flush = x11 ? dlsym(x11, "XFlush") : NULL;
        if (open_display && intern_atom && send_event && flush) display = open_display(NULL);
        if (display) atom = intern_atom(display, "_SWF_PostMessageAtom", 0);
    }
    if (display) {
        memset(&ev, 0, sizeof ev);
        ev.xclient.type = 33;   /* ClientMessage */
        ev.xclient.window = (unsigned long)(uintptr_t)hwnd;
        ev.xclient.message_type = atom;
        ev.xclient.format = 32;
        ev.xclient.l[0] = (long)(intptr_t)hwnd;
        ev.xclient.l[1] = (long)msg;
        ev.xclient.l[2] = (long)wparam;
        ev.xclient.l[3] = (long)lparam;
        ok = send_event(display, ev.xclient.window, 0, 0, &ev) != 0;
        flush(display);
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

/* Queues the message for the window's thread (also used by the camera stand-in). */
BOOL PostMessage(HWND hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam)
{
    intptr_t h = (intptr_t)hwnd, ok = 0;
    int m = (int)msg;
    void *args[4] = {&h, &m, &wparam, &lparam};
    if (mono_ready() && !mono.domain_get()) return post_through_x(hwnd, msg, wparam, lparam);
    return xplatui_call("PostMessage", 4, args, &ok, 1) && ok;
}

/* Delivers the message to the window procedure now. wParam and lParam are int, as MainForm
   declares them. */
intptr_t SendMessage(HWND hwnd, unsigned int msg, int wparam, int lparam)
{
    intptr_t h = (intptr_t)hwnd, w = wparam, l = lparam, ret = 0;
    int m = (int)msg;
    void *args[4] = {&h, &m, &w, &l};
    xplatui_call("SendMessage", 4, args, &ret, 0);
    return ret;
}

static int cursor_x, cursor_y;   /* where the cursor is when Mono's window system is not there */

BOOL GetCursorPos(int *pt)
{
    intptr_t h = 0;
    int x = cursor_x, y = cursor_y;
    void *args[3] = {&h, &x, &y};
    if (!pt) return 0;
    xplatui_call("GetCursorPos", 3, args, NULL, 0);
    pt[0] = x;
    pt[1] = y;
    return 1;
}

BOOL SetCursorPos(int x, int y)
{
    intptr_t h = 0;
    void *args[3] = {&h, &x, &y};
    cursor_x = x;
    cursor_y = y;
    xplatui_call("SetCursorPos", 3, args, NULL, 0);
    return 1;
}

/* There is no way to inject input here; the press does not happen. */
void mouse_event(int flags, int dx, int dy, int data, void *extra) {}

/* hwnd is int, as MainForm declares it (X window ids fit). */
BOOL ClientToScreen(int hwnd, int *pt)
{
    intptr_t h = hwnd;
    void *args[3] = {&h, pt, pt + 1};
    return pt && xplatui_call("ClientToScreen", 3, args, NULL, 0);
}

BOOL ScreenToClient(int hwnd, int *pt)
{
    intptr_t h = hwnd;
    void *args[3] = {&h, pt, pt + 1};
    return pt && xplatui_call("ScreenToClient", 3, args, NULL, 0);
}

/* Returns the window that had the focus. */
HWND SetFocus(HWND hwnd)
{
    intptr_t h = (intptr_t)hwnd, prev = 0;
    void *args[1] = {&h};
    xplatui_call("GetFocus", 0, NULL, &prev, 0);
    xplatui_call("SetFocus", 1, args, NULL, 0);
    return (HWND)prev;
}

/* No hot key is registered through this library (RegisterHotKey is not imported), so there is
   none to remove. */
BOOL UnregisterHotKey(HWND hwnd, int id) { return 0; }

/* ---- user32/gdi32: device contexts ---- */

/* A screen device context is all the callers read (its dpi); the window handle stands for it. */
void *GetDC(HWND hwnd) { return hwnd ? hwnd : (void *)1; }

int ReleaseDC(HWND hwnd, void *hdc) { return 1; }

/* LOGPIXELSX (88) and LOGPIXELSY (90): the 96 dpi Mono's System.Drawing works with. */
int GetDeviceCaps(void *hdc, int index) { return index == 88 || index == 90 ? 96 : 0; }

/* The bitmaps the program frees are those Bitmap.GetHbitmap made, which under Mono are GDI+
   images of libgdiplus; freeing one is GdipDisposeImage. */
BOOL DeleteObject(void *obj)
{
    static int (*dispose)(void *);
    if (!obj) return 0;
    if (!dispose) {
        void *lib = dlopen("libgdiplus.so.0", RTLD_NOW);
        if (!lib) lib = dlopen("libgdiplus.so", RTLD_NOW);
        if (lib) *(void **)&dispose = dlsym(lib, "GdipDisposeImage");
        if (!dispose) return 0;
    }
    return dispose(obj) == 0;
}

/* ---- shell32 ---- */

/* CSIDL_COMMON_DOCUMENTS (0x2e): C:\Users\Public\Documents, the folder the program expects;
   with fCreate the folder is made (as C:/Users/Public/Documents under the working directory). */
BOOL SHGetSpecialFolderPath(HWND owner, char *path, int csidl, BOOL create)
{
    const char *folder = csidl == 0x2e ? "C:\\Users\\Public\\Documents" : NULL;
    if (path) path[0] = 0;
    if (!folder || !path) return 0;
    strcpy(path, folder);
    if (create) {
        char host[] = "C:/Users/Public/Documents/";
        make_dirs(host);
    }
    return 1;
}

/* Starts file when it is a program of this host (params as its one argument); returns a value
   above 32 then, else 2 (file not found) as Windows does. */
void *ShellExecute(HWND hwnd, const char *op, const char *file, const char *params, const char *dir, int show)
{
    extern char **environ;
    char path[4096];
    char *argv[3];
    pid_t pid;
    to_unix_path(file ? file : "", path, sizeof path);
    if (access(path, X_OK) != 0) return (void *)2;
    argv[0] = path;
    argv[1] = params && *params ? (char *)params : NULL;
    argv[2] = NULL;
    return posix_spawn(&pid, path, NULL, NULL, argv, environ) == 0 ? (void *)33 : (void *)2;
}

/* ---- kernel32 ---- */

/* Linux keeps the working set itself; there is nothing to trim. */
BOOL SetProcessWorkingSetSize(void *process, int min, int max) { return 1; }

static void utf16_to_utf8(const uint16_t *in, char *out, size_t n)
{
    size_t o = 0;
    while (in && *in && o + 4 < n) {
        unsigned int c = *in++;
        if (c >= 0xD800 && c < 0xDC00 && *in >= 0xDC00 && *in < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (*in++ - 0xDC00);
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = (char)(0xC0 | (c >> 6)); out[o++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { out[o++] = (char)(0xE0 | (c >> 12)); out[o++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[o++] = (char)(0x80 | (c & 0x3F)); }
        else { out[o++] = (char)(0xF0 | (c >> 18)); out[o++] = (char)(0x80 | ((c >> 12) & 0x3F)); out[o++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[o++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[o] = 0;
}

/* The UTF-16 form (Veltetec.oComponent's Util imports it by this name). */
BOOL WritePrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *val, const uint16_t *file)
{
    char s[512], k[512], v[8192], f[4096];
    if (!section || !file) return 0;
    utf16_to_utf8(section, s, sizeof s);
    utf16_to_utf8(file, f, sizeof f);
    if (key) utf16_to_utf8(key, k, sizeof k);
    if (val) utf16_to_utf8(val, v, sizeof v);
    return WritePrivateProfileString(s, key ? k : NULL, val ? v : NULL, f);
}
