/*
 * Stand-in for Windows path naming under Mono, loaded with LD_PRELOAD by stubs/run.
 * Mono hands a name such as C:\Quarevo\a.pem to libc as /cwd/C:\Quarevo\a.pem (or, with
 * MONO_IOMAP=all, /cwd/C:/Quarevo/a.pem). These wrappers drop everything up to and including
 * the drive component and turn backslashes into slashes, so drive C: is this machine's root,
 * as it is for Mono's own Process.Start. Names without a drive component pass unchanged.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <fcntl.h>
#include <limits.h>
#include <stdarg.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/types.h>

#define REAL(name) ((__typeof__(&name))dlsym(RTLD_NEXT, #name))

/* Returns the rewritten name in buf, or path itself when it holds no drive component. */
static const char *winpath(const char *path, char *buf)
{
    const char *p, *rest = NULL;
    char *o;

    if (path == NULL)
        return path;
    for (p = path; *p; p++) {
        int starts = (p == path || p[-1] == '/' || p[-1] == '\\');
        if (starts && ((*p | 32) >= 'a' && (*p | 32) <= 'z') && p[1] == ':' &&
            (p[2] == '\0' || p[2] == '/' || p[2] == '\\')) {
            rest = p + 2;
            break;
        }
    }
    if (rest == NULL || strlen(rest) >= PATH_MAX - 1)
        return path;
    o = buf;
    if (*rest != '/' && *rest != '\\')
        *o++ = '/';
    for (; *rest; rest++)
        *o++ = (*rest == '\\') ? '/' : *rest;
    *o = '\0';
    return buf;
}

int open(const char *path, int flags, ...)
{
    char buf[PATH_MAX];
    va_list ap;
    mode_t mode;

    va_start(ap, flags);
    mode = va_arg(ap, mode_t);
    va_end(ap);
    return REAL(open)(winpath(path, buf), flags, mode);
}

int stat(const char *path, struct stat *st)
{
    char buf[PATH_MAX];
    return REAL(stat)(winpath(path, buf), st);
}

int lstat(const char *path, struct stat *st)
{
    char buf[PATH_MAX];
    return REAL(lstat)(winpath(path, buf), st);
}

int access(const char *path, int mode)
{
    char buf[PATH_MAX];
    return REAL(access)(winpath(path, buf), mode);
}

/* Mono's CreateDirectory may see C:\a\b as one folder, so missing parents are made here. */
int mkdir(const char *path, mode_t mode)
{
    char buf[PATH_MAX];
    const char *name = winpath(path, buf);
    char *slash;

    if (name == buf) {
        for (slash = strchr(buf + 1, '/'); slash && slash[1]; slash = strchr(slash + 1, '/')) {
            *slash = '\0';
            REAL(mkdir)(buf, mode);
            *slash = '/';
        }
    }
    return REAL(mkdir)(name, mode);
}

int rmdir(const char *path)
{
    char buf[PATH_MAX];
    return REAL(rmdir)(winpath(path, buf));
}

int unlink(const char *path)
{
    char buf[PATH_MAX];
    return REAL(unlink)(winpath(path, buf));
}

int rename(const char *from, const char *to)
{
    char buf[PATH_MAX], buf2[PATH_MAX];
    return REAL(rename)(winpath(from, buf), winpath(to, buf2));
}

DIR *opendir(const char *path)
{
    char buf[PATH_MAX];
    return REAL(opendir)(winpath(path, buf));
}

int chmod(const char *path, mode_t mode)
{
    char buf[PATH_MAX];
    return REAL(chmod)(winpath(path, buf), mode);
}

int execve(const char *path, char *const argv[], char *const envp[])
{
    char buf[PATH_MAX];
    return REAL(execve)(winpath(path, buf), argv, envp);
}
