/*
 * Stand-in for oDshowEx.dll, the DirectShow camera library behind Veltetec/src/oDshowEx.cs
 * (its 134 oDSEX_* entry points). It models one USB camera (video and its microphone):
 *  - VELTETEC_CAMERAS=0 in the environment unplugs it (EnumVideos/EnumAudios count it no
 *    more), =2 adds a second camera of a make no product names (vid_0bda&pid_58b0); after
 *    InitHotPlug the change is noticed within half a second and announced as WM_DEVICECHANGE;
 *  - the WiFi camera's device (path \\?\wireless#cam#...) while its filter WirelessCam.dll is
 *    registered (its class key is in Mono's registry) and VELTETEC_CAMERAS is not set (set, it
 *    names all cameras there are), with the USB camera's image properties and an iris
 *    (Aperture); like a filter added or removed, it is listed or not at the next enumeration,
 *    without a hot-plug message;
 *  - names, a device path with vid_1bcf&pid_8101, media types and resolutions per pin;
 *  - image properties that keep what is set within their ranges (DirectShow numbering:
 *    type 0 = video proc amp, type 1 = camera control; type 0 item 100 is the LED light) and
 *    that change the frames;
 *  - preview/pause/stop/record state; frames are a generated test picture that moves with time;
 *  - SnapShot writes the frame as .jpg/.bmp/.png/.tiff or a one-page .pdf, recording writes a
 *    Motion-JPEG .avi (when it stops), GetSnapFilePath/GetRecordFilePath give the files written;
 *  - WM_COPYDATA (lParam = the snapshot path, UTF-8 like Marshal.PtrToStringAuto reads it on
 *    this host) goes to the user message window through PostMessage of stubs/Win32.
 * It has no vendor serial and knows no unlock codes: GetReadHardWareSN gives nothing,
 * SetCheckSN unlocks nothing. Codes in the comments below are this stand-in's library codes.
 */
#define _GNU_SOURCE
#include "media.h"

#include <dlfcn.h>
#include <math.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <sys/stat.h>

#ifdef MAP_32BIT
#define LOW_MAP MAP_32BIT
#else
#define LOW_MAP 0
#endif
#include <time.h>
#include <unistd.h>

typedef int BOOL;
typedef void *HWND;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { int x, y, width, height; } RECTANGLE;   /* System.Drawing.Rectangle */
typedef struct { int cx, cy; } SIZE2;                    /* System.Drawing.Size */
typedef struct { int x, y; } POINT2;                     /* System.Drawing.Point */

/* Video status (GetVideoStatus), open status (GetOpenStatus) */
enum { ST_STOPPED = 0, ST_PREVIEWING = 1, ST_PAUSED = 2, ST_RECORDING = 3 };
/* Screen modes and zoom modes (SetWindowMode) */
enum { SCREEN_NORMAL = 0, SCREEN_FULL = 1 };
enum { ZOOM_FIT_SIZE, ZOOM_FIT_SIZE_SCALE, ZOOM_ACTUAL, ZOOM_FIT_WIDTH, ZOOM_FIT_WIDTH_SCALE, ZOOM_FIT_HEIGHT, ZOOM_FIT_HEIGHT_SCALE };
/* Edge check status */
enum { EDGE_NONE = 0, EDGE_AUTO = 1, EDGE_MANUAL = 2 };
/* Property flags (DirectShow): 1 auto, 2 manual; 3 asks for one automatic adjustment now */
enum { FLAG_AUTO = 1, FLAG_MANUAL = 2, FLAG_ONE_PUSH = 3 };
/* Hot-plug results of OnFilterDeviceChange */
enum { HP_NONE = 0, HP_VIDEO_ARRIVAL = 1, HP_VIDEO_REMOVE = 2, HP_AUDIO_ARRIVAL = 3, HP_AUDIO_REMOVE = 4 };

#define WM_COPYDATA 0x004A
#define WM_DEVICECHANGE 0x0219
#define WM_OPEN_DEVICE_LOST 0x0408        /* WM_USER + 8, wParam = the device */
#define DBT_DEVICEARRIVAL 0x8000
#define DBT_DEVICEREMOVECOMPLETE 0x8004
#define DBT_DEVTYP_DEVICEINTERFACE 5

#define FOURCC_MJPG 0x47504A4Du
#define FOURCC_YUY2 0x32595559u
#define RECORD_FPS 5

static const GUID PIN_CATEGORY_CAPTURE = {0xfb6c4281, 0x0353, 0x11d1, {0x90, 0x5f, 0x00, 0x00, 0xc0, 0xcc, 0x16, 0xba}};
static const GUID PIN_CATEGORY_PREVIEW = {0xfb6c4282, 0x0353, 0x11d1, {0x90, 0x5f, 0x00, 0x00, 0xc0, 0xcc, 0x16, 0xba}};
static const GUID PIN_CATEGORY_STILL = {0xfb6c428a, 0x0353, 0x11d1, {0x90, 0x5f, 0x00, 0x00, 0xc0, 0xcc, 0x16, 0xba}};
static const GUID KSCATEGORY_VIDEO = {0x6994ad05, 0x93ef, 0x11d0, {0xa3, 0xcc, 0x00, 0xa0, 0xc9, 0x22, 0x31, 0x96}};
static const GUID KSCATEGORY_AUDIO = {0x6994ad04, 0x93ef, 0x11d0, {0xa3, 0xcc, 0x00, 0xa0, 0xc9, 0x22, 0x31, 0x96}};

/* Media types of the camera: the capture/preview pin and the still pin offer the same list. */
typedef struct { uint32_t fourcc; int w, h; } media_type;
static const media_type k_media[] = {
    {FOURCC_MJPG, 640, 480}, {FOURCC_MJPG, 800, 600}, {FOURCC_MJPG, 1024, 768}, {FOURCC_MJPG, 1280, 720},
    {FOURCC_MJPG, 1280, 960}, {FOURCC_MJPG, 1600, 1200}, {FOURCC_MJPG, 1920, 1080}, {FOURCC_MJPG, 2048, 1536},
    {FOURCC_MJPG, 2592, 1944},
    {FOURCC_YUY2, 640, 480}, {FOURCC_YUY2, 800, 600}, {FOURCC_YUY2, 1280, 720},
};
#define MEDIA_COUNT ((int)(sizeof k_media / sizeof k_media[0]))
#define MEDIA_DEFAULT 3   /* MJPG 1280x720 */

/* Property ranges: [type][index] = supported, min, max, default, default flag, auto capable */
typedef struct { int supported, min, max, def, def_flag, can_auto; } prop_range;
#define PROP_INDEXES 101
enum { VPA_BRIGHTNESS = 0, VPA_CONTRAST = 1, VPA_HUE = 2, VPA_SATURATION = 3, VPA_SHARPNESS = 4, VPA_GAMMA = 5,
       VPA_WHITEBALANCE = 7, VPA_BACKLIGHT = 8, VPA_GAIN = 9, VPA_POWERLINE = 13, VPA_LED = 100 };
enum { CC_EXPOSURE = 4, CC_IRIS = 5 };
#define EX_WB_RGB 107     /* GetDevicePropertyEx(type 0, index 107): white balance gains R, G, B */
static const prop_range k_props[2][PROP_INDEXES] = {
    {
        [VPA_BRIGHTNESS] = {1, -64, 64, 0, FLAG_MANUAL, 0},
        [VPA_CONTRAST] = {1, 0, 100, 50, FLAG_MANUAL, 0},
        [VPA_HUE] = {1, -180, 180, 0, FLAG_MANUAL, 0},
        [VPA_SATURATION] = {1, 0, 100, 64, FLAG_MANUAL, 0},
        [VPA_SHARPNESS] = {1, 0, 100, 50, FLAG_MANUAL, 0},
        [VPA_GAMMA] = {1, 100, 500, 100, FLAG_MANUAL, 0},
        [VPA_WHITEBALANCE] = {1, 2800, 6500, 4600, FLAG_AUTO, 1},
        [VPA_BACKLIGHT] = {1, 0, 2, 1, FLAG_MANUAL, 0},
        [VPA_GAIN] = {1, 0, 100, 0, FLAG_MANUAL, 0},
        [VPA_POWERLINE] = {1, 0, 2, 1, FLAG_MANUAL, 0},
        [VPA_LED] = {1, 0, 100, 50, FLAG_MANUAL, 0},     /* the library's own item: the camera's LED light */
    },
    {
        [CC_EXPOSURE] = {1, -13, -1, -6, FLAG_AUTO, 1},
    },
};

/* The WiFi camera's iris (CameraControl_Iris, f-number x 10): the USB camera has none. */
static const prop_range k_wifi_iris = {1, 14, 160, 28, FLAG_MANUAL, 0};

typedef struct {
    uint32_t size, devicetype, reserved;
    GUID classguid;
    wchar16 name[MEDIA_MAX_PATH];
} dev_broadcast;

typedef struct device {
    int is_audio;
    const char *friendly, *path;
    int present, open, status, handle_event;
    HWND parent, sys_msg, other_sys_msg, user_msg, aerial;
    void *user_proc;
    int media[2];                 /* current type: [0] capture/preview pin, [1] still pin */
    int render[2][2];             /* render size per pin, 0 = the media size */
    int preview_graph, capture_graph, preview_thread, self_proc, self_proc_ids;
    int region[4], before_full[4], screen_mode, zoom_mode, zoom_rate, no_show_zoom_rate, view_x, view_y, cursor_func;
    int prop_val[2][PROP_INDEXES], prop_flag[2][PROP_INDEXES];
    int wb_rgb[3], wb_rgb_flag;
    double t_start, t_frozen;
    char snap_template[1024], snap_last[1024];
    int snap_create, jpg_quality, dpi_mode, region_type, user_exp_mode, user_wb_mode, user_draw_mode;
    SIZE2 dpi_size;
    char rec_template[1024], rec_path[1024], rec_last[1024];
    double rec_start;
    void *vcm;
    struct device *bound_audio;
    int exp_pt[4][2], wb_pt[4][2], edge_pt[4][2], clip_ref[2], edge_status, degree;
    int image_proc_id, isp_func, pipe_func, hard_func, distortion_type, check_code;
} device;

#define VIDEO_PATH "\\\\?\\usb#vid_1bcf&pid_8101&mi_00#6&2b6a5fd1&0&0000#{65e8773d-8f56-11d0-a3b9-00a0c9ba2b14}\\global"
#define AUDIO_PATH "\\\\?\\usb#vid_1bcf&pid_8101&mi_02#6&2b6a5fd1&0&0002#{6994ad04-93ef-11d0-a3cc-00a0c9223196}\\microphone"

#define OTHER_PATH "\\\\?\\usb#vid_0bda&pid_58b0&mi_00#6&1c5e3a02&0&0000#{65e8773d-8f56-11d0-a3b9-00a0c9ba2b14}\\global"
#define WIFI_PATH "\\\\?\\wireless#cam#0000#{65e8773d-8f56-11d0-a3b9-00a0c9ba2b14}\\global"
/* The key the WiFi camera's filter registers: HKEY_CLASSES_ROOT\CLSID\{...}. Mono keeps
   HKEY_CLASSES_ROOT in its machine store (MONO_REGISTRY_PATH, else <config dir>/mono/registry),
   one folder per key, names in lower case. */
#define WIFI_CLASS_KEY "ClassesRoot/clsid/{c88bc18a-0c98-469a-abc7-e0a8d2b5c308}"

static device g_video, g_other, g_wifi, g_audio;
/* The records a WM_DEVICECHANGE points to. The hot-plug watcher's messages travel through the
   X server (stubs/Win32), which carries 32-bit values, so the records lie below 2 GB. */
static dev_broadcast *g_bc_video, *g_bc_audio;
static int g_inited;
static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static const char k_vcm_name[] = "MJPEG Compressor";

/* ---- helpers ---- */

static double now_seconds(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

static int guid_eq(const GUID *a, const GUID *b) { return memcmp(a, b, sizeof *a) == 0; }

static GUID fourcc_guid(uint32_t fourcc)
{
    GUID g = {fourcc, 0x0000, 0x0010, {0x80, 0x00, 0x00, 0xaa, 0x00, 0x38, 0x9b, 0x71}};
    return g;
}

static void reset_device(device *d)
{
    int t, i;
    d->open = 0;
    d->status = ST_STOPPED;
    d->media[0] = d->media[1] = MEDIA_DEFAULT;
    memset(d->render, 0, sizeof d->render);
    d->zoom_rate = 100;
    d->zoom_mode = ZOOM_FIT_SIZE_SCALE;
    d->screen_mode = SCREEN_NORMAL;
    for (t = 0; t < 2; t++)
        for (i = 0; i < PROP_INDEXES; i++) {
            d->prop_val[t][i] = k_props[t][i].def;
            d->prop_flag[t][i] = k_props[t][i].def_flag;
        }
    d->prop_val[1][CC_IRIS] = d == &g_wifi ? k_wifi_iris.def : 0;
    d->wb_rgb[0] = d->wb_rgb[1] = d->wb_rgb[2] = 128;
    d->wb_rgb_flag = FLAG_AUTO;
    d->snap_create = 1;
    d->jpg_quality = 90;
    d->rec_path[0] = 0;
}

static void init_devices(void)
{
    if (g_inited) return;
    g_inited = 1;
    g_video.friendly = "USB Camera";
    g_video.path = VIDEO_PATH;
    g_audio.is_audio = 1;
    g_audio.friendly = "USB Microphone";
    g_audio.path = AUDIO_PATH;
    g_other.friendly = "USB Video Device";
    g_other.path = OTHER_PATH;
    g_wifi.friendly = "WiFi Camera";
    g_wifi.path = WIFI_PATH;
    reset_device(&g_video);
    reset_device(&g_other);
    reset_device(&g_wifi);
    reset_device(&g_audio);
    g_bc_video = mmap(NULL, 2 * sizeof(dev_broadcast), PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | LOW_MAP, -1, 0);
    if (g_bc_video == MAP_FAILED) g_bc_video = calloc(2, sizeof(dev_broadcast));
    g_bc_audio = g_bc_video + 1;
    g_bc_video->size = g_bc_audio->size = sizeof(dev_broadcast);
    g_bc_video->devicetype = g_bc_audio->devicetype = DBT_DEVTYP_DEVICEINTERFACE;
    g_bc_video->classguid = KSCATEGORY_VIDEO;
    g_bc_audio->classguid = KSCATEGORY_AUDIO;
    media_utf8_to_u16_out(VIDEO_PATH, g_bc_video->name);
    media_utf8_to_u16_out(AUDIO_PATH, g_bc_audio->name);
}

/* The camera is plugged in unless VELTETEC_CAMERAS is "0"; "2" plugs in the second one too. */
static int camera_count(void)
{
    const char *v = getenv("VELTETEC_CAMERAS");
    return v && strcmp(v, "0") == 0 ? 0 : v && strcmp(v, "2") == 0 ? 2 : 1;
}

static int camera_plugged(void) { return camera_count() > 0; }

/* Whether the WiFi camera's filter is registered. */
static int wifi_registered(void)
{
    const char *store = getenv("MONO_REGISTRY_PATH");
    const char *(*config_dir)(void) = (const char *(*)(void))dlsym(RTLD_DEFAULT, "mono_get_config_dir");
    char path[4096];
    struct stat st;
    if (store) snprintf(path, sizeof path, "%s/%s", store, WIFI_CLASS_KEY);
    else snprintf(path, sizeof path, "%s/mono/registry/%s", config_dir ? config_dir() : "/etc", WIFI_CLASS_KEY);
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

/* Brings the devices in line with the plug state; a device plugged in again starts closed.
   Returns whether the USB camera is plugged in. */
static int refresh_presence(void)
{
    int plugged, wifi = !getenv("VELTETEC_CAMERAS") && wifi_registered();
    pthread_mutex_lock(&g_lock);
    init_devices();
    plugged = camera_plugged();
    if (plugged && !g_video.present) { reset_device(&g_video); reset_device(&g_audio); }
    if (camera_count() > 1 && !g_other.present) reset_device(&g_other);
    if (wifi && !g_wifi.present) reset_device(&g_wifi);
    g_other.present = camera_count() > 1;
    g_video.present = g_audio.present = plugged;
    g_wifi.present = wifi;
    pthread_mutex_unlock(&g_lock);
    return plugged;
}

/* The video devices present, in the order they are listed. */
static int video_list(device *list[3])
{
    int n = 0;
    refresh_presence();
    if (g_video.present) list[n++] = &g_video;
    if (g_other.present) list[n++] = &g_other;
    if (g_wifi.present) list[n++] = &g_wifi;
    return n;
}

static device *dev_of(void *p)
{
    init_devices();
    if (p == &g_video || p == &g_other || p == &g_wifi || p == &g_audio) return (device *)p;
    return NULL;
}

/* A present video device. */
static device *video_of(void *p)
{
    device *d = dev_of(p);
    return d && !d->is_audio && d->present ? d : NULL;
}

static void out_text(wchar16 *out, const char *utf8)
{
    media_utf8_to_u16_out(utf8 ? utf8 : "", out);
}

static void in_text(const wchar16 *in, char *out, size_t n)
{
    media_u16_to_utf8(in, out, n);
}

/* ---- messages to the program's windows (PostMessage of the Win32 stand-in beside this file) ---- */

static intptr_t (*g_post)(HWND, unsigned int, intptr_t, intptr_t);

static void post_message(HWND hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam)
{
    if (!hwnd) return;
    if (!g_post) {
        Dl_info info;
        if (dladdr((void *)post_message, &info) && info.dli_fname) {
            char path[4096];
            char *slash;
            void *lib;
            snprintf(path, sizeof path, "%s", info.dli_fname);
            slash = strrchr(path, '/');
            snprintf(slash ? slash + 1 : path, sizeof path - (slash ? (size_t)(slash + 1 - path) : 0), "libVeltetecWin32.so");
            lib = dlopen(path, RTLD_NOW);
            if (lib) *(void **)&g_post = dlsym(lib, "PostMessage");
        }
        if (!g_post) { fprintf(stderr, "oDshowEx stand-in: libVeltetecWin32.so not found, message 0x%x not sent\n", msg); return; }
    }
    g_post(hwnd, msg, wparam, lparam);
}

/* ---- frames ---- */

static void media_size(device *d, int pin, int *w, int *h)
{
    const media_type *m = &k_media[d->media[pin]];
    *w = d->render[pin][0] > 0 ? d->render[pin][0] : m->w;
    *h = d->render[pin][1] > 0 ? d->render[pin][1] : m->h;
}

static double frame_time(device *d)
{
    return d->status == ST_PAUSED ? d->t_frozen : now_seconds() - d->t_start;
}

static unsigned char clamp255(double v) { return (unsigned char)(v < 0 ? 0 : v > 255 ? 255 : v + 0.5); }

/* Exposure, gain and the LED light as one factor; manual exposure doubles per step above the
   default, the LED at 0 leaves half the light. */
static double exposure_factor(device *d, int exposure, int manual)
{
    double f = manual ? pow(2.0, exposure - k_props[1][CC_EXPOSURE].def) : 1.0;
    return f * (1.0 + d->prop_val[0][VPA_GAIN] / 100.0) * (0.5 + d->prop_val[0][VPA_LED] / 100.0);
}

/* Applies the device's image properties to a generated frame (B,G,R top-down, stride w*3).
   use_rgb says whether the white balance gains R, G, B take part. */
static void process(device *d, unsigned char *bgr, int w, int h, double ev, int use_rgb, const int rgb[3])
{
    double k, gain[3], lut_in[3][256], lut_out[256], sat, hue, c, s;
    int i, ch, brightness = d->prop_val[0][VPA_BRIGHTNESS], contrast = d->prop_val[0][VPA_CONTRAST];
    int gamma = d->prop_val[0][VPA_GAMMA];
    size_t p, n = (size_t)w * h;
    int plain_colour;
    k = d->prop_flag[0][VPA_WHITEBALANCE] == FLAG_MANUAL ? (d->prop_val[0][VPA_WHITEBALANCE] - 4600) / 3800.0 : 0;
    gain[2] = (1 + 0.3 * k) * ev;    /* R */
    gain[1] = ev;                     /* G */
    gain[0] = (1 - 0.3 * k) * ev;    /* B */
    if (use_rgb) { gain[2] *= rgb[0] / 128.0; gain[1] *= rgb[1] / 128.0; gain[0] *= rgb[2] / 128.0; }
    for (ch = 0; ch < 3; ch++)
        for (i = 0; i < 256; i++) lut_in[ch][i] = i * gain[ch];
    for (i = 0; i < 256; i++) {
        double v = (i - 128.0) * contrast / 50.0 + 128.0 + 2.0 * brightness;
        v = v < 0 ? 0 : v > 255 ? 255 : v;
        lut_out[i] = 255.0 * pow(v / 255.0, 100.0 / gamma);
    }
    sat = d->prop_val[0][VPA_SATURATION] / 64.0;
    hue = d->prop_val[0][VPA_HUE] * M_PI / 180.0;
    c = cos(hue);
    s = sin(hue);
    plain_colour = d->prop_val[0][VPA_SATURATION] == 64 && d->prop_val[0][VPA_HUE] == 0;
    for (p = 0; p < n; p++) {
        unsigned char *px = bgr + p * 3;
        double b = lut_in[0][px[0]], g = lut_in[1][px[1]], r = lut_in[2][px[2]];
        if (!plain_colour) {
            double y = 0.299 * r + 0.587 * g + 0.114 * b, u = b - y, v = r - y;
            double u2 = (u * c - v * s) * sat, v2 = (u * s + v * c) * sat;
            r = y + v2;
            b = y + u2;
            g = (y - 0.299 * r - 0.114 * b) / 0.587;
        }
        px[0] = clamp255(lut_out[clamp255(b)]);
        px[1] = clamp255(lut_out[clamp255(g)]);
        px[2] = clamp255(lut_out[clamp255(r)]);
    }
}

/* Mean of each channel of a small frame rendered with the current settings and no R, G, B gains. */
static void small_means(device *d, double ev, double mean[3])
{
    enum { SW = 64, SH = 48 };
    static unsigned char small[SW * SH * 3];
    static const int neutral[3] = {128, 128, 128};
    int i;
    media_test_frame(small, SW, SH, SW * 3, 0);
    process(d, small, SW, SH, ev, 0, neutral);
    mean[0] = mean[1] = mean[2] = 0;
    for (i = 0; i < SW * SH; i++) { mean[0] += small[i * 3 + 2]; mean[1] += small[i * 3 + 1]; mean[2] += small[i * 3]; }
    for (i = 0; i < 3; i++) mean[i] /= SW * SH;
}

/* White balance gains (R, G, B around 128) that make the frame grey on average. */
static void gray_world(device *d, int rgb[3])
{
    double mean[3];
    int i;
    small_means(d, exposure_factor(d, d->prop_val[1][CC_EXPOSURE], d->prop_flag[1][CC_EXPOSURE] == FLAG_MANUAL), mean);
    for (i = 0; i < 3; i++) {
        double g = mean[i] > 0 ? 128.0 * mean[1] / mean[i] : 128.0;
        rgb[i] = g > 255 ? 255 : (int)(g + 0.5);
    }
}

/* The exposure value whose frame is closest to a mean brightness of 118. */
static int one_push_exposure(device *d)
{
    const prop_range *r = &k_props[1][CC_EXPOSURE];
    int e, best = r->def;
    double best_err = 1e9;
    for (e = r->min; e <= r->max; e++) {
        double mean[3], y, err;
        small_means(d, exposure_factor(d, e, 1), mean);
        y = 0.299 * mean[0] + 0.587 * mean[1] + 0.114 * mean[2];
        err = fabs(y - 118.0);
        if (err < best_err) { best_err = err; best = e; }
    }
    return best;
}

/* The current frame of size w x h, B,G,R top-down. */
static unsigned char *make_frame(device *d, int w, int h, double t)
{
    unsigned char *bgr = malloc((size_t)w * h * 3);
    int rgb[3];
    if (!bgr) return NULL;
    media_test_frame(bgr, w, h, w * 3, t);
    if (d->wb_rgb_flag == FLAG_AUTO) gray_world(d, rgb);
    else memcpy(rgb, d->wb_rgb, sizeof rgb);
    process(d, bgr, w, h, exposure_factor(d, d->prop_val[1][CC_EXPOSURE], d->prop_flag[1][CC_EXPOSURE] == FLAG_MANUAL), 1, rgb);
    return bgr;
}

/* ---- file names ---- */

/* Splits a Windows path template "dir\name.ext" into dir, the file name (empty or "*" when
   the library names the file) and the type; sep is the separator used. */
static void split_template(const char *tpl, const char *def_ext, char *dir, char *name, char *ext, char *sep)
{
    const char *slash = NULL, *p, *dot;
    char host[4096];
    struct stat st;
    for (p = tpl; *p; p++) if (*p == '\\' || *p == '/') slash = p;
    *sep = slash ? *slash : '\\';
    media_host_path(tpl, host, sizeof host);
    if (*tpl && stat(host, &st) == 0 && S_ISDIR(st.st_mode)) {      /* a folder */
        snprintf(dir, 1024, "%s", tpl);
        if (slash && slash[1] == 0) dir[slash - tpl] = 0;
        name[0] = 0;
        snprintf(ext, 16, "%s", def_ext);
        return;
    }
    if (slash) { snprintf(dir, 1024, "%.*s", (int)(slash - tpl), tpl); p = slash + 1; }
    else { dir[0] = 0; p = tpl; }
    dot = strrchr(p, '.');
    if (dot && strlen(dot) < 16) {
        snprintf(ext, 16, "%s", dot);
        snprintf(name, 1024, "%.*s", (int)(dot - p), p);
    } else {
        snprintf(ext, 16, "%s", def_ext);
        snprintf(name, 1024, "%s", p);
    }
    if (strcmp(name, "*") == 0) name[0] = 0;
}

/* The file to write for a template: its own name, or the time (yyyyMMddHHmmss, then _1, _2 ...
   while such a file exists). Returns the Windows path in win and the host path in host. */
static void next_file(const char *tpl, const char *def_ext, char *win, size_t nwin, char *host, size_t nhost, char *ext)
{
    char dir[1024], name[1024], sep;
    split_template(tpl, def_ext, dir, name, ext, &sep);
    if (name[0]) {
        snprintf(win, nwin, "%s%s%s%s", dir, dir[0] ? (char[]){sep, 0} : "", name, ext);
        media_host_path(win, host, nhost);
    } else {
        char stamp[32];
        time_t now = time(NULL);
        int i;
        strftime(stamp, sizeof stamp, "%Y%m%d%H%M%S", localtime(&now));
        for (i = 0;; i++) {
            if (i == 0) snprintf(win, nwin, "%s%s%s%s", dir, dir[0] ? (char[]){sep, 0} : "", stamp, ext);
            else snprintf(win, nwin, "%s%s%s_%d%s", dir, dir[0] ? (char[]){sep, 0} : "", stamp, i, ext);
            media_host_path(win, host, nhost);
            if (!media_file_exists(host)) break;
        }
    }
}

static double snap_dpi(device *d, int w, int h)
{
    if (d->dpi_mode == 1) {             /* A4: the picture fills a 210 x 297 mm page */
        double across = (w >= h ? 297.0 : 210.0) / 25.4, down = (w >= h ? 210.0 : 297.0) / 25.4;
        double a = w / across, b = h / down;
        return a > b ? a : b;
    }
    return d->dpi_size.cx > 0 ? d->dpi_size.cx : 96;
}

/* ---- library ---- */

BOOL oDSEX_LibInit(uint32_t mainSN, int pdfSN, int dynamicSN, int clipSN, int r0, int r1, int r2, int r3, int r4, int r5)
{
    /* The feature serials are not checked: no feature of this stand-in is locked. */
    refresh_presence();
    return 1;
}

BOOL oDSEX_LibRelease(void) { return 1; }

void oDSEX_SetDebugErrorInfo(void) {}

BOOL oDSEX_SetCheckSN(void *dev, int code, const wchar16 *serials)
{
    device *d = dev_of(dev);
    if (d) d->check_code = code;
    return 0;   /* no vendor code is known here, so nothing is unlocked */
}

BOOL oDSEX_SetUnCheckSnCode(void *dev, int code)
{
    device *d = dev_of(dev);
    if (d) d->check_code = code;
    return 0;
}

BOOL oDSEX_GetReadHardWareSN(void *dev, wchar16 *out)
{
    out_text(out, "");
    return 0;   /* the stand-in camera has no vendor serial */
}

BOOL oDSEX_IsSameDevice(void *a, void *b) { return a != NULL && a == b; }

/* ---- enumeration ---- */

int oDSEX_EnumVideos(void) { device *list[3]; return video_list(list); }

int oDSEX_EnumAudios(void) { return refresh_presence() ? 1 : 0; }

void *oDSEX_GetVideoDevice(int index)
{
    device *list[3];
    int n = video_list(list);
    return index >= 0 && index < n ? list[index] : NULL;
}

void *oDSEX_GetAudioDevice(int index) { return refresh_presence() && index == 0 ? &g_audio : NULL; }

int oDSEX_GetIndexFromDevice(void *dev) { return dev_of(dev) ? 0 : -1; }

BOOL oDSEX_GetFriendlyName(void *dev, wchar16 *out)
{
    device *d = dev_of(dev);
    out_text(out, d ? d->friendly : "");
    return d != NULL;
}

BOOL oDSEX_GetDisplayName(void *dev, wchar16 *out)
{
    device *d = dev_of(dev);
    char name[1024];
    snprintf(name, sizeof name, "@device:pnp:%s", d ? d->path : "");
    out_text(out, d ? name : "");
    return d != NULL;
}

BOOL oDSEX_GetDevicePath(void *dev, wchar16 *out)
{
    device *d = dev_of(dev);
    out_text(out, d ? d->path : "");
    return d != NULL;
}

/* ---- open and close ---- */

static int stop_record(device *d);

BOOL oDSEX_OpenVideoDevice(void *dev)
{
    device *d = video_of(dev);
    if (!d) return 0;
    d->open = 1;
    return 1;
}

BOOL oDSEX_OpenAudioDevice(void *dev)
{
    device *d = dev_of(dev);
    if (!d || !d->is_audio || !d->present) return 0;
    d->open = 1;
    return 1;
}

void oDSEX_CloseDevice(void *dev)
{
    device *d = dev_of(dev);
    if (!d) return;
    if (d->status == ST_RECORDING) stop_record(d);
    d->status = ST_STOPPED;
    d->open = 0;
}

BOOL oDSEX_Sps8M_CloseDevice(void *dev)
{
    if (!dev_of(dev)) return 0;
    oDSEX_CloseDevice(dev);
    return 1;
}

int oDSEX_GetOpenStatus(void *dev)
{
    device *d = dev_of(dev);
    return d && d->open ? 1 : 0;
}

int oDSEX_GetVideoStatus(void *dev)
{
    device *d = dev_of(dev);
    return d ? d->status : ST_STOPPED;
}

void oDSEX_RevmoveDevice(void *dev)
{
    device *d = dev_of(dev);
    if (!d) return;
    reset_device(d);
}

void oDSEX_HandleVideoEvent(void *dev, BOOL handle)
{
    device *d = dev_of(dev);
    if (d) d->handle_event = handle != 0;
}

/* ---- media types ---- */

/* 0 = capture/preview pin, 1 = still pin, -1 = no such pin */
static int pin_of(const GUID *pin)
{
    if (guid_eq(pin, &PIN_CATEGORY_STILL)) return 1;
    if (guid_eq(pin, &PIN_CATEGORY_CAPTURE) || guid_eq(pin, &PIN_CATEGORY_PREVIEW)) return 0;
    return -1;
}

BOOL oDSEX_GetMediaType(void *dev, GUID pin, GUID *format, int *w, int *h)
{
    device *d = video_of(dev);
    int p = pin_of(&pin);
    if (!d || p < 0) return 0;
    if (format) *format = fourcc_guid(k_media[d->media[p]].fourcc);
    if (w) *w = k_media[d->media[p]].w;
    if (h) *h = k_media[d->media[p]].h;
    return 1;
}

BOOL oDSEX_SetMediaType(void *dev, GUID pin, GUID format, int w, int h, BOOL run)
{
    device *d = video_of(dev);
    int p = pin_of(&pin), i;
    if (!d || p < 0 || d->status == ST_RECORDING) return 0;
    for (i = 0; i < MEDIA_COUNT; i++) {
        GUID g = fourcc_guid(k_media[i].fourcc);
        if (guid_eq(&g, &format) && k_media[i].w == w && k_media[i].h == h) {
            d->media[p] = i;
            if (d->open && run && d->status == ST_STOPPED) { d->status = ST_PREVIEWING; d->t_start = now_seconds(); }
            return 1;
        }
    }
    return 0;
}

int oDSEX_GetMediaTypeCount(void *dev, GUID pin)
{
    return video_of(dev) && pin_of(&pin) >= 0 ? MEDIA_COUNT : 0;
}

BOOL oDSEX_GetIndexMediaType(void *dev, GUID pin, int index, GUID *format, int *w, int *h)
{
    if (!video_of(dev) || pin_of(&pin) < 0 || index < 0 || index >= MEDIA_COUNT) return 0;
    if (format) *format = fourcc_guid(k_media[index].fourcc);
    if (w) *w = k_media[index].w;
    if (h) *h = k_media[index].h;
    return 1;
}

BOOL oDSEX_SetSourceRenderSize(void *dev, GUID pin, int w, int h)
{
    device *d = video_of(dev);
    int p = pin_of(&pin);
    if (!d || p < 0 || w < 0 || h < 0) return 0;
    d->render[p][0] = w;
    d->render[p][1] = h;
    return 1;
}

int GetWidthRenderPreview(void *dev) { device *d = video_of(dev); int w = 0, h = 0; if (d) media_size(d, 0, &w, &h); return w; }
int oDSEX_GetHeightRenderPreview(void *dev) { device *d = video_of(dev); int w = 0, h = 0; if (d) media_size(d, 0, &w, &h); return h; }
int oDSEX_GetWidthRenderStill(void *dev) { device *d = video_of(dev); int w = 0, h = 0; if (d) media_size(d, 1, &w, &h); return w; }
int oDSEX_GetHeightRenderStill(void *dev) { device *d = video_of(dev); int w = 0, h = 0; if (d) media_size(d, 1, &w, &h); return h; }

/* Property pages are dialogs of the Windows camera driver; there is none here. */
BOOL oDSEX_CallMediaTypePagePreview(void *dev, HWND parent, BOOL run) { return 0; }
BOOL oDSEX_CallDevicePropertyPage(void *dev, HWND parent) { return 0; }
BOOL oDSEX_CallVcmPropertyPage(void *dev, void *vcm, HWND parent) { return 0; }

/* ---- graph and preview ---- */

BOOL oDSEX_SetPreviewGraphType(void *dev, int type) { device *d = video_of(dev); if (!d) return 0; d->preview_graph = type; return 1; }
int oDSEX_GetPreviewGraphType(void *dev) { device *d = video_of(dev); return d ? d->preview_graph : 0; }
BOOL oDSEX_SetPreviewThread(void *dev, BOOL multi) { device *d = video_of(dev); if (!d) return 0; d->preview_thread = multi != 0; return 1; }
BOOL oDSEX_GetPreviewThread(void *dev) { device *d = video_of(dev); return d ? d->preview_thread : 0; }
BOOL oDSEX_SetCaptureGraphType(void *dev, int type) { device *d = video_of(dev); if (!d) return 0; d->capture_graph = type; return 1; }
int oDSEX_GetCaptureGraphType(void *dev) { device *d = video_of(dev); return d ? d->capture_graph : 0; }

BOOL oDSEX_StartPreview(void *dev, HWND parent)
{
    device *d = video_of(dev);
    if (!d || !d->open || d->status == ST_RECORDING) return 0;
    if (parent) d->parent = parent;
    if (d->status != ST_PREVIEWING) {
        /* a paused preview goes on from the frame it stopped at */
        d->t_start = now_seconds() - (d->status == ST_PAUSED ? d->t_frozen : 0);
        d->status = ST_PREVIEWING;
    }
    return 1;
}

BOOL oDSEX_PausePreview(void *dev)
{
    device *d = video_of(dev);
    if (!d || d->status != ST_PREVIEWING) return 0;
    d->t_frozen = now_seconds() - d->t_start;
    d->status = ST_PAUSED;
    return 1;
}

BOOL oDSEX_StopPreview(void *dev)
{
    device *d = video_of(dev);
    if (!d) return 0;
    if (d->status == ST_RECORDING) stop_record(d);
    d->status = ST_STOPPED;
    return 1;
}

BOOL oDSEX_TearDownGraph(void *dev) { return oDSEX_StopPreview(dev); }

BOOL oDSEX_GrabberImageData(void *dev, unsigned char *buf)
{
    device *d = video_of(dev);
    unsigned char *frame;
    int w, h, y;
    if (!d || !buf || d->status == ST_STOPPED) return 0;
    media_size(d, 0, &w, &h);
    frame = make_frame(d, w, h, frame_time(d));
    if (!frame) return 0;
    for (y = 0; y < h; y++)            /* bottom-up rows, as a DIB */
        memcpy(buf + (size_t)(h - 1 - y) * w * 3, frame + (size_t)y * w * 3, (size_t)w * 3);
    free(frame);
    return 1;
}

/* Two pictures of inWidth x inHeight (3 bytes a pixel) side by side; the memory stays the library's. */
void *oDSEX_StitchImage(int *outW, int *outH, const unsigned char *in1, const unsigned char *in2, int w, int h, BOOL useCur)
{
    static unsigned char *out;
    static size_t cap;
    size_t need = (size_t)w * 2 * h * 3;
    int y;
    if (!in1 || !in2 || w <= 0 || h <= 0) return NULL;
    if (need > cap) {
        unsigned char *n = realloc(out, need);
        if (!n) return NULL;
        out = n;
        cap = need;
    }
    for (y = 0; y < h; y++) {
        memcpy(out + (size_t)y * w * 6, in1 + (size_t)y * w * 3, (size_t)w * 3);
        memcpy(out + (size_t)y * w * 6 + (size_t)w * 3, in2 + (size_t)y * w * 3, (size_t)w * 3);
    }
    if (outW) *outW = w * 2;
    if (outH) *outH = h;
    return out;
}

/* ---- windows ---- */

void oDSEX_SetUserWndProc(void *dev, void *proc)
{
    device *d = dev_of(dev);
    if (d) d->user_proc = proc;   /* kept; the stand-in has no native video window to pass messages from */
}

BOOL oDSEX_SetVideoWindowParent(void *dev, HWND parent, BOOL run) { device *d = video_of(dev); if (!d) return 0; d->parent = parent; return 1; }

/* The video is shown in the parent window itself, so that is the video window while a graph runs. */
HWND oDSEX_GetVideoWindow(void *dev) { device *d = video_of(dev); return d && d->status != ST_STOPPED ? d->parent : NULL; }
HWND oDSEX_GetVideoWindowParent(void *dev) { device *d = video_of(dev); return d ? d->parent : NULL; }
BOOL oDSEX_SetSystemMsgWindow(void *dev, HWND hwnd) { device *d = dev_of(dev); if (!d) return 0; d->sys_msg = hwnd; return 1; }
BOOL oDSEX_SetOtherSystemMsgWindow(void *dev, HWND hwnd) { device *d = dev_of(dev); if (!d) return 0; d->other_sys_msg = hwnd; return 1; }
BOOL oDSEX_SetUserMsgWindow(void *dev, HWND hwnd) { device *d = dev_of(dev); if (!d) return 0; d->user_msg = hwnd; return 1; }

/* Zoom rate (percent) of the preview in its window region for a zoom mode. */
static int zoom_for(device *d, int mode)
{
    int w, h;
    double sx, sy;
    media_size(d, 0, &w, &h);
    if (d->region[2] <= 0 || d->region[3] <= 0 || w <= 0 || h <= 0) return d->zoom_rate;
    sx = 100.0 * d->region[2] / w;
    sy = 100.0 * d->region[3] / h;
    switch (mode) {
    case ZOOM_ACTUAL: return 100;
    case ZOOM_FIT_WIDTH: case ZOOM_FIT_WIDTH_SCALE: return (int)(sx + 0.5);
    case ZOOM_FIT_HEIGHT: case ZOOM_FIT_HEIGHT_SCALE: return (int)(sy + 0.5);
    default: return (int)((sx < sy ? sx : sy) + 0.5);
    }
}

BOOL oDSEX_SetWindowRegion(void *dev, int x, int y, int cx, int cy, BOOL run)
{
    device *d = video_of(dev);
    if (!d || cx < 0 || cy < 0) return 0;
    d->region[0] = x; d->region[1] = y; d->region[2] = cx; d->region[3] = cy;
    d->zoom_rate = zoom_for(d, d->zoom_mode);
    return 1;
}

BOOL oDSEX_SetWindowPos(void *dev, int x, int y, int cx, int cy, BOOL run) { return oDSEX_SetWindowRegion(dev, x, y, cx, cy, run); }

BOOL oDSEX_GetWindowRegion(void *dev, int *x, int *y, int *cx, int *cy)
{
    device *d = video_of(dev);
    if (!d) return 0;
    if (x) *x = d->region[0];
    if (y) *y = d->region[1];
    if (cx) *cx = d->region[2];
    if (cy) *cy = d->region[3];
    return 1;
}

BOOL oDSEX_SetWindowMode(void *dev, int screen, int zoom, BOOL run)
{
    device *d = video_of(dev);
    if (!d || screen < SCREEN_NORMAL || screen > SCREEN_FULL || zoom < ZOOM_FIT_SIZE || zoom > ZOOM_FIT_HEIGHT_SCALE) return 0;
    if (screen == SCREEN_FULL && d->screen_mode != SCREEN_FULL) memcpy(d->before_full, d->region, sizeof d->region);
    d->screen_mode = screen;
    d->zoom_mode = zoom;
    d->zoom_rate = zoom_for(d, zoom);
    d->view_x = d->view_y = 0;
    return 1;
}

/* Answered until RemoveDevice, also for a device just unplugged. */
int oDSEX_GetScreenMode(void *dev) { device *d = dev_of(dev); return d ? d->screen_mode : SCREEN_NORMAL; }
int oDSEX_GetWindowMode(void *dev) { device *d = video_of(dev); return d ? d->zoom_mode : 0; }

int oDSEX_ExitFullScreenMode(void *dev)
{
    device *d = video_of(dev);
    int was;
    if (!d) return 0;
    was = d->screen_mode == SCREEN_FULL;
    d->screen_mode = SCREEN_NORMAL;
    return was;
}

RECTANGLE oDSEX_GetParentBeforeFullRect(void *dev)
{
    RECTANGLE r = {0, 0, 0, 0};
    device *d = video_of(dev);
    if (d) { r.x = d->before_full[0]; r.y = d->before_full[1]; r.width = d->before_full[2]; r.height = d->before_full[3]; }
    return r;
}

/* Declared twice in oDshowEx.cs: (dev, bEnable) and (dev, ref int sysMsgIds, bEnable). A BOOL
   is 0 or 1, a reference to an int is neither, which tells the two calls apart. */
BOOL oDSEX_EnableSelfProc(void *dev, uintptr_t a, BOOL b)
{
    device *d = dev_of(dev);
    if (!d) return 0;
    if ((uint32_t)a <= 1) d->self_proc = (int)(uint32_t)a;
    else { d->self_proc_ids = *(const int *)a; d->self_proc = b != 0; }
    return 1;
}

void oDSEX_DragWindow(void *dev, int dx, int dy) { device *d = video_of(dev); if (d) { d->view_x += dx; d->view_y += dy; } }
void oDSEX_SetCursorFunction(void *dev, int f) { device *d = video_of(dev); if (d) d->cursor_func = f; }
int oDSEX_GetCursorFunction(void *dev) { device *d = video_of(dev); return d ? d->cursor_func : 0; }
BOOL oDSEX_StartAerialPreview(void *dev, HWND hwnd) { device *d = video_of(dev); if (!d || !hwnd) return 0; d->aerial = hwnd; return 1; }
void oDSEX_StopAerialPreview(void *dev) { device *d = video_of(dev); if (d) d->aerial = NULL; }
int oDSEX_GetZoomRateToKodraw(void *dev) { device *d = video_of(dev); return d ? d->zoom_rate : 100; }
int oDSEX_GetbShowZoomRateWnd(void *dev) { device *d = video_of(dev); return d && !d->no_show_zoom_rate ? 1 : 0; }
BOOL oDSEX_SetbNoShowZoomRate(void *dev, BOOL no) { device *d = video_of(dev); if (!d) return 0; d->no_show_zoom_rate = no != 0; return 1; }

/* Zooms to rate percent (5 to 600) keeping the picture point under oldPoint where it is. */
BOOL oDSEX_ZoomToAnyRate(void *dev, POINT2 p, int rate)
{
    device *d = video_of(dev);
    int old;
    if (!d) return 0;
    old = d->zoom_rate > 0 ? d->zoom_rate : 100;
    rate = rate < 5 ? 5 : rate > 600 ? 600 : rate;
    d->view_x = p.x - (int)((double)(p.x - d->view_x) * rate / old);
    d->view_y = p.y - (int)((double)(p.y - d->view_y) * rate / old);
    d->zoom_rate = rate;
    return 1;
}

/* Destination size of a cxSrc x cySrc picture in a cxRgn x cyRgn region for a zoom mode;
   returns the scale. */
double oDSEX_SetRectZoomMode(int mode, double cxSrc, double cySrc, double cxRgn, double cyRgn, double *cxDest, double *cyDest)
{
    double sx, sy, s;
    if (cxSrc <= 0 || cySrc <= 0) { if (cxDest) *cxDest = 0; if (cyDest) *cyDest = 0; return 0; }
    sx = cxRgn / cxSrc;
    sy = cyRgn / cySrc;
    switch (mode) {
    case ZOOM_FIT_SIZE: if (cxDest) *cxDest = cxRgn; if (cyDest) *cyDest = cyRgn; return sx < sy ? sx : sy;
    case ZOOM_ACTUAL: s = 1; break;
    case ZOOM_FIT_WIDTH: case ZOOM_FIT_WIDTH_SCALE: s = sx; break;
    case ZOOM_FIT_HEIGHT: case ZOOM_FIT_HEIGHT_SCALE: s = sy; break;
    default: s = sx < sy ? sx : sy; break;
    }
    if (cxDest) *cxDest = cxSrc * s;
    if (cyDest) *cyDest = cySrc * s;
    return s;
}

/* ---- image properties ---- */

static const prop_range *range_of(const device *d, int type, int index)
{
    if (d == &g_wifi && type == 1 && index == CC_IRIS) return &k_wifi_iris;
    if (type < 0 || type > 1 || index < 0 || index >= PROP_INDEXES || !k_props[type][index].supported) return NULL;
    return &k_props[type][index];
}

BOOL oDSEX_GetDeviceDefaultPropty(void *dev, int type, int index, int *min, int *max, int *def, int *def_flag)
{
    const prop_range *r = range_of(video_of(dev), type, index);
    if (!video_of(dev) || !r) return 0;
    if (min) *min = r->min;
    if (max) *max = r->max;
    if (def) *def = r->def;
    if (def_flag) *def_flag = r->def_flag;
    return 1;
}

BOOL oDSEX_GetDeviceProperty(void *dev, int type, int index, int *val, int *flag)
{
    device *d = video_of(dev);
    if (!d || !range_of(d, type, index)) return 0;
    if (val) *val = d->prop_val[type][index];
    if (flag) *flag = d->prop_flag[type][index];
    return 1;
}

/* Manual values must lie within the range; auto needs an auto-capable property; one push
   (flag 3, exposure only) measures the frame once and leaves the result as manual. */
BOOL oDSEX_SetDeviceProperty(void *dev, int type, int index, int val, int flag)
{
    device *d = video_of(dev);
    const prop_range *r = range_of(d, type, index);
    if (!d || !r) return 0;
    if (flag == FLAG_AUTO) {
        if (!r->can_auto) return 0;
        d->prop_flag[type][index] = FLAG_AUTO;
        return 1;
    }
    if (flag == FLAG_ONE_PUSH && type == 1 && index == CC_EXPOSURE) {
        d->prop_val[type][index] = one_push_exposure(d);
        d->prop_flag[type][index] = FLAG_MANUAL;
        return 1;
    }
    if (flag != FLAG_MANUAL || val < r->min || val > r->max) return 0;
    d->prop_val[type][index] = val;
    d->prop_flag[type][index] = FLAG_MANUAL;
    return 1;
}

/* The Ex variants carry three values: the white balance gains R, G, B (0 to 255) for
   type 0 index 107, else the value in the first one. wifiKey is for WiFi cameras only. */
BOOL oDSEX_GetDeviceDefaultPropertyEx(void *dev, int type, int index, int *v1, int *v2, int *v3, int *flag, int *min, int *max, const wchar16 *wifiKey)
{
    if (!video_of(dev)) return 0;
    if (type == 0 && index == EX_WB_RGB) {
        if (v1) *v1 = 128;
        if (v2) *v2 = 128;
        if (v3) *v3 = 128;
        if (flag) *flag = FLAG_AUTO;
        if (min) *min = 0;
        if (max) *max = 255;
        return 1;
    }
    if (v2) *v2 = 0;
    if (v3) *v3 = 0;
    return oDSEX_GetDeviceDefaultPropty(dev, type, index, min, max, v1, flag);
}

BOOL oDSEX_GetDevicePropertyEx(void *dev, int type, int index, int *v1, int *v2, int *v3, int *flag, const wchar16 *wifiKey)
{
    device *d = video_of(dev);
    if (!d) return 0;
    if (type == 0 && index == EX_WB_RGB) {
        int rgb[3];
        if (d->wb_rgb_flag == FLAG_AUTO) gray_world(d, rgb);
        else memcpy(rgb, d->wb_rgb, sizeof rgb);
        if (v1) *v1 = rgb[0];
        if (v2) *v2 = rgb[1];
        if (v3) *v3 = rgb[2];
        if (flag) *flag = d->wb_rgb_flag;
        return 1;
    }
    if (v2) *v2 = 0;
    if (v3) *v3 = 0;
    return oDSEX_GetDeviceProperty(dev, type, index, v1, flag);
}

BOOL oDSEX_SetDevicePropertyEx(void *dev, int type, int index, int v1, int v2, int v3, int flag, const wchar16 *wifiKey)
{
    device *d = video_of(dev);
    if (!d) return 0;
    if (type == 0 && index == EX_WB_RGB) {
        if (flag == FLAG_AUTO) { d->wb_rgb_flag = FLAG_AUTO; return 1; }
        if (flag == FLAG_ONE_PUSH) { gray_world(d, d->wb_rgb); d->wb_rgb_flag = FLAG_MANUAL; return 1; }
        if (flag != FLAG_MANUAL || v1 < 0 || v1 > 255 || v2 < 0 || v2 > 255 || v3 < 0 || v3 > 255) return 0;
        d->wb_rgb[0] = v1; d->wb_rgb[1] = v2; d->wb_rgb[2] = v3;
        d->wb_rgb_flag = FLAG_MANUAL;
        return 1;
    }
    return oDSEX_SetDeviceProperty(dev, type, index, v1, flag);
}

BOOL oDSEX_TrigAF(void *dev) { return 0; }   /* the camera has no focus control */

/* ---- snapshot ---- */

BOOL oDSEX_SetSnapDpi(void *dev, int mode, SIZE2 size)
{
    device *d = video_of(dev);
    if (!d || mode < 0 || mode > 1 || size.cx < 0 || size.cy < 0) return 0;
    d->dpi_mode = mode;   /* 0: the device's dpi (size, 96 when 0), 1: fit an A4 page */
    d->dpi_size = size;
    return 1;
}

BOOL oDSEX_GetSnapDpi(void *dev, int *mode, SIZE2 *size)
{
    device *d = video_of(dev);
    if (!d) return 0;
    if (mode) *mode = d->dpi_mode;
    if (size) *size = d->dpi_size;
    return 1;
}

BOOL oDSEX_SetSnapCreateFile(void *dev, BOOL create) { device *d = video_of(dev); if (!d) return 0; d->snap_create = create != 0; return 1; }
BOOL oDSEX_SetSnapShotRegion(void *dev, int region) { device *d = video_of(dev); if (!d) return 0; d->region_type = region; return 1; }
int oDSEX_GetSnapShotRegion(void *dev) { device *d = video_of(dev); return d ? d->region_type : 0; }
BOOL oDSEX_SetUserExp_Mode(void *dev, int m) { device *d = video_of(dev); if (!d) return 0; d->user_exp_mode = m; return 1; }
int oDSEX_GetUserExp_Mode(void *dev) { device *d = video_of(dev); return d ? d->user_exp_mode : 0; }
BOOL oDSEX_SetUserWB_Mode(void *dev, int m) { device *d = video_of(dev); if (!d) return 0; d->user_wb_mode = m; return 1; }
int oDSEX_GetUserWB_Mode(void *dev) { device *d = video_of(dev); return d ? d->user_wb_mode : 0; }
BOOL oDSEX_SetUserExp_WB_Draw_Refish_Mode(void *dev, int m) { device *d = video_of(dev); if (!d) return 0; d->user_draw_mode = m; return 1; }
int oDSEX_GetUserExp_WB_Draw_Refish_Mode(void *dev) { device *d = video_of(dev); return d ? d->user_draw_mode : 0; }

BOOL oDSEX_SetJpgFileQuality(void *dev, int q)
{
    device *d = video_of(dev);
    if (!d || q < 1 || q > 100) return 0;
    d->jpg_quality = q;
    return 1;
}

int oDSEX_GetJpgFileQuality(void *dev) { device *d = video_of(dev); return d ? d->jpg_quality : 0; }

/* The snap path is "folder\name.type" (that file each time) or "folder\.type", "folder\*.type"
   or a folder (a new file named by the time each time); the type defaults to .jpg. */
BOOL oDSEX_SetSnapFilePath(void *dev, const wchar16 *path)
{
    device *d = video_of(dev);
    if (!d || !path) return 0;
    in_text(path, d->snap_template, sizeof d->snap_template);
    return 1;
}

/* The last file written, or the path set while none is written yet. */
BOOL oDSEX_GetSnapFilePath(void *dev, wchar16 *out)
{
    device *d = video_of(dev);
    out_text(out, d ? (d->snap_last[0] ? d->snap_last : d->snap_template) : "");
    return d != NULL;
}

BOOL oDSEX_GetSnapFileType(void *dev, wchar16 *out)
{
    device *d = video_of(dev);
    char dir[1024], name[1024], ext[16], sep;
    if (!d) { out_text(out, ""); return 0; }
    split_template(d->snap_template, ".jpg", dir, name, ext, &sep);
    out_text(out, ext);
    return 1;
}

BOOL oDSEX_GetSnapFileDir(void *dev, wchar16 *out)
{
    device *d = video_of(dev);
    char dir[1024], name[1024], ext[16], sep;
    if (!d) { out_text(out, ""); return 0; }
    split_template(d->snap_template, ".jpg", dir, name, ext, &sep);
    out_text(out, dir);
    return 1;
}

/* Writes the current still frame to the next file and tells the user message window
   (WM_COPYDATA, lParam = the path). Needs a running or paused graph. */
BOOL oDSEX_SnapShot(void *dev)
{
    device *d = video_of(dev);
    char win[1024], host[4096], ext[16];
    unsigned char *frame;
    int w, h, ok;
    if (!d || d->status == ST_STOPPED) return 0;
    media_size(d, 1, &w, &h);
    frame = make_frame(d, w, h, frame_time(d));
    if (!frame) return 0;
    if (!d->snap_create) { free(frame); return 1; }
    next_file(d->snap_template, ".jpg", win, sizeof win, host, sizeof host, ext);
    media_make_parent_dirs(host);
    ok = media_save_image(frame, w, h, host, ext, d->jpg_quality, snap_dpi(d, w, h));
    free(frame);
    if (!ok) return 0;
    snprintf(d->snap_last, sizeof d->snap_last, "%s", win);
    post_message(d->user_msg, WM_COPYDATA, (intptr_t)d, (intptr_t)d->snap_last);
    return 1;
}

/* ---- recording ---- */

BOOL oDSEX_SetRecordFilePath(void *dev, const wchar16 *path)
{
    device *d = video_of(dev);
    if (!d || !path) return 0;
    in_text(path, d->rec_template, sizeof d->rec_template);
    return 1;
}

/* The file being recorded, else the last one written, else the path set. */
BOOL oDSEX_GetRecordFilePath(void *dev, wchar16 *out)
{
    device *d = video_of(dev);
    out_text(out, d ? (d->rec_path[0] ? d->rec_path : d->rec_last[0] ? d->rec_last : d->rec_template) : "");
    return d != NULL;
}

BOOL oDSEX_GetRecordFileType(void *dev, wchar16 *out)
{
    device *d = video_of(dev);
    char dir[1024], name[1024], ext[16], sep;
    if (!d) { out_text(out, ""); return 0; }
    split_template(d->rec_template, ".avi", dir, name, ext, &sep);
    out_text(out, ext);
    return 1;
}

BOOL oDSEX_GetRecordFileDir(void *dev, wchar16 *out)
{
    device *d = video_of(dev);
    char dir[1024], name[1024], ext[16], sep;
    if (!d) { out_text(out, ""); return 0; }
    split_template(d->rec_template, ".avi", dir, name, ext, &sep);
    out_text(out, dir);
    return 1;
}

/* Recording runs the graph with the capture pin (the preview goes on); the .avi (Motion-JPEG,
   5 frames a second) is written when it stops, with the frames of the time recorded, and the
   preview goes on after it. */
BOOL oDSEX_StartRecord(void *dev, HWND owner)
{
    device *d = video_of(dev);
    char host[4096], ext[16];
    if (!d || !d->open || d->status == ST_RECORDING) return 0;
    next_file(d->rec_template, ".avi", d->rec_path, sizeof d->rec_path, host, sizeof host, ext);
    if (strcasecmp(ext, ".avi") != 0) { d->rec_path[0] = 0; return 0; }
    if (d->status == ST_STOPPED) d->t_start = now_seconds();
    else if (d->status == ST_PAUSED) d->t_start = now_seconds() - d->t_frozen;
    d->rec_start = now_seconds();
    d->status = ST_RECORDING;
    return 1;
}

static int stop_record(device *d)
{
    char host[4096];
    double t0 = d->rec_start - d->t_start, seconds = now_seconds() - d->rec_start;
    int w, h, i, frames = (int)(seconds * RECORD_FPS + 0.5), ok = 0;
    media_avi *avi;
    if (frames < 1) frames = 1;
    d->status = ST_PREVIEWING;
    media_size(d, 0, &w, &h);
    media_host_path(d->rec_path, host, sizeof host);
    media_make_parent_dirs(host);
    avi = media_avi_open(host, w, h, RECORD_FPS);
    if (avi) {
        ok = 1;
        for (i = 0; i < frames && ok; i++) {
            unsigned char *frame = make_frame(d, w, h, t0 + (double)i / RECORD_FPS);
            ok = frame && media_avi_add_frame(avi, frame, d->jpg_quality);
            free(frame);
        }
        ok = media_avi_close(avi) && ok;
    }
    if (ok) snprintf(d->rec_last, sizeof d->rec_last, "%s", d->rec_path);
    d->rec_path[0] = 0;
    return ok;
}

BOOL oDSEX_StopRecord(void *dev)
{
    device *d = video_of(dev);
    if (!d || d->status != ST_RECORDING) return 0;
    return stop_record(d);
}

/* The microphone is kept with the video; it has no sound, so the .avi holds video only. */
BOOL oDSEX_BindAudioToVideo(void *vdev, void *adev)
{
    device *v = video_of(vdev), *a = dev_of(adev);
    if (!v || (adev && (!a || !a->is_audio))) return 0;
    v->bound_audio = a;
    return 1;
}

/* One video compressor: the Motion-JPEG one the recordings use. */
int oDSEX_EnumVcms(int type) { return 1; }
void *oDSEX_GetVideoCompressor(int index) { return index == 0 ? (void *)k_vcm_name : NULL; }
BOOL oDSEX_SetVideoCompressor(void *dev, void *vcm) { device *d = video_of(dev); if (!d || (vcm && vcm != k_vcm_name)) return 0; d->vcm = vcm; return 1; }
void *oDSEX_GetCurVideoCompressor(void *dev) { device *d = video_of(dev); return d ? d->vcm : NULL; }

/* ---- hot plug ---- */

/* The watcher of the window set by InitHotPlug; EndHotPlug retires it (it ends by itself, so
   the window's thread never waits for it while a message to that window is on its way). */
static int g_hp_running, g_hp_generation, g_hp_types, g_hp_plugged;
static HWND g_hp_hwnd;

static void announce(int plugged)
{
    intptr_t what = plugged ? DBT_DEVICEARRIVAL : DBT_DEVICEREMOVECOMPLETE;
    int types = g_hp_types ? g_hp_types : 3;   /* 1 video, 2 audio */
    if (!plugged && g_video.open && g_video.handle_event)
        post_message(g_video.user_msg ? g_video.user_msg : g_video.sys_msg, WM_OPEN_DEVICE_LOST, (intptr_t)&g_video, 0);
    if (types & 1) post_message(g_hp_hwnd, WM_DEVICECHANGE, what, (intptr_t)g_bc_video);
    if (types & 2) post_message(g_hp_hwnd, WM_DEVICECHANGE, what, (intptr_t)g_bc_audio);
}

static void *hot_plug_watch(void *arg)
{
    int generation = (int)(intptr_t)arg;
    while (generation == g_hp_generation) {
        int plugged;
        usleep(300 * 1000);
        plugged = refresh_presence();
        if (plugged != g_hp_plugged && generation == g_hp_generation) {
            g_hp_plugged = plugged;
            announce(plugged);
        }
    }
    return NULL;
}

void oDSEX_InitHotPlug(HWND notify, int deviceType)
{
    pthread_t thread;
    g_hp_hwnd = notify;
    g_hp_types = deviceType;
    g_hp_plugged = refresh_presence();   /* the window is told about changes from now on */
    if (g_hp_running) return;
    if (pthread_create(&thread, NULL, hot_plug_watch, (void *)(intptr_t)g_hp_generation) != 0) return;
    pthread_detach(thread);
    g_hp_running = 1;
}

void oDSEX_EndHotPlug(void)
{
    if (!g_hp_running) return;
    g_hp_generation++;
    g_hp_running = 0;
    g_hp_hwnd = NULL;
}

/* Reads a WM_DEVICECHANGE: 1/2 video arrival/removal, 3/4 audio arrival/removal, else 0; the
   device path goes into name. */
int oDSEX_OnFilterDeviceChange(intptr_t wparam, intptr_t lparam, wchar16 *name)
{
    const dev_broadcast *b = (const dev_broadcast *)lparam;
    int video;
    if ((wparam != DBT_DEVICEARRIVAL && wparam != DBT_DEVICEREMOVECOMPLETE) || !b || b->devicetype != DBT_DEVTYP_DEVICEINTERFACE)
        return HP_NONE;
    if (guid_eq(&b->classguid, &KSCATEGORY_VIDEO)) video = 1;
    else if (guid_eq(&b->classguid, &KSCATEGORY_AUDIO)) video = 0;
    else return HP_NONE;
    if (name) {
        size_t n = media_u16_len(b->name);
        if (n >= MEDIA_MAX_PATH) n = MEDIA_MAX_PATH - 1;
        memcpy(name, b->name, n * sizeof(wchar16));
        name[n] = 0;
    }
    if (wparam == DBT_DEVICEARRIVAL) return video ? HP_VIDEO_ARRIVAL : HP_AUDIO_ARRIVAL;
    return video ? HP_VIDEO_REMOVE : HP_AUDIO_REMOVE;
}

/* ---- points, edges, rotation and the rest kept for the program ---- */

static BOOL set_point(int pts[4][2], int index, int x, int y)
{
    if (index < 0 || index > 3) return 0;
    pts[index][0] = x;
    pts[index][1] = y;
    return 1;
}

static BOOL get_point(int pts[4][2], int index, int *x, int *y)
{
    if (index < 0 || index > 3) return 0;
    if (x) *x = pts[index][0];
    if (y) *y = pts[index][1];
    return 1;
}

BOOL oDSEX_GetExpPoint(void *dev, int i, int *x, int *y) { device *d = video_of(dev); return d && get_point(d->exp_pt, i, x, y); }
BOOL oDSEX_SetExpPoint(void *dev, int i, int x, int y) { device *d = video_of(dev); return d && set_point(d->exp_pt, i, x, y); }
BOOL oDSEX_GetWBPoint(void *dev, int i, int *x, int *y) { device *d = video_of(dev); return d && get_point(d->wb_pt, i, x, y); }
BOOL oDSEX_SetWBPoint(void *dev, int i, int x, int y) { device *d = video_of(dev); return d && set_point(d->wb_pt, i, x, y); }
BOOL oDSEX_GetEdgeCheckPoint(void *dev, int i, int *x, int *y) { device *d = video_of(dev); return d && get_point(d->edge_pt, i, x, y); }
BOOL oDSEX_SetEdgeCheckPoint(void *dev, int i, int x, int y) { device *d = video_of(dev); return d && set_point(d->edge_pt, i, x, y); }
BOOL oDSEX_SetClipReferencePoint(void *dev, int x, int y) { device *d = video_of(dev); if (!d) return 0; d->clip_ref[0] = x; d->clip_ref[1] = y; return 1; }

BOOL oDSEX_StartImageEdgeCheck(void *dev, BOOL bAuto)
{
    device *d = video_of(dev);
    if (!d) return 0;
    d->edge_status = bAuto ? EDGE_AUTO : EDGE_MANUAL;
    return 1;
}

BOOL oDSEX_StopImageEdgeCheck(void *dev, BOOL paint) { device *d = video_of(dev); if (!d) return 0; d->edge_status = EDGE_NONE; return 1; }
int oDSEX_GetEdgeCheckStatus(void *dev) { device *d = video_of(dev); return d ? d->edge_status : EDGE_NONE; }

/* The angle is kept in -180..180; returns the angle set. */
int oDSEX_SetDegree(void *dev, int degree)
{
    device *d = video_of(dev);
    if (!d) return 0;
    degree %= 360;
    if (degree > 180) degree -= 360;
    if (degree < -180) degree += 360;
    d->degree = degree;
    return degree;
}

int oDSEX_GetDegree(void *dev) { device *d = video_of(dev); return d ? d->degree : 0; }
BOOL oDSEX_SetExternalPipeFunc(void *dev, int f) { device *d = video_of(dev); if (!d) return 0; d->pipe_func = f; return 1; }
BOOL oDSEX_SetExternalHardFunc(void *dev, int f) { device *d = video_of(dev); if (!d) return 0; d->hard_func = f; return 1; }
BOOL oDSEX_SetImageProcId(void *dev, int id) { device *d = video_of(dev); if (!d) return 0; d->image_proc_id = id; return 1; }
int oDSEX_GetImageProcId(void *dev) { device *d = video_of(dev); return d ? d->image_proc_id : 0; }
BOOL oDSEX_SetIspFunction(void *dev, int f) { device *d = video_of(dev); if (!d) return 0; d->isp_func = f; return 1; }
BOOL oDSEX_SetDistortionCorrectType(void *dev, int t) { device *d = video_of(dev); if (!d) return 0; d->distortion_type = t; return 1; }

BOOL oDSEX_DistortionCorrectUseLensParams(void *dev, const double *realH, const double *refH, const double *yHalfAngle, int num, int indexAngle, float focal)
{
    return video_of(dev) && realH && refH && yHalfAngle && num > 0 && indexAngle >= 0 && indexAngle < num && focal > 0;
}

BOOL oDSEX_DistortionCorrectUseSphericalModel(void *dev, double inRadius, double zLength)
{
    return video_of(dev) && inRadius > 0 && zLength > 0;
}

BOOL oDSEX_SetDistortionCorrectCalibrationParams(void *dev, const wchar16 *prefix, int w, int h, int num, int maxW, int maxH)
{
    return video_of(dev) && prefix && w > 0 && h > 0 && num > 0 && maxW > 0 && maxH > 0;
}
