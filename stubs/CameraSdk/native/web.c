/*
 * Stand-in for the IP cameras' web interface (HTTP on port 80 of the camera's address), which the
 * program calls beside the SDK: /cgi-bin/images_cgi (the camera's picture as a JPEG),
 * /cgi-bin/camerasetting_cgi (action=get, or action=set with MirrorControl and FliprControl
 * open/close and ColorToBlack Color/Black) and /cgi-bin/videocoding_cgi (action=get: the two
 * streams, their sizes "W*H"). HHSDK (HHSDK.cs) brings it up for each camera listed in
 * VELTETEC_IPCAMS (IPCamWeb_Start); it serves for as long as the process runs and keeps each
 * camera's mirror, flip and colour mode. User admin with password admin123 or admin (the pairs
 * the program tries) is let in; any other gets 401. The picture is the decoder's test frame of
 * the main stream (1920x1080) at the camera's time, mirrored, flipped and grey as set.
 */
#define _GNU_SOURCE
#include "media.h"

#include <arpa/inet.h>
#include <netinet/in.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>

#define MAX_CAMERAS 16
#define PICTURE_W 1920
#define PICTURE_H 1080

typedef struct {
    char ip[64];
    int listen_fd, mirror, flip, black;
    double t_start;
} web_camera;

static web_camera cameras[MAX_CAMERAS];
static int camera_count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static double now_seconds(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

/* The value of key in a query "a=1&b=2" into out; 1 when the key is there. */
static int query_value(const char *query, const char *key, char *out, size_t n)
{
    size_t k = strlen(key), len;
    const char *p;
    for (p = query; p && *p; p = strchr(p, '&') ? strchr(p, '&') + 1 : NULL) {
        if (strncmp(p, key, k) != 0 || p[k] != '=') continue;
        len = strcspn(p + k + 1, "&");
        if (len >= n) len = n - 1;
        memcpy(out, p + k + 1, len);
        out[len] = 0;
        return 1;
    }
    return 0;
}

static void send_all(int fd, const void *data, size_t len)
{
    const char *p = data;
    while (len > 0) {
        ssize_t n = send(fd, p, len, MSG_NOSIGNAL);
        if (n <= 0) return;
        p += n;
        len -= (size_t)n;
    }
}

static void reply(int fd, const char *status, const char *type, const void *body, size_t len)
{
    char head[256];
    int n = snprintf(head, sizeof head, "HTTP/1.0 %s\r\nContent-Type: %s\r\nContent-Length: %zu\r\nConnection: close\r\n\r\n", status, type, len);
    send_all(fd, head, (size_t)n);
    send_all(fd, body, len);
}

static void reply_text(int fd, const char *status, const char *text)
{
    reply(fd, status, "text/plain", text, strlen(text));
}

static void swap_pixel(unsigned char *a, unsigned char *b)
{
    int i;
    for (i = 0; i < 3; i++) {
        unsigned char t = a[i];
        a[i] = b[i];
        b[i] = t;
    }
}

/* The camera's picture now as a JPEG file's bytes (free() them); NULL when it can't be made. */
static unsigned char *picture(const web_camera *c, size_t *size)
{
    int w = PICTURE_W, h = PICTURE_H, x, y, fd;
    unsigned char *bgr = malloc((size_t)w * h * 3), *jpeg = NULL;
    char path[] = "/tmp/veltetec-ipcam-XXXXXX";
    FILE *f;
    long n;
    if (!bgr) return NULL;
    media_test_frame(bgr, w, h, w * 3, now_seconds() - c->t_start);
    for (y = 0; y < h; y++)
        for (x = 0; x < w; x++) {
            /* each pixel once with its mirror (left-right) or flip (upside-down) partner */
            int tx = c->mirror ? w - 1 - x : x, ty = c->flip ? h - 1 - y : y;
            if ((size_t)ty * w + tx > (size_t)y * w + x) swap_pixel(bgr + ((size_t)y * w + x) * 3, bgr + ((size_t)ty * w + tx) * 3);
        }
    if (c->black)
        for (x = 0; x < w * h; x++) {
            unsigned char *p = bgr + (size_t)x * 3;
            p[0] = p[1] = p[2] = (unsigned char)((114 * p[0] + 587 * p[1] + 299 * p[2]) / 1000);
        }
    fd = mkstemp(path);
    if (fd >= 0) {
        close(fd);
        if (media_save_image(bgr, w, h, path, ".jpg", 85, 96) && (f = fopen(path, "rb"))) {
            fseek(f, 0, SEEK_END);
            n = ftell(f);
            rewind(f);
            jpeg = n > 0 ? malloc((size_t)n) : NULL;
            if (jpeg && fread(jpeg, 1, (size_t)n, f) == (size_t)n) *size = (size_t)n;
            else { free(jpeg); jpeg = NULL; }
            fclose(f);
        }
        unlink(path);
    }
    free(bgr);
    return jpeg;
}

/* The settings as camerasetting_cgi reads them out, a "key=value" line each. */
static void settings_text(const web_camera *c, char *out, size_t n)
{
    snprintf(out, n, "channel=0\nname=IPCam %s\nip=%s\nhttpport=80\nsnapshotsize=%d*%d\nColorToBlack=%s\nMirrorControl=%s\nFliprControl=%s\n",
             c->ip, c->ip, PICTURE_W, PICTURE_H, c->black ? "Black" : "Color", c->mirror ? "open" : "close", c->flip ? "open" : "close");
}

/* The streams as the decoder plays them: 0 main (1920x1080), 1 sub (640x360), 5 frames a second. */
static void coding_text(char *out, size_t n)
{
    static const int size[2][2] = {{1920, 1080}, {640, 360}};
    size_t o = (size_t)snprintf(out, n, "channel=0\n");
    int s;
    for (s = 0; s < 2 && o < n; s++)
        o += (size_t)snprintf(out + o, n - o,
                              "stream%d_enable=1\nstream%d_resolution=%d*%d\nstream%d_codec=H264\nstream%d_framerate=5\nstream%d_bitrate=%d\n"
                              "stream%d_ratecontrol=CBR\nstream%d_gop=10\nstream%d_profile=main\nstream%d_jpegquality=85\nstream%d_audio=0\n",
                              s, s, size[s][0], size[s][1], s, s, s, s == 0 ? 4096 : 512, s, s, s, s, s);
}

/* One request: "GET /cgi-bin/<name>?<query> HTTP/1.x". */
static void handle(web_camera *c, int fd)
{
    char req[4096], path[1024], user[64] = "", pwd[64] = "", action[16] = "", value[16], text[1024];
    char *query;
    size_t got = 0;
    ssize_t n;
    struct timeval tv = {5, 0};
    setsockopt(fd, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
    while (got < sizeof req - 1 && (n = recv(fd, req + got, sizeof req - 1 - got, 0)) > 0) {
        got += (size_t)n;
        req[got] = 0;
        if (strstr(req, "\r\n\r\n")) break;
    }
    req[got] = 0;
    if (sscanf(req, "GET %1023s HTTP/", path) != 1) { reply_text(fd, "400 Bad Request", "bad request\n"); return; }
    query = strchr(path, '?');
    if (query) *query++ = 0;
    if (strcmp(path, "/cgi-bin/images_cgi") != 0 && strcmp(path, "/cgi-bin/camerasetting_cgi") != 0 && strcmp(path, "/cgi-bin/videocoding_cgi") != 0) {
        reply_text(fd, "404 Not Found", "not found\n");
        return;
    }
    query_value(query, "user", user, sizeof user);
    query_value(query, "pwd", pwd, sizeof pwd);
    if (strcmp(user, "admin") != 0 || (strcmp(pwd, "admin123") != 0 && strcmp(pwd, "admin") != 0)) {
        reply_text(fd, "401 Unauthorized", "unauthorized\n");
        return;
    }
    query_value(query, "action", action, sizeof action);
    if (strcmp(path, "/cgi-bin/images_cgi") == 0) {
        size_t size = 0;
        unsigned char *jpeg;
        pthread_mutex_lock(&lock);
        jpeg = picture(c, &size);
        pthread_mutex_unlock(&lock);
        if (jpeg) reply(fd, "200 OK", "image/jpeg", jpeg, size);
        else reply_text(fd, "500 Internal Server Error", "no picture\n");
        free(jpeg);
    } else if (strcmp(path, "/cgi-bin/videocoding_cgi") == 0 && strcmp(action, "get") == 0) {
        coding_text(text, sizeof text);
        reply_text(fd, "200 OK", text);
    } else if (strcmp(path, "/cgi-bin/camerasetting_cgi") == 0 && (strcmp(action, "get") == 0 || strcmp(action, "set") == 0)) {
        pthread_mutex_lock(&lock);
        if (query_value(query, "MirrorControl", value, sizeof value)) c->mirror = strcmp(value, "open") == 0;
        if (query_value(query, "FliprControl", value, sizeof value)) c->flip = strcmp(value, "open") == 0;
        if (query_value(query, "ColorToBlack", value, sizeof value)) c->black = strcmp(value, "Black") == 0;
        settings_text(c, text, sizeof text);
        pthread_mutex_unlock(&lock);
        reply_text(fd, "200 OK", text);
    } else {
        reply_text(fd, "400 Bad Request", "unknown action\n");
    }
}

static void *serve(void *arg)
{
    web_camera *c = arg;
    for (;;) {
        int fd = accept4(c->listen_fd, NULL, NULL, SOCK_CLOEXEC);
        if (fd < 0) continue;
        handle(c, fd);
        close(fd);
    }
    return NULL;
}

/* Brings up the web interface of the camera at ip (port 80), once a process; 0 when it serves. */
int IPCamWeb_Start(const char *ip)
{
    struct sockaddr_in a;
    int i, fd, one = 1, ok = -1;
    pthread_t t;
    pthread_mutex_lock(&lock);
    for (i = 0; i < camera_count; i++)
        if (strcmp(cameras[i].ip, ip) == 0) ok = 0;
    memset(&a, 0, sizeof a);
    a.sin_family = AF_INET;
    a.sin_port = htons(80);
    if (ok != 0 && camera_count < MAX_CAMERAS && strlen(ip) < sizeof cameras[0].ip && inet_pton(AF_INET, ip, &a.sin_addr) == 1
        && (fd = socket(AF_INET, SOCK_STREAM | SOCK_CLOEXEC, 0)) >= 0) {
        setsockopt(fd, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one);
        if (bind(fd, (struct sockaddr *)&a, sizeof a) == 0 && listen(fd, 8) == 0) {
            web_camera *c = &cameras[camera_count];
            memset(c, 0, sizeof *c);
            strcpy(c->ip, ip);
            c->listen_fd = fd;
            c->t_start = now_seconds();
            if (pthread_create(&t, NULL, serve, c) == 0) {
                pthread_detach(t);
                camera_count++;
                ok = 0;
            }
        }
        if (ok != 0) close(fd);
    }
    pthread_mutex_unlock(&lock);
    return ok;
}
