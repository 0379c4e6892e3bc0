/*
 * Part of the stand-ins for the camera libraries (oDshowEx.dll, the IP-camera decoder and the
 * depth-of-field fusion): test frame, image files, one-page PDF, Motion-JPEG AVI, paths, text.
 * JPEG/PNG/TIFF/BMP coding is done by libgdiplus (loaded at run time, the same library Mono's
 * System.Drawing uses); the PDF wraps the JPEG data, the AVI holds JPEG frames.
 */
#include "media.h"

#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

/* ---- text and paths ---- */

size_t media_u16_len(const wchar16 *s)
{
    size_t n = 0;
    if (s) while (s[n]) n++;
    return n;
}

void media_u16_to_utf8(const wchar16 *in, char *out, size_t n)
{
    size_t o = 0;
    if (n == 0) return;
    while (in && *in) {
        unsigned int c = *in++;
        if (c >= 0xD800 && c < 0xDC00 && *in >= 0xDC00 && *in < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*in++ - 0xDC00);
        if (c < 0x80) {
            if (o + 1 >= n) break;
            out[o++] = (char)c;
        } else if (c < 0x800) {
            if (o + 2 >= n) break;
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            if (o + 3 >= n) break;
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            if (o + 4 >= n) break;
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
}

/* UTF-8 to UTF-16 into out (n units with the NUL). */
static void utf8_to_u16(const char *in, wchar16 *out, size_t n)
{
    const unsigned char *s = (const unsigned char *)(in ? in : "");
    size_t o = 0;
    if (n == 0) return;
    while (*s) {
        unsigned int c = *s++;
        if (c >= 0xF0 && s[0] && s[1] && s[2]) {
            c = ((c & 0x07) << 18) | ((s[0] & 0x3F) << 12) | ((s[1] & 0x3F) << 6) | (s[2] & 0x3F);
            s += 3;
        } else if (c >= 0xE0 && s[0] && s[1]) {
            c = ((c & 0x0F) << 12) | ((s[0] & 0x3F) << 6) | (s[1] & 0x3F);
            s += 2;
        } else if (c >= 0xC0 && s[0]) {
            c = ((c & 0x1F) << 6) | (s[0] & 0x3F);
            s += 1;
        }
        if (c >= 0x10000) {
            if (o + 2 >= n) break;
            c -= 0x10000;
            out[o++] = (wchar16)(0xD800 + (c >> 10));
            out[o++] = (wchar16)(0xDC00 + (c & 0x3FF));
        } else {
            if (o + 1 >= n) break;
            out[o++] = (wchar16)c;
        }
    }
    out[o] = 0;
}

void media_utf8_to_u16_out(const char *in, wchar16 *out)
{
    if (out) utf8_to_u16(in, out, MEDIA_MAX_PATH);
}

void media_host_path(const char *win_path, char *out, size_t n)
{
    size_t i;
    if (n == 0) return;
    for (i = 0; win_path && win_path[i] && i + 1 < n; i++) out[i] = win_path[i] == '\\' ? '/' : win_path[i];
    out[i] = 0;
}

void media_make_parent_dirs(const char *host_path)
{
    char buf[4096];
    char *p;
    snprintf(buf, sizeof buf, "%s", host_path);
    for (p = buf + 1; *p; p++)
        if (*p == '/') { *p = 0; mkdir(buf, 0777); *p = '/'; }
}

int media_file_exists(const char *host_path)
{
    struct stat st;
    return stat(host_path, &st) == 0;
}

/* ---- test frame ---- */

void media_test_frame(unsigned char *bgr, int w, int h, int stride, double t)
{
    /* 75% bars: white, yellow, cyan, green, magenta, red, blue, black (R,G,B) */
    static const unsigned char bars[8][3] = {
        {191, 191, 191}, {191, 191, 0}, {0, 191, 191}, {0, 191, 0},
        {191, 0, 191}, {191, 0, 0}, {0, 0, 191}, {0, 0, 0}
    };
    int x, y, top = h * 2 / 3;
    int side = h / 8 > 2 ? h / 8 : 2;
    double phase = t / 4.0 - (double)(long)(t / 4.0);
    int sx = (int)(phase * (w + side)) - side, sy = top / 2 - side / 2;
    for (y = 0; y < h; y++) {
        unsigned char *row = bgr + (size_t)y * stride;
        for (x = 0; x < w; x++) {
            unsigned char r, g, b;
            if (y < top) {
                const unsigned char *c = bars[(x * 8) / (w > 0 ? w : 1)];
                r = c[0]; g = c[1]; b = c[2];
                if (x >= sx && x < sx + side && y >= sy && y < sy + side) r = g = b = 255;
            } else {
                r = g = b = (unsigned char)(w > 1 ? x * 255 / (w - 1) : 0);
            }
            row[x * 3] = b;
            row[x * 3 + 1] = g;
            row[x * 3 + 2] = r;
        }
    }
}

/* ---- libgdiplus ---- */

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } gp_guid;
typedef struct { uint32_t version; void *debug_cb; int suppress_thread; int suppress_codecs; } gp_startup_input;
typedef struct { gp_guid guid; uint32_t count; uint32_t type; void *value; } gp_encoder_param;
typedef struct { uint32_t count; gp_encoder_param param[1]; } gp_encoder_params;
typedef struct {
    gp_guid clsid, format_id;
    const wchar16 *codec_name, *dll_name, *format_description, *filename_extension, *mime_type;
    uint32_t flags, version, sig_count, sig_size;
    const uint8_t *sig_pattern, *sig_mask;
} gp_codec_info;
/* GDI+'s BitmapData; libgdiplus writes private fields after the public ones, hence the room. */
typedef struct { uint32_t width, height; int32_t stride; int32_t format; void *scan0; uintptr_t reserved; unsigned char libgdiplus_private[256]; } gp_bitmap_data;
typedef struct { int x, y, width, height; } gp_rect;

#define GP_PIXEL_24BPP_RGB 0x00021808
#define GP_PIXEL_32BPP_ARGB 0x0026200A
#define GP_LOCK_READ 1
#define GP_LOCK_WRITE 2

static struct {
    int state; /* 0 not tried, 1 ready, -1 missing */
    int (*startup)(uintptr_t *, const gp_startup_input *, void *);
    int (*create_from_scan0)(int, int, int, int, unsigned char *, void **);
    int (*set_resolution)(void *, float, float);
    int (*encoders_size)(uint32_t *, uint32_t *);
    int (*encoders)(uint32_t, uint32_t, gp_codec_info *);
    int (*save_to_file)(void *, const wchar16 *, const gp_guid *, const gp_encoder_params *);
    int (*dispose)(void *);
    int (*load_from_file)(const wchar16 *, void **);
    int (*get_width)(void *, uint32_t *);
    int (*get_height)(void *, uint32_t *);
    int (*lock_bits)(void *, const gp_rect *, uint32_t, int, gp_bitmap_data *);
    int (*unlock_bits)(void *, gp_bitmap_data *);
} gp;
static pthread_mutex_t gp_lock = PTHREAD_MUTEX_INITIALIZER;

static int gp_ready(void)
{
    pthread_mutex_lock(&gp_lock);
    if (gp.state == 0) {
        void *lib = dlopen("libgdiplus.so.0", RTLD_NOW);
        if (!lib) lib = dlopen("libgdiplus.so", RTLD_NOW);
        gp.state = -1;
        if (lib) {
            gp_startup_input in = {1, NULL, 0, 0};
            uintptr_t token = 0;
            *(void **)&gp.startup = dlsym(lib, "GdiplusStartup");
            *(void **)&gp.create_from_scan0 = dlsym(lib, "GdipCreateBitmapFromScan0");
            *(void **)&gp.set_resolution = dlsym(lib, "GdipBitmapSetResolution");
            *(void **)&gp.encoders_size = dlsym(lib, "GdipGetImageEncodersSize");
            *(void **)&gp.encoders = dlsym(lib, "GdipGetImageEncoders");
            *(void **)&gp.save_to_file = dlsym(lib, "GdipSaveImageToFile");
            *(void **)&gp.dispose = dlsym(lib, "GdipDisposeImage");
            *(void **)&gp.load_from_file = dlsym(lib, "GdipLoadImageFromFile");
            *(void **)&gp.get_width = dlsym(lib, "GdipGetImageWidth");
            *(void **)&gp.get_height = dlsym(lib, "GdipGetImageHeight");
            *(void **)&gp.lock_bits = dlsym(lib, "GdipBitmapLockBits");
            *(void **)&gp.unlock_bits = dlsym(lib, "GdipBitmapUnlockBits");
            if (gp.startup && gp.create_from_scan0 && gp.set_resolution && gp.encoders_size && gp.encoders
                && gp.save_to_file && gp.dispose && gp.load_from_file && gp.get_width && gp.get_height
                && gp.lock_bits && gp.unlock_bits && gp.startup(&token, &in, NULL) == 0)
                gp.state = 1;
        }
        if (gp.state != 1) fprintf(stderr, "Veltetec camera stand-in: libgdiplus not usable, no image files\n");
    }
    pthread_mutex_unlock(&gp_lock);
    return gp.state == 1;
}

/* Finds the encoder whose MIME type is mime. */
static int gp_find_encoder(const char *mime, gp_guid *clsid)
{
    uint32_t num = 0, size = 0, i;
    gp_codec_info *codecs;
    int found = 0;
    if (gp.encoders_size(&num, &size) != 0 || num == 0) return 0;
    codecs = malloc(size);
    if (!codecs) return 0;
    if (gp.encoders(num, size, codecs) == 0) {
        for (i = 0; i < num && !found; i++) {
            char m[64];
            media_u16_to_utf8(codecs[i].mime_type, m, sizeof m);
            if (strcasecmp(m, mime) == 0) { *clsid = codecs[i].clsid; found = 1; }
        }
    }
    free(codecs);
    return found;
}

/* Writes the image with the GDI+ encoder for mime. */
static int gp_save(const unsigned char *bgr, int w, int h, const char *host_path, const char *mime, int quality, double dpi)
{
    static const gp_guid quality_guid = {0x1d5be4b5, 0xfa4a, 0x452d, {0x9c, 0xdd, 0x5d, 0xb3, 0x51, 0x05, 0xe7, 0xeb}};
    gp_guid clsid;
    gp_encoder_params params;
    uint32_t q = (uint32_t)(quality < 1 ? 1 : quality > 100 ? 100 : quality);
    void *bitmap = NULL;
    wchar16 wpath[4096];
    gp_rect rect = {0, 0, w, h};
    gp_bitmap_data data;
    int y, ok = 0;
    if (!gp_ready() || !gp_find_encoder(mime, &clsid)) return 0;
    params.count = 1;
    params.param[0].guid = quality_guid;
    params.param[0].count = 1;
    params.param[0].type = 4; /* EncoderParameterValueTypeLong */
    params.param[0].value = &q;
    utf8_to_u16(host_path, wpath, sizeof wpath / sizeof wpath[0]);
    pthread_mutex_lock(&gp_lock);
    memset(&data, 0, sizeof data);
    if (gp.create_from_scan0(w, h, 0, GP_PIXEL_24BPP_RGB, NULL, &bitmap) == 0) {
        if (gp.lock_bits(bitmap, &rect, GP_LOCK_WRITE, GP_PIXEL_24BPP_RGB, &data) == 0) {
            for (y = 0; y < h; y++) memcpy((unsigned char *)data.scan0 + (size_t)y * data.stride, bgr + (size_t)y * w * 3, (size_t)w * 3);
            ok = gp.unlock_bits(bitmap, &data) == 0;
        }
        if (ok && dpi > 0) gp.set_resolution(bitmap, (float)dpi, (float)dpi);
        ok = ok && gp.save_to_file(bitmap, wpath, &clsid, strcmp(mime, "image/jpeg") == 0 ? &params : NULL) == 0;
        gp.dispose(bitmap);
    }
    pthread_mutex_unlock(&gp_lock);
    return ok;
}

int media_load_image(const char *host_path, unsigned char **bgr, int *w, int *h)
{
    void *image = NULL;
    wchar16 wpath[4096];
    uint32_t iw = 0, ih = 0;
    int ok = 0;
    if (!gp_ready()) return 0;
    utf8_to_u16(host_path, wpath, sizeof wpath / sizeof wpath[0]);
    pthread_mutex_lock(&gp_lock);
    if (gp.load_from_file(wpath, &image) == 0) {
        gp_rect rect;
        gp_bitmap_data data;
        gp.get_width(image, &iw);
        gp.get_height(image, &ih);
        rect.x = rect.y = 0;
        rect.width = (int)iw;
        rect.height = (int)ih;
        memset(&data, 0, sizeof data);
        if (iw > 0 && ih > 0 && gp.lock_bits(image, &rect, GP_LOCK_READ, GP_PIXEL_32BPP_ARGB, &data) == 0) {
            unsigned char *out = malloc((size_t)iw * ih * 3);
            if (out) {
                uint32_t x, y;
                for (y = 0; y < ih; y++) {
                    const unsigned char *s = (const unsigned char *)data.scan0 + (size_t)y * data.stride;
                    for (x = 0; x < iw; x++) {
                        out[((size_t)y * iw + x) * 3] = s[x * 4];
                        out[((size_t)y * iw + x) * 3 + 1] = s[x * 4 + 1];
                        out[((size_t)y * iw + x) * 3 + 2] = s[x * 4 + 2];
                    }
                }
                *bgr = out;
                *w = (int)iw;
                *h = (int)ih;
                ok = 1;
            }
            gp.unlock_bits(image, &data);
        }
        gp.dispose(image);
    }
    pthread_mutex_unlock(&gp_lock);
    return ok;
}

/* Encodes the image as JPEG into a new buffer (free() it). */
static int encode_jpeg(const unsigned char *bgr, int w, int h, int quality, unsigned char **data, size_t *len)
{
    char tmp[4096];
    const char *dir = getenv("TMPDIR");
    int fd, ok = 0;
    FILE *f;
    snprintf(tmp, sizeof tmp, "%s/veltetec-cam-XXXXXX", dir && *dir ? dir : "/tmp");
    fd = mkstemp(tmp);
    if (fd < 0) return 0;
    close(fd);
    if (gp_save(bgr, w, h, tmp, "image/jpeg", quality, 0) && (f = fopen(tmp, "rb")) != NULL) {
        long n;
        fseek(f, 0, SEEK_END);
        n = ftell(f);
        fseek(f, 0, SEEK_SET);
        *data = malloc(n > 0 ? (size_t)n : 1);
        if (*data && n > 0 && fread(*data, 1, (size_t)n, f) == (size_t)n) { *len = (size_t)n; ok = 1; }
        else { free(*data); *data = NULL; }
        fclose(f);
    }
    unlink(tmp);
    return ok;
}

/* One page holding the image as JPEG (DCTDecode), the page as large as the image at dpi. */
static int save_pdf(const unsigned char *bgr, int w, int h, const char *host_path, int quality, double dpi)
{
    unsigned char *jpg = NULL;
    size_t len = 0;
    long off[6];
    char content[128];
    double pw = w * 72.0 / (dpi > 0 ? dpi : 96), ph = h * 72.0 / (dpi > 0 ? dpi : 96);
    long xref;
    int i, ok;
    FILE *f;
    if (!encode_jpeg(bgr, w, h, quality, &jpg, &len)) return 0;
    f = fopen(host_path, "wb");
    if (!f) { free(jpg); return 0; }
    snprintf(content, sizeof content, "q %.2f 0 0 %.2f 0 0 cm /Im0 Do Q\n", pw, ph);
    fprintf(f, "%%PDF-1.4\n");
    off[1] = ftell(f);
    fprintf(f, "1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
    off[2] = ftell(f);
    fprintf(f, "2 0 obj\n<< /Type /Pages /Kids [3 0 R] /Count 1 >>\nendobj\n");
    off[3] = ftell(f);
    fprintf(f, "3 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 %.2f %.2f] /Resources << /XObject << /Im0 4 0 R >> >> /Contents 5 0 R >>\nendobj\n", pw, ph);
    off[4] = ftell(f);
    fprintf(f, "4 0 obj\n<< /Type /XObject /Subtype /Image /Width %d /Height %d /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length %lu >>\nstream\n", w, h, (unsigned long)len);
    fwrite(jpg, 1, len, f);
    fprintf(f, "\nendstream\nendobj\n");
    off[5] = ftell(f);
    fprintf(f, "5 0 obj\n<< /Length %lu >>\nstream\n%sendstream\nendobj\n", (unsigned long)strlen(content), content);
    xref = ftell(f);
    fprintf(f, "xref\n0 6\n0000000000 65535 f \n");
    for (i = 1; i <= 5; i++) fprintf(f, "%010ld 00000 n \n", off[i]);
    fprintf(f, "trailer\n<< /Size 6 /Root 1 0 R >>\nstartxref\n%ld\n%%%%EOF\n", xref);
    ok = ferror(f) == 0;
    ok = fclose(f) == 0 && ok;
    free(jpg);
    return ok;
}

int media_save_image(const unsigned char *bgr, int w, int h, const char *host_path, const char *ext, int jpg_quality, double dpi)
{
    if (!ext || w <= 0 || h <= 0) return 0;
    if (strcasecmp(ext, ".jpg") == 0 || strcasecmp(ext, ".jpeg") == 0)
        return gp_save(bgr, w, h, host_path, "image/jpeg", jpg_quality, dpi);
    if (strcasecmp(ext, ".bmp") == 0) return gp_save(bgr, w, h, host_path, "image/bmp", jpg_quality, dpi);
    if (strcasecmp(ext, ".png") == 0) return gp_save(bgr, w, h, host_path, "image/png", jpg_quality, dpi);
    if (strcasecmp(ext, ".tif") == 0 || strcasecmp(ext, ".tiff") == 0)
        return gp_save(bgr, w, h, host_path, "image/tiff", jpg_quality, dpi);
    if (strcasecmp(ext, ".pdf") == 0) return save_pdf(bgr, w, h, host_path, jpg_quality, dpi);
    return 0;
}

/* ---- AVI (RIFF, one Motion-JPEG video stream, idx1 index) ---- */

struct media_avi {
    FILE *f;
    int w, h, fps;
    long riff_size_at, avih_frames_at, avih_buffer_at, strh_length_at, strh_buffer_at, movi_size_at, movi_start;
    uint32_t frames, max_frame;
    uint32_t *index; /* offset, size pairs */
    size_t index_cap;
};

static void put32(FILE *f, uint32_t v)
{
    unsigned char b[4] = {(unsigned char)v, (unsigned char)(v >> 8), (unsigned char)(v >> 16), (unsigned char)(v >> 24)};
    fwrite(b, 1, 4, f);
}

static void put16(FILE *f, uint16_t v)
{
    unsigned char b[2] = {(unsigned char)v, (unsigned char)(v >> 8)};
    fwrite(b, 1, 2, f);
}

static void patch32(FILE *f, long at, uint32_t v)
{
    long here = ftell(f);
    fseek(f, at, SEEK_SET);
    put32(f, v);
    fseek(f, here, SEEK_SET);
}

media_avi *media_avi_open(const char *host_path, int w, int h, int fps)
{
    media_avi *a;
    FILE *f;
    if (w <= 0 || h <= 0 || fps <= 0) return NULL;
    f = fopen(host_path, "wb");
    if (!f) return NULL;
    a = calloc(1, sizeof *a);
    if (!a) { fclose(f); return NULL; }
    a->f = f;
    a->w = w;
    a->h = h;
    a->fps = fps;
    fwrite("RIFF", 1, 4, f);
    a->riff_size_at = ftell(f);
    put32(f, 0);
    fwrite("AVI LIST", 1, 8, f);
    put32(f, 4 + 8 + 56 + 12 + 8 + 56 + 8 + 40);
    fwrite("hdrlavih", 1, 8, f);
    put32(f, 56);
    put32(f, 1000000u / (uint32_t)fps);     /* microseconds per frame */
    put32(f, 0);                              /* max bytes per second */
    put32(f, 0);                              /* padding granularity */
    put32(f, 0x10);                           /* AVIF_HASINDEX */
    a->avih_frames_at = ftell(f);
    put32(f, 0);                              /* total frames */
    put32(f, 0);                              /* initial frames */
    put32(f, 1);                              /* streams */
    a->avih_buffer_at = ftell(f);
    put32(f, 0);                              /* suggested buffer size */
    put32(f, (uint32_t)w);
    put32(f, (uint32_t)h);
    put32(f, 0); put32(f, 0); put32(f, 0); put32(f, 0);
    fwrite("LIST", 1, 4, f);
    put32(f, 4 + 8 + 56 + 8 + 40);
    fwrite("strlstrh", 1, 8, f);
    put32(f, 56);
    fwrite("vidsMJPG", 1, 8, f);
    put32(f, 0);                              /* flags */
    put16(f, 0); put16(f, 0);                 /* priority, language */
    put32(f, 0);                              /* initial frames */
    put32(f, 1);                              /* scale */
    put32(f, (uint32_t)fps);                  /* rate */
    put32(f, 0);                              /* start */
    a->strh_length_at = ftell(f);
    put32(f, 0);                              /* length in frames */
    a->strh_buffer_at = ftell(f);
    put32(f, 0);                              /* suggested buffer size */
    put32(f, 0xFFFFFFFFu);                    /* quality */
    put32(f, 0);                              /* sample size */
    put16(f, 0); put16(f, 0); put16(f, (uint16_t)w); put16(f, (uint16_t)h);
    fwrite("strf", 1, 4, f);
    put32(f, 40);
    put32(f, 40);                             /* BITMAPINFOHEADER */
    put32(f, (uint32_t)w);
    put32(f, (uint32_t)h);
    put16(f, 1);
    put16(f, 24);
    fwrite("MJPG", 1, 4, f);
    put32(f, (uint32_t)(w * h * 3));
    put32(f, 0); put32(f, 0); put32(f, 0); put32(f, 0);
    fwrite("LIST", 1, 4, f);
    a->movi_size_at = ftell(f);
    put32(f, 0);
    a->movi_start = ftell(f);
    fwrite("movi", 1, 4, f);
    return a;
}

int media_avi_add_frame(media_avi *a, const unsigned char *bgr, int quality)
{
    unsigned char *jpg = NULL;
    size_t len = 0;
    long at;
    if (!a || !encode_jpeg(bgr, a->w, a->h, quality, &jpg, &len)) return 0;
    if ((size_t)(a->frames + 1) * 2 > a->index_cap) {
        size_t cap = a->index_cap ? a->index_cap * 2 : 256;
        uint32_t *n = realloc(a->index, cap * sizeof *n);
        if (!n) { free(jpg); return 0; }
        a->index = n;
        a->index_cap = cap;
    }
    at = ftell(a->f);
    fwrite("00dc", 1, 4, a->f);
    put32(a->f, (uint32_t)len);
    fwrite(jpg, 1, len, a->f);
    if (len & 1) fputc(0, a->f);
    a->index[a->frames * 2] = (uint32_t)(at - a->movi_start);
    a->index[a->frames * 2 + 1] = (uint32_t)len;
    a->frames++;
    if (len > a->max_frame) a->max_frame = (uint32_t)len;
    free(jpg);
    return ferror(a->f) == 0;
}

int media_avi_close(media_avi *a)
{
    uint32_t i;
    long end;
    int ok;
    if (!a) return 0;
    patch32(a->f, a->movi_size_at, (uint32_t)(ftell(a->f) - a->movi_start));
    fwrite("idx1", 1, 4, a->f);
    put32(a->f, a->frames * 16);
    for (i = 0; i < a->frames; i++) {
        fwrite("00dc", 1, 4, a->f);
        put32(a->f, 0x10);                    /* AVIIF_KEYFRAME */
        put32(a->f, a->index[i * 2]);
        put32(a->f, a->index[i * 2 + 1]);
    }
    end = ftell(a->f);
    patch32(a->f, a->riff_size_at, (uint32_t)(end - 8));
    patch32(a->f, a->avih_frames_at, a->frames);
    patch32(a->f, a->avih_buffer_at, a->max_frame + 8);
    patch32(a->f, a->strh_length_at, a->frames);
    patch32(a->f, a->strh_buffer_at, a->max_frame + 8);
    ok = ferror(a->f) == 0 && a->frames > 0;
    ok = fclose(a->f) == 0 && ok;
    free(a->index);
    free(a);
    return ok;
}
