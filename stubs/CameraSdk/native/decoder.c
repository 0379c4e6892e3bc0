/*
 * Stand-in for the IP-camera stream decoder library (DecodeCtrl.dll: Decode_CreateCtrl,
 * Decode_DestroyCtrl, Decode_SetVideoSizeCallBack, Decode_StartVideo, Decode_GetSize,
 * Decode_StartRecorder, Decode_StopRecorder; declared in Veltetec/src/MainForm.Native.cs).
 * It opens no network connection: a stream "rtsp://<ip>/av0_<n>" plays when <ip> is one of
 * the IP cameras listed in VELTETEC_IPCAMS (see HHSDK.cs; none by default). Stream 0 is
 * 1920x1080, the others 640x360; the size is reported to the size callback when playing
 * starts. The recorder writes the generated frames of the time recorded as a Motion-JPEG
 * .avi (5 frames a second) to the path it is given, when it stops.
 */
#include "media.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef void (*video_size_cb)(int width, int height, void *context);

typedef struct {
    int playing, width, height;
    video_size_cb size_cb;
    void *size_ctx;
    double t_start, rec_start;
    int recording;
    char rec_path[4096];
} decoder;

#define RECORD_FPS 5

static double now_seconds(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

/* Whether ip is listed in VELTETEC_IPCAMS ("ip[:port[:user:password]]" entries split by ';'). */
static int camera_listed(const char *ip)
{
    const char *list = getenv("VELTETEC_IPCAMS"), *p;
    size_t n = strlen(ip);
    if (!list || n == 0) return 0;
    for (p = list; *p;) {
        const char *end = strchr(p, ';');
        size_t len = end ? (size_t)(end - p) : strlen(p);
        while (len > 0 && *p == ' ') { p++; len--; }
        if (len >= n && strncmp(p, ip, n) == 0 && (len == n || p[n] == ':' || p[n] == ' ')) return 1;
        if (!end) break;
        p = end + 1;
    }
    return 0;
}

void *Decode_CreateCtrl(void)
{
    return calloc(1, sizeof(decoder));
}

static int stop_recorder(decoder *d)
{
    double seconds = now_seconds() - d->rec_start, t0 = d->rec_start - d->t_start;
    int i, frames = (int)(seconds * RECORD_FPS + 0.5), ok;
    char host[4096];
    media_avi *avi;
    unsigned char *frame;
    d->recording = 0;
    if (frames < 1) frames = 1;
    media_host_path(d->rec_path, host, sizeof host);
    media_make_parent_dirs(host);
    avi = media_avi_open(host, d->width, d->height, RECORD_FPS);
    frame = malloc((size_t)d->width * d->height * 3);
    ok = avi && frame;
    for (i = 0; i < frames && ok; i++) {
        media_test_frame(frame, d->width, d->height, d->width * 3, t0 + (double)i / RECORD_FPS);
        ok = media_avi_add_frame(avi, frame, 85);
    }
    free(frame);
    if (avi) ok = media_avi_close(avi) && ok;
    return ok ? 0 : -1;
}

int Decode_DestroyCtrl(void *ctrl)
{
    decoder *d = ctrl;
    if (!d) return -1;
    if (d->recording) stop_recorder(d);
    free(d);
    return 0;
}

int Decode_SetVideoSizeCallBack(void *ctrl, video_size_cb cb, void *context)
{
    decoder *d = ctrl;
    if (!d) return -1;
    d->size_cb = cb;
    d->size_ctx = context;
    return 0;
}

/* mode (the left/right view mode) and the window are taken as given; 0 when the stream plays. */
int Decode_StartVideo(void *ctrl, int mode, void *hwnd, const char *url)
{
    decoder *d = ctrl;
    char ip[256];
    const char *host, *end, *stream;
    size_t n;
    if (!d || !url || strncmp(url, "rtsp://", 7) != 0) return -1;
    host = url + 7;
    end = host + strcspn(host, ":/");
    n = (size_t)(end - host);
    if (n == 0 || n >= sizeof ip) return -1;
    memcpy(ip, host, n);
    ip[n] = 0;
    if (!camera_listed(ip)) return -1;
    stream = strstr(end, "/av0_");
    if (stream && atoi(stream + 5) == 0) { d->width = 1920; d->height = 1080; }
    else { d->width = 640; d->height = 360; }
    d->playing = 1;
    d->t_start = now_seconds();
    if (d->size_cb) d->size_cb(d->width, d->height, d->size_ctx);
    return 0;
}

int Decode_GetSize(void *ctrl, int *width, int *height)
{
    decoder *d = ctrl;
    int ok = d && d->playing;
    if (width) *width = ok ? d->width : 0;
    if (height) *height = ok ? d->height : 0;
    return ok ? 0 : -1;
}

int Decode_StartRecorder(void *ctrl, const char *path)
{
    decoder *d = ctrl;
    if (!d || !d->playing || d->recording || !path || !*path) return -1;
    snprintf(d->rec_path, sizeof d->rec_path, "%s", path);
    d->rec_start = now_seconds();
    d->recording = 1;
    return 0;
}

int Decode_StopRecorder(void *ctrl)
{
    decoder *d = ctrl;
    if (!d || !d->recording) return -1;
    return stop_recorder(d);
}
