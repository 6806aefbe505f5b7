/*
 * Stand-in for the Windows kernel32.dll calls that DiskIO makes, for Mono on Linux
 * (mapped from kernel32.dll in 002_brimeto/App.config):
 *   - profile (INI) files: GetPrivateProfileStringW / IntW / SectionW, WritePrivateProfileStringW /
 *     SectionW (ProfileAPI); names of sections and keys compare without case;
 *   - GetTempFileName, CreateFile and CloseHandle on plain file descriptors, SetErrorMode
 *     (UnsafeNativeMethods, TemporalDirectory);
 *   - LoadLibrary, GetProcAddress, FreeLibrary over dlopen (DllPlugIn).
 * The W calls take UTF-16 strings, the others UTF-8 (what Mono passes for CharSet.Ansi/Auto).
 * A failed call leaves its Win32 error code in errno, where Mono's GetLastWin32Error reads it.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t wchar16;

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_WRITE_PROTECT 19
#define ERROR_GEN_FAILURE 31
#define ERROR_FILE_EXISTS 80
#define ERROR_DISK_FULL 112

static int win32Error(int e)
{
    switch (e) {
    case ENOENT: return ERROR_FILE_NOT_FOUND;
    case ENOTDIR: return ERROR_PATH_NOT_FOUND;
    case EACCES: case EPERM: return ERROR_ACCESS_DENIED;
    case EROFS: return ERROR_WRITE_PROTECT;
    case EEXIST: return ERROR_FILE_EXISTS;
    case ENOSPC: case EDQUOT: return ERROR_DISK_FULL;
    default: return ERROR_GEN_FAILURE;
    }
}

/* Windows paths in the callers: '\' becomes '/', in the malloc'd string (NULL gives ""). */
static char *unixPath(char *path)
{
    char *c;
    if (!path)
        return strdup("");
    for (c = path; *c; c++)
        if (*c == '\\')
            *c = '/';
    return path;
}

/* ---- UTF-16 <-> UTF-8 ---- */

static char *toUtf8(const wchar16 *s)
{
    size_t n = 0, i = 0;
    char *out;
    if (!s)
        return NULL;
    while (s[n])
        n++;
    out = malloc(n * 3 + 1);
    for (size_t k = 0; k < n; k++) {
        uint32_t c = s[k];
        if (c >= 0xD800 && c < 0xDC00 && k + 1 < n && s[k + 1] >= 0xDC00 && s[k + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++k] - 0xDC00);
        if (c < 0x80)
            out[i++] = (char)c;
        else if (c < 0x800) {
            out[i++] = (char)(0xC0 | (c >> 6));
            out[i++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[i++] = (char)(0xE0 | (c >> 12));
            out[i++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[i++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[i++] = (char)(0xF0 | (c >> 18));
            out[i++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[i++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[i++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[i] = 0;
    return out;
}

/* Appends UTF-8 text as UTF-16 to buf (room for size units); returns the units written. */
static int putUtf16(wchar16 *buf, int size, const char *s)
{
    const unsigned char *u = (const unsigned char *)s;
    int n = 0;
    while (*u && n < size) {
        uint32_t c = *u++;
        if (c >= 0xF0) {
            c = ((c & 0x07) << 18) | ((u[0] & 0x3F) << 12) | ((u[1] & 0x3F) << 6) | (u[2] & 0x3F);
            u += 3;
        } else if (c >= 0xE0) {
            c = ((c & 0x0F) << 12) | ((u[0] & 0x3F) << 6) | (u[1] & 0x3F);
            u += 2;
        } else if (c >= 0xC0) {
            c = ((c & 0x1F) << 6) | (u[0] & 0x3F);
            u += 1;
        }
        if (c >= 0x10000) {
            if (n + 2 > size)
                break;
            c -= 0x10000;
            buf[n++] = (wchar16)(0xD800 + (c >> 10));
            buf[n++] = (wchar16)(0xDC00 + (c & 0x3FF));
        } else
            buf[n++] = (wchar16)c;
    }
    return n;
}

/* ---- profile files ---- */

typedef struct {
    char **lines;
    int count;
} Profile;

static void profileLoad(Profile *p, const char *file)
{
    FILE *f = fopen(file, "r");
    char *line = NULL;
    size_t cap = 0;
    ssize_t len;
    p->lines = NULL;
    p->count = 0;
    if (!f)
        return;
    while ((len = getline(&line, &cap, f)) >= 0) {
        while (len > 0 && (line[len - 1] == '\n' || line[len - 1] == '\r'))
            line[--len] = 0;
        p->lines = realloc(p->lines, sizeof(char *) * (p->count + 1));
        p->lines[p->count++] = strdup(line);
    }
    free(line);
    fclose(f);
}

static int profileSave(Profile *p, const char *file)
{
    FILE *f = fopen(file, "w");
    if (!f) {
        errno = win32Error(errno);
        return 0;
    }
    for (int i = 0; i < p->count; i++)
        fprintf(f, "%s\r\n", p->lines[i]);
    return fclose(f) == 0;
}

static void profileFree(Profile *p)
{
    for (int i = 0; i < p->count; i++)
        free(p->lines[i]);
    free(p->lines);
}

static void profileInsert(Profile *p, int at, char *line)
{
    p->lines = realloc(p->lines, sizeof(char *) * (p->count + 1));
    memmove(p->lines + at + 1, p->lines + at, sizeof(char *) * (p->count - at));
    p->lines[at] = line;
    p->count++;
}

static void profileRemove(Profile *p, int at)
{
    free(p->lines[at]);
    memmove(p->lines + at, p->lines + at + 1, sizeof(char *) * (p->count - at - 1));
    p->count--;
}

static const char *skipBlanks(const char *s)
{
    while (*s == ' ' || *s == '\t')
        s++;
    return s;
}

/* The name of the section that the line opens (malloc'd), or NULL for another line. */
static char *sectionName(const char *line)
{
    const char *s = skipBlanks(line), *e;
    if (*s != '[' || !(e = strchr(s, ']')))
        return NULL;
    return strndup(s + 1, e - s - 1);
}

/* Index of the header line of a section, or -1. */
static int findSection(Profile *p, const char *app)
{
    for (int i = 0; i < p->count; i++) {
        char *name = sectionName(p->lines[i]);
        int same = name && strcasecmp(name, app) == 0;
        free(name);
        if (same)
            return i;
    }
    return -1;
}

/* Index just past the last line of the section that starts at line sec. */
static int sectionEnd(Profile *p, int sec)
{
    int i = sec + 1;
    char *name = NULL;
    while (i < p->count && !(name = sectionName(p->lines[i])))
        i++;
    if (i < p->count)
        free(name);
    return i;
}

/* Whether a line of a section holds the key (compared without case); *value gets its value. */
static int lineHasKey(const char *line, const char *key, const char **value)
{
    const char *s = skipBlanks(line), *eq = strchr(s, '=');
    size_t n;
    if (!eq || *s == ';')
        return 0;
    n = eq - s;
    while (n > 0 && (s[n - 1] == ' ' || s[n - 1] == '\t'))
        n--;
    if (key && (strlen(key) != n || strncasecmp(s, key, n) != 0))
        return 0;
    if (value)
        *value = eq + 1;
    return 1;
}

static int findKey(Profile *p, int sec, const char *key, const char **value)
{
    int end = sectionEnd(p, sec);
    for (int i = sec + 1; i < end; i++)
        if (lineHasKey(p->lines[i], key, value))
            return i;
    return -1;
}

/* A value without its surrounding blanks and one pair of enclosing quotes (malloc'd). */
static char *trimValue(const char *v)
{
    const char *s = skipBlanks(v);
    size_t n = strlen(s);
    while (n > 0 && (s[n - 1] == ' ' || s[n - 1] == '\t'))
        n--;
    if (n >= 2 && (s[0] == '"' || s[0] == '\'') && s[n - 1] == s[0]) {
        s++;
        n -= 2;
    }
    return strndup(s, n);
}

/* Copies a list of strings, each ended by a NUL and the list by a second NUL, into buf. */
static int putList(wchar16 *buf, int size, char **items, int count)
{
    int n = 0;
    if (size < 2) {
        if (size == 1)
            buf[0] = 0;
        return 0;
    }
    for (int i = 0; i < count; i++) {
        int room = size - 2 - n, w = putUtf16(buf + n, room, items[i]);
        if (w < (int)strlen(items[i]) && w == room) {
            buf[size - 2] = buf[size - 1] = 0;
            return size - 2;
        }
        n += w;
        buf[n++] = 0;
    }
    buf[n] = 0;
    return n;
}

int GetPrivateProfileStringW(const wchar16 *appName, const wchar16 *keyName, const wchar16 *defaultValue,
                             wchar16 *returned, int size, const wchar16 *fileName)
{
    char *file = unixPath(toUtf8(fileName)), *app = toUtf8(appName), *key = toUtf8(keyName);
    char *value = NULL, **items = NULL;
    int count = 0, n = 0, sec;
    const char *v;
    Profile p;
    profileLoad(&p, file);
    if (!app) {
        /* every section name */
        for (int i = 0; i < p.count; i++) {
            char *name = sectionName(p.lines[i]);
            if (name) {
                items = realloc(items, sizeof(char *) * (count + 1));
                items[count++] = name;
            }
        }
        n = putList(returned, size, items, count);
    } else if (!key) {
        /* every key of the section */
        if ((sec = findSection(&p, app)) >= 0)
            for (int i = sec + 1, end = sectionEnd(&p, sec); i < end; i++)
                if (lineHasKey(p.lines[i], NULL, &v)) {
                    const char *s = skipBlanks(p.lines[i]);
                    size_t k = strchr(s, '=') - s;
                    while (k > 0 && (s[k - 1] == ' ' || s[k - 1] == '\t'))
                        k--;
                    items = realloc(items, sizeof(char *) * (count + 1));
                    items[count++] = strndup(s, k);
                }
        n = putList(returned, size, items, count);
    } else {
        if ((sec = findSection(&p, app)) >= 0 && findKey(&p, sec, key, &v) >= 0)
            value = trimValue(v);
        else
            value = toUtf8(defaultValue);
        if (size > 0) {
            n = putUtf16(returned, size - 1, value ? value : "");
            returned[n] = 0;
        }
    }
    for (int i = 0; i < count; i++)
        free(items[i]);
    free(items);
    free(value);
    free(key);
    free(app);
    free(file);
    profileFree(&p);
    return n;
}

int GetPrivateProfileIntW(const wchar16 *appName, const wchar16 *keyName, int defaultValue, const wchar16 *fileName)
{
    wchar16 buf[64];
    char *text;
    int n = GetPrivateProfileStringW(appName, keyName, NULL, buf, 64, fileName), result;
    int found = n > 0;
    if (!found)
        return defaultValue;
    text = toUtf8(buf);
    if (strncasecmp(skipBlanks(text), "0x", 2) == 0)
        result = (int)strtoul(skipBlanks(text) + 2, NULL, 16);
    else
        result = (int)strtol(text, NULL, 10);
    free(text);
    return result;
}

int GetPrivateProfileSectionW(const wchar16 *appName, wchar16 *returned, int size, const wchar16 *fileName)
{
    char *file = unixPath(toUtf8(fileName)), *app = toUtf8(appName), **items = NULL;
    int count = 0, n, sec;
    Profile p;
    profileLoad(&p, file);
    if (app && (sec = findSection(&p, app)) >= 0)
        for (int i = sec + 1, end = sectionEnd(&p, sec); i < end; i++) {
            const char *s = skipBlanks(p.lines[i]);
            if (*s && *s != ';') {
                items = realloc(items, sizeof(char *) * (count + 1));
                items[count++] = p.lines[i];
            }
        }
    n = putList(returned, size, items, count);
    free(items);
    free(app);
    free(file);
    profileFree(&p);
    return n;
}

/* Sets a key (value NULL removes it; key NULL removes the whole section). */
int WritePrivateProfileStringW(const wchar16 *appName, const wchar16 *keyName, const wchar16 *string,
                               const wchar16 *fileName)
{
    char *file = unixPath(toUtf8(fileName)), *app = toUtf8(appName), *key = toUtf8(keyName);
    char *value = toUtf8(string), *line;
    int sec, at, ok = 1;
    Profile p;
    if (!app) {
        free(file);
        return 1;
    }
    profileLoad(&p, file);
    sec = findSection(&p, app);
    if (!key) {
        if (sec >= 0)
            for (int end = sectionEnd(&p, sec); end > sec; end--)
                profileRemove(&p, sec);
    } else if (!value) {
        if (sec >= 0 && (at = findKey(&p, sec, key, NULL)) >= 0)
            profileRemove(&p, at);
    } else {
        if (sec < 0) {
            line = malloc(strlen(app) + 3);
            sprintf(line, "[%s]", app);
            profileInsert(&p, p.count, line);
            sec = p.count - 1;
        }
        line = malloc(strlen(key) + strlen(value) + 2);
        sprintf(line, "%s=%s", key, value);
        if ((at = findKey(&p, sec, key, NULL)) >= 0) {
            free(p.lines[at]);
            p.lines[at] = line;
        } else {
            /* after the last non-blank line of the section */
            at = sectionEnd(&p, sec);
            while (at > sec + 1 && !*skipBlanks(p.lines[at - 1]))
                at--;
            profileInsert(&p, at, line);
        }
    }
    ok = profileSave(&p, file);
    profileFree(&p);
    free(value);
    free(key);
    free(app);
    free(file);
    return ok;
}

/* Replaces the lines of a section by the NUL-separated "key=value" strings of the list. */
int WritePrivateProfileSectionW(const wchar16 *appName, const wchar16 *string, const wchar16 *fileName)
{
    char *file, *app, *line;
    int sec, at, ok;
    Profile p;
    if (!appName || !string)
        return WritePrivateProfileStringW(appName, NULL, NULL, fileName);
    file = unixPath(toUtf8(fileName));
    app = toUtf8(appName);
    profileLoad(&p, file);
    if ((sec = findSection(&p, app)) < 0) {
        line = malloc(strlen(app) + 3);
        sprintf(line, "[%s]", app);
        profileInsert(&p, p.count, line);
        sec = p.count - 1;
    }
    for (int end = sectionEnd(&p, sec); end > sec + 1; end--)
        profileRemove(&p, sec + 1);
    at = sec + 1;
    for (const wchar16 *s = string; *s; ) {
        profileInsert(&p, at++, toUtf8(s));
        while (*s)
            s++;
        s++;
    }
    ok = profileSave(&p, file);
    profileFree(&p);
    free(app);
    free(file);
    return ok;
}

/* ---- temp files, handles, error mode ---- */

/* Builds dir\PPPuuuu.TMP (first three characters of the prefix, the number in hex). With unique 0
   it picks a number whose file does not exist yet and creates the file; returns the number. */
unsigned int GetTempFileName(const char *pathName, const char *prefix, unsigned int unique, char *tempFileName)
{
    char *dir = unixPath(strdup(pathName));
    unsigned int n = unique ? unique : (unsigned int)(getpid() ^ time(NULL));
    int tries = 0x10000;
    for (;;) {
        if (!unique && !(n & 0xFFFF))
            n++;
        sprintf(tempFileName, "%s%s%.3s%X.TMP", dir, *dir && dir[strlen(dir) - 1] == '/' ? "" : "/",
                prefix ? prefix : "", unique ? unique : n & 0xFFFF);
        if (unique)
            break;
        int fd = open(tempFileName, O_WRONLY | O_CREAT | O_EXCL, 0666);
        if (fd >= 0) {
            close(fd);
            n &= 0xFFFF;
            break;
        }
        if (errno != EEXIST || --tries == 0) {
            errno = errno == ENOENT ? ERROR_PATH_NOT_FOUND : win32Error(errno);
            free(dir);
            return 0;
        }
        n++;
    }
    free(dir);
    return unique ? unique : n;
}

#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u

/* The handle is the file descriptor; -1 (INVALID_HANDLE_VALUE) on failure. */
intptr_t CreateFile(const char *fileName, unsigned int access, unsigned int shareMode, void *security,
                    unsigned int disposition, unsigned int flags, void *templateFile)
{
    static const int dispositions[] = { 0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC };
    char *path = unixPath(strdup(fileName));
    int mode = (access & GENERIC_READ) && (access & GENERIC_WRITE) ? O_RDWR : (access & GENERIC_WRITE) ? O_WRONLY : O_RDONLY;
    int fd = disposition >= 1 && disposition <= 5 ? open(path, mode | dispositions[disposition], 0666) : (errno = EINVAL, -1);
    free(path);
    if (fd < 0)
        errno = win32Error(errno);
    return fd;
}

int CloseHandle(intptr_t handle)
{
    return close((int)handle) == 0;
}

static unsigned int errorMode;

unsigned int SetErrorMode(unsigned int mode)
{
    unsigned int previous = errorMode;
    errorMode = mode;
    return previous;
}

/* ---- libraries ---- */

void *LoadLibrary(const char *fileName)
{
    char *path = fileName ? unixPath(strdup(fileName)) : NULL;
    void *handle = path ? dlopen(path, RTLD_NOW | RTLD_LOCAL) : NULL;
    free(path);
    return handle;
}

void *GetProcAddress(void *module, const char *procName)
{
    return dlsym(module, procName);
}

int FreeLibrary(void *module)
{
    return dlclose(module) == 0;
}
