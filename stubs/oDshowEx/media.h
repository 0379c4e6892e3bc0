/*
 * Part of the stand-ins for the camera libraries (oDshowEx.dll and, in stubs/CameraSdk/native,
 * the IP-camera decoder and the depth-of-field fusion): the test frame, image files, one-page
 * PDF, AVI video, paths and text. Image coding goes through libgdiplus, the GDI+ library that
 * Mono's System.Drawing already needs; it is loaded at run time.
 */
#ifndef VELTETEC_MEDIA_H
#define VELTETEC_MEDIA_H

#include <stddef.h>
#include <stdint.h>

/* UTF-16 text as the .NET side passes it (CharSet.Unicode). */
typedef uint16_t wchar16;

/* Longest path written back into a caller's StringBuilder (MAX_PATH, with its NUL). */
#define MEDIA_MAX_PATH 260

size_t media_u16_len(const wchar16 *s);
void media_u16_to_utf8(const wchar16 *in, char *out, size_t n);
/* Writes utf8 as UTF-16 into out, at most MEDIA_MAX_PATH units with the NUL. */
void media_utf8_to_u16_out(const char *in, wchar16 *out);

/* A Windows path on this host: '\' becomes '/', so "C:\a\b.jpg" is the file C:/a/b.jpg under
   the working directory (as the ini functions of stubs/Win32 read it). */
void media_host_path(const char *win_path, char *out, size_t n);
/* Creates the folders above the file host_path. */
void media_make_parent_dirs(const char *host_path);
int media_file_exists(const char *host_path);

/* The test frame at time t seconds: 75% colour bars over the top two thirds, a grey ramp
   below, and a white square that crosses the bars every 4 s. Pixels are B,G,R, rows top-down,
   stride bytes apart. */
void media_test_frame(unsigned char *bgr, int w, int h, int stride, double t);

/* Writes a B,G,R top-down image (stride w*3) as the type of ext (".jpg", ".jpeg", ".bmp",
   ".png", ".tif", ".tiff", ".pdf"); dpi goes into the file (page size for PDF). 1 on success. */
int media_save_image(const unsigned char *bgr, int w, int h, const char *host_path, const char *ext, int jpg_quality, double dpi);
/* Reads an image file into a new B,G,R top-down buffer (stride w*3; free() it). 1 on success. */
int media_load_image(const char *host_path, unsigned char **bgr, int *w, int *h);

/* AVI with Motion-JPEG frames. */
typedef struct media_avi media_avi;
media_avi *media_avi_open(const char *host_path, int w, int h, int fps);
int media_avi_add_frame(media_avi *avi, const unsigned char *bgr, int quality);
int media_avi_close(media_avi *avi);

#endif
