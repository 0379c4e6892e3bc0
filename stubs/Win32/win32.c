/*
 * Stand-in for the Windows system libraries user32.dll, kernel32.dll and shell32.dll,
 * which Mono on Linux does not have. Windows is the host here; this file is not Windows.
 * Each function is one that the program's own code imports, doing the plainest thing that
 * lets the caller go on. The ini-file functions do the real work (the program keeps its
 * settings and language texts in ini files): a Windows path is read with '\' as '/',
 * relative to the working directory, so "C:\x\y.ini" is the file C:/x/y.ini there.
 * Built by the build with gcc; the programs' .config files map the dll names to it.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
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

static void to_unix_path(const char *in, char *out, size_t n)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < n; i++) out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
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
