/*
 * Stand-in for the extended-depth-of-field library (EdofFusion.dll: EdofFusImgFile; declared
 * in Veltetec/src/MainForm.Native.cs). It fuses pictures of one scene taken at different
 * settings: each output pixel comes from the picture that is sharpest around it (the sum of
 * |Laplacian| of the brightness over a 7x7 window). The pictures are taken as already aligned
 * (matchMode 0, the only one the program uses) and must have one size; bEdge is accepted.
 * Output: B,G,R rows top-down, width*3 bytes a row, into the caller's buffer.
 */
#include "media.h"

#include <stdlib.h>
#include <string.h>

#define RADIUS 3

/* Window sums of |Laplacian| of the brightness (integral image over the frame). */
static double *sharpness(const unsigned char *bgr, int w, int h)
{
    double *lap = calloc((size_t)w * h, sizeof(double)), *sum = calloc((size_t)(w + 1) * (h + 1), sizeof(double));
    double *out = malloc((size_t)w * h * sizeof(double));
    int x, y;
    if (!lap || !sum || !out) { free(lap); free(sum); free(out); return NULL; }
#define LUMA(xx, yy) (0.114 * bgr[((size_t)(yy) * w + (xx)) * 3] + 0.587 * bgr[((size_t)(yy) * w + (xx)) * 3 + 1] + 0.299 * bgr[((size_t)(yy) * w + (xx)) * 3 + 2])
    for (y = 1; y < h - 1; y++)
        for (x = 1; x < w - 1; x++) {
            double l = 4 * LUMA(x, y) - LUMA(x - 1, y) - LUMA(x + 1, y) - LUMA(x, y - 1) - LUMA(x, y + 1);
            lap[(size_t)y * w + x] = l < 0 ? -l : l;
        }
#undef LUMA
    for (y = 0; y < h; y++)
        for (x = 0; x < w; x++)
            sum[(size_t)(y + 1) * (w + 1) + x + 1] = lap[(size_t)y * w + x] + sum[(size_t)y * (w + 1) + x + 1]
                + sum[(size_t)(y + 1) * (w + 1) + x] - sum[(size_t)y * (w + 1) + x];
    for (y = 0; y < h; y++)
        for (x = 0; x < w; x++) {
            int x0 = x - RADIUS < 0 ? 0 : x - RADIUS, x1 = x + RADIUS + 1 > w ? w : x + RADIUS + 1;
            int y0 = y - RADIUS < 0 ? 0 : y - RADIUS, y1 = y + RADIUS + 1 > h ? h : y + RADIUS + 1;
            out[(size_t)y * w + x] = sum[(size_t)y1 * (w + 1) + x1] - sum[(size_t)y0 * (w + 1) + x1]
                - sum[(size_t)y1 * (w + 1) + x0] + sum[(size_t)y0 * (w + 1) + x0];
        }
    free(lap);
    free(sum);
    return out;
}

/* 0 on success; -1 when a picture cannot be read or the sizes differ (out is left as it was). */
int EdofFusImgFile(const char **paths, int matchMode, int bEdge, int count, unsigned char *out)
{
    unsigned char **img;
    double **sharp;
    int i, w = 0, h = 0, ok = 1;
    size_t p;
    if (!paths || !out || count < 1) return -1;
    img = calloc((size_t)count, sizeof *img);
    sharp = calloc((size_t)count, sizeof *sharp);
    if (!img || !sharp) { free(img); free(sharp); return -1; }
    for (i = 0; i < count && ok; i++) {
        char host[4096];
        int iw, ih;
        media_host_path(paths[i], host, sizeof host);
        ok = paths[i] && media_load_image(host, &img[i], &iw, &ih);
        if (ok && i == 0) { w = iw; h = ih; }
        ok = ok && iw == w && ih == h && (sharp[i] = sharpness(img[i], w, h)) != NULL;
    }
    if (ok) {
        for (p = 0; p < (size_t)w * h; p++) {
            int best = 0;
            for (i = 1; i < count; i++) if (sharp[i][p] > sharp[best][p]) best = i;
            memcpy(out + p * 3, img[best] + p * 3, 3);
        }
    }
    for (i = 0; i < count; i++) { free(img[i]); free(sharp[i]); }
    free(img);
    free(sharp);
    return ok ? 0 : -1;
}
