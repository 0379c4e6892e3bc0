/*
 * Stand-in for the Windows file system's path rules, which Linux does not have: the program
 * names its files with '\' separators and a drive letter (C:\Users\Public\Documents\...).
 * Mono's MONO_IOMAP maps only some calls, so this library, loaded with LD_PRELOAD, turns '\'
 * into '/' in the paths given to the C library's file functions. "C:\x\y" becomes the relative
 * path "C:/x/y", a folder named C: under the working directory. Paths without '\' pass as they are.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdio.h>
#include <string.h>
#include <fcntl.h>
#include <dirent.h>
#include <sys/stat.h>
#include <sys/types.h>
#include <limits.h>

#define FIX(p, buf) const char *p##_fixed = fix_path(p, buf, sizeof buf)

/* As on Windows, a folder name's trailing dots go: "Documents.\\x" is "Documents/x". */
static const char *fix_path(const char *path, char *buf, size_t size)
{
    size_t i, o = 0, start = 0;
    if (!path || !strchr(path, '\\')) return path;
    for (i = 0; path[i] && o + 1 < size; i++) {
        char c = path[i] == '\\' ? '/' : path[i];
        if (c == '/') {
            size_t len = o - start;
            while (o > start && buf[o - 1] == '.' && !(len <= 2 && buf[start] == '.')) o--;
            start = o + 1;
        }
        buf[o++] = c;
    }
    buf[o] = 0;
    return buf;
}

#define REAL(ret, name, ...) \
    static ret (*real)(__VA_ARGS__); \
    if (!real) real = (ret (*)(__VA_ARGS__))dlsym(RTLD_NEXT, name)

static mode_t mode_arg(int flags, va_list ap)
{
    return (flags & (O_CREAT | O_TMPFILE)) ? (mode_t)va_arg(ap, int) : 0;
}

int open(const char *path, int flags, ...)
{
    char b[PATH_MAX]; va_list ap; mode_t m; FIX(path, b);
    REAL(int, "open", const char *, int, ...);
    va_start(ap, flags); m = mode_arg(flags, ap); va_end(ap);
    return real(path_fixed, flags, m);
}

int open64(const char *path, int flags, ...)
{
    char b[PATH_MAX]; va_list ap; mode_t m; FIX(path, b);
    REAL(int, "open64", const char *, int, ...);
    va_start(ap, flags); m = mode_arg(flags, ap); va_end(ap);
    return real(path_fixed, flags, m);
}

int openat(int dirfd, const char *path, int flags, ...)
{
    char b[PATH_MAX]; va_list ap; mode_t m; FIX(path, b);
    REAL(int, "openat", int, const char *, int, ...);
    va_start(ap, flags); m = mode_arg(flags, ap); va_end(ap);
    return real(dirfd, path_fixed, flags, m);
}

int openat64(int dirfd, const char *path, int flags, ...)
{
    char b[PATH_MAX]; va_list ap; mode_t m; FIX(path, b);
    REAL(int, "openat64", int, const char *, int, ...);
    va_start(ap, flags); m = mode_arg(flags, ap); va_end(ap);
    return real(dirfd, path_fixed, flags, m);
}

int creat(const char *path, mode_t mode)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "creat", const char *, mode_t);
    return real(path_fixed, mode);
}

FILE *fopen(const char *path, const char *mode)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(FILE *, "fopen", const char *, const char *);
    return real(path_fixed, mode);
}

FILE *fopen64(const char *path, const char *mode)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(FILE *, "fopen64", const char *, const char *);
    return real(path_fixed, mode);
}

int stat(const char *path, struct stat *st)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "stat", const char *, struct stat *);
    return real(path_fixed, st);
}

int lstat(const char *path, struct stat *st)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "lstat", const char *, struct stat *);
    return real(path_fixed, st);
}

int stat64(const char *path, struct stat64 *st)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "stat64", const char *, struct stat64 *);
    return real(path_fixed, st);
}

int lstat64(const char *path, struct stat64 *st)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "lstat64", const char *, struct stat64 *);
    return real(path_fixed, st);
}

int fstatat(int dirfd, const char *path, struct stat *st, int flags)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "fstatat", int, const char *, struct stat *, int);
    return real(dirfd, path_fixed, st, flags);
}

int fstatat64(int dirfd, const char *path, struct stat64 *st, int flags)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "fstatat64", int, const char *, struct stat64 *, int);
    return real(dirfd, path_fixed, st, flags);
}

int __xstat(int ver, const char *path, struct stat *st)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "__xstat", int, const char *, struct stat *);
    return real(ver, path_fixed, st);
}

int __lxstat(int ver, const char *path, struct stat *st)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "__lxstat", int, const char *, struct stat *);
    return real(ver, path_fixed, st);
}

int __xstat64(int ver, const char *path, struct stat64 *st)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "__xstat64", int, const char *, struct stat64 *);
    return real(ver, path_fixed, st);
}

int __lxstat64(int ver, const char *path, struct stat64 *st)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "__lxstat64", int, const char *, struct stat64 *);
    return real(ver, path_fixed, st);
}

int access(const char *path, int mode)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "access", const char *, int);
    return real(path_fixed, mode);
}

/* Mono sees "C:\x\y" as one name below an existing folder, so its parents are made here. */
int mkdir(const char *path, mode_t mode)
{
    char b[PATH_MAX], *p; FIX(path, b);
    REAL(int, "mkdir", const char *, mode_t);
    if (path_fixed == b)
        for (p = b + 1; *p; p++)
            if (*p == '/') { *p = 0; real(b, mode); *p = '/'; }
    return real(path_fixed, mode);
}

int rmdir(const char *path)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "rmdir", const char *);
    return real(path_fixed);
}

int unlink(const char *path)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "unlink", const char *);
    return real(path_fixed);
}

int rename(const char *from, const char *to)
{
    char b1[PATH_MAX], b2[PATH_MAX]; FIX(from, b1); FIX(to, b2);
    REAL(int, "rename", const char *, const char *);
    return real(from_fixed, to_fixed);
}

int link(const char *from, const char *to)
{
    char b1[PATH_MAX], b2[PATH_MAX]; FIX(from, b1); FIX(to, b2);
    REAL(int, "link", const char *, const char *);
    return real(from_fixed, to_fixed);
}

int chmod(const char *path, mode_t mode)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "chmod", const char *, mode_t);
    return real(path_fixed, mode);
}

int utimes(const char *path, const struct timeval *tv)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "utimes", const char *, const struct timeval *);
    return real(path_fixed, tv);
}

int utimensat(int dirfd, const char *path, const struct timespec ts[2], int flags)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "utimensat", int, const char *, const struct timespec *, int);
    return real(dirfd, path_fixed, ts, flags);
}

DIR *opendir(const char *path)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(DIR *, "opendir", const char *);
    return real(path_fixed);
}

char *realpath(const char *path, char *resolved)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(char *, "realpath", const char *, char *);
    return real(path_fixed, resolved);
}

int chdir(const char *path)
{
    char b[PATH_MAX]; FIX(path, b);
    REAL(int, "chdir", const char *);
    return real(path_fixed);
}
