/*
 * Stand-in for the structured storage calls of the Windows ole32.dll that DiskIO makes
 * (StgCreateStorageEx, StgOpenStorageEx), for Mono on Linux (mapped from ole32.dll in
 * 002_brimeto/App.config). It hands back real COM objects, with the IStorage, IStream and
 * IEnumSTATSTG vtables, which Mono calls through its COM interop. A storage is kept as a folder
 * and each of its streams as a file in it (a sub-storage is a sub-folder). An element opened with
 * STGM_SHARE_EXCLUSIVE is locked (flock) until its last reference is released.
 * Methods that nothing in the project calls answer E_NOTIMPL.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <ftw.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <unistd.h>

typedef int32_t HRESULT;
typedef uint16_t wchar16;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK 0
#define S_FALSE 1
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_FAIL ((HRESULT)0x80004005)
#define STG_E_INVALIDFUNCTION ((HRESULT)0x80030001)
#define STG_E_FILENOTFOUND ((HRESULT)0x80030002)
#define STG_E_PATHNOTFOUND ((HRESULT)0x80030003)
#define STG_E_ACCESSDENIED ((HRESULT)0x80030005)
#define STG_E_WRITEFAULT ((HRESULT)0x8003001D)
#define STG_E_READFAULT ((HRESULT)0x8003001E)
#define STG_E_SHAREVIOLATION ((HRESULT)0x80030020)
#define STG_E_FILEALREADYEXISTS ((HRESULT)0x80030050)
#define STG_E_MEDIUMFULL ((HRESULT)0x80030070)
#define STG_E_INVALIDNAME ((HRESULT)0x800300FC)

#define STGM_WRITE 0x1u
#define STGM_READWRITE 0x2u
#define STGM_SHARE_EXCLUSIVE 0x10u
#define STGM_CREATE 0x1000u
#define STATFLAG_NONAME 1u
#define STGTY_STORAGE 1
#define STGTY_STREAM 2

/* The ids of IUnknown, IStorage, IStream and IEnumSTATSTG differ only in their first field. */
enum { IID_IUnknown = 0x0, IID_IStorage = 0xB, IID_IStream = 0xC, IID_IEnumSTATSTG = 0xD };

typedef struct {
    wchar16 *pwcsName;
    int32_t type;
    uint64_t cbSize, mtime, ctime, atime;
    uint32_t grfMode, grfLocksSupported;
    GUID clsid;
    uint32_t grfStateBits, reserved;
} STATSTG;

/* Every object: its vtable, its reference count and the interface id it answers to. */
typedef struct Object {
    void **vtbl;
    int refs;
    uint32_t iid;
} Object;

typedef struct {
    Object base;
    char *path;
    int fd;
    uint32_t mode;
} Storage;

typedef struct {
    Object base;
    char *name;
    int fd;
    uint32_t mode;
} Stream;

typedef struct {
    Object base;
    char *path;
    struct dirent **names;
    int count, next;
} Enum;

static HRESULT storageError(int e, HRESULT other)
{
    switch (e) {
    case ENOENT: return STG_E_FILENOTFOUND;
    case ENOTDIR: return STG_E_PATHNOTFOUND;
    case EACCES: case EPERM: case EROFS: case EBADF: return STG_E_ACCESSDENIED;
    case EEXIST: return STG_E_FILEALREADYEXISTS;
    case ENOSPC: case EDQUOT: return STG_E_MEDIUMFULL;
    case EWOULDBLOCK: return STG_E_SHAREVIOLATION;
    default: return other;
    }
}

static char *toUtf8(const wchar16 *s)
{
    size_t n = 0, i = 0;
    char *out;
    while (s[n])
        n++;
    out = malloc(n * 3 + 1);
    for (size_t k = 0; k < n; k++) {
        uint32_t c = s[k];
        if (c < 0x80)
            out[i++] = (char)c;
        else if (c < 0x800) {
            out[i++] = (char)(0xC0 | (c >> 6));
            out[i++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[i++] = (char)(0xE0 | (c >> 12));
            out[i++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[i++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[i] = 0;
    return out;
}

/* A malloc'd UTF-16 copy of a UTF-8 name (names of two- and three-byte characters). */
static wchar16 *toUtf16(const char *s)
{
    const unsigned char *u = (const unsigned char *)s;
    wchar16 *out = malloc(sizeof(wchar16) * (strlen(s) + 1)), *o = out;
    while (*u) {
        uint32_t c = *u++;
        if (c >= 0xE0) {
            c = ((c & 0x0F) << 12) | ((u[0] & 0x3F) << 6) | (u[1] & 0x3F);
            u += 2;
        } else if (c >= 0xC0) {
            c = ((c & 0x1F) << 6) | (u[0] & 0x3F);
            u++;
        }
        *o++ = (wchar16)c;
    }
    *o = 0;
    return out;
}

/* Element names may not hold the characters that compound files refuse. */
static char *elementPath(Storage *parent, const wchar16 *name, HRESULT *hr)
{
    char *n, *path;
    if (!name || !*name) {
        *hr = STG_E_INVALIDNAME;
        return NULL;
    }
    n = toUtf8(name);
    if (strpbrk(n, "/\\:!") || !strcmp(n, ".") || !strcmp(n, "..")) {
        free(n);
        *hr = STG_E_INVALIDNAME;
        return NULL;
    }
    path = malloc(strlen(parent->path) + strlen(n) + 2);
    strcpy(path, parent->path);
    strcat(path, "/");
    strcat(path, n);
    free(n);
    return path;
}

static uint64_t fileTime(struct timespec t)
{
    return ((uint64_t)t.tv_sec + 11644473600ull) * 10000000ull + (uint64_t)t.tv_nsec / 100;
}

static void fillStat(STATSTG *st, const struct stat *s, const char *name, uint32_t mode)
{
    memset(st, 0, sizeof *st);
    st->pwcsName = name ? toUtf16(name) : NULL;
    st->type = S_ISDIR(s->st_mode) ? STGTY_STORAGE : STGTY_STREAM;
    st->cbSize = S_ISDIR(s->st_mode) ? 0 : (uint64_t)s->st_size;
    st->mtime = fileTime(s->st_mtim);
    st->ctime = fileTime(s->st_ctim);
    st->atime = fileTime(s->st_atim);
    st->grfMode = mode;
}

static int removeEntry(const char *path, const struct stat *s, int flag, struct FTW *ftw)
{
    return ftw->level > 0 ? remove(path) : 0;
}

/* Empties a folder, or removes a file, that a created element replaces. */
static void clearPath(const char *path, int keepFolder)
{
    struct stat s;
    if (lstat(path, &s) != 0)
        return;
    if (!S_ISDIR(s.st_mode))
        unlink(path);
    else {
        nftw(path, removeEntry, 16, FTW_DEPTH | FTW_PHYS);
        if (!keepFolder)
            rmdir(path);
    }
}

/* Locks an opened element: exclusively for STGM_SHARE_EXCLUSIVE, shared otherwise. */
static int lockElement(int fd, uint32_t mode)
{
    return flock(fd, ((mode & 0x70) == STGM_SHARE_EXCLUSIVE ? LOCK_EX : LOCK_SH) | LOCK_NB);
}

/* ---- IUnknown ---- */

static HRESULT QueryInterface(Object *self, const GUID *iid, void **out)
{
    static const uint8_t tail[8] = { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 };
    if (iid->d2 == 0 && iid->d3 == 0 && !memcmp(iid->d4, tail, 8) && (iid->d1 == IID_IUnknown || iid->d1 == self->iid)) {
        self->refs++;
        *out = self;
        return S_OK;
    }
    *out = NULL;
    return E_NOINTERFACE;
}

static uint32_t AddRef(Object *self)
{
    return ++self->refs;
}

static uint32_t Release(Object *self)
{
    int refs = --self->refs;
    if (refs > 0)
        return refs;
    if (self->iid == IID_IStorage) {
        close(((Storage *)self)->fd);
        free(((Storage *)self)->path);
    } else if (self->iid == IID_IStream) {
        close(((Stream *)self)->fd);
        free(((Stream *)self)->name);
    } else {
        Enum *e = (Enum *)self;
        for (int i = 0; i < e->count; i++)
            free(e->names[i]);
        free(e->names);
        free(e->path);
    }
    free(self);
    return 0;
}

static HRESULT NotImplemented(void)
{
    return E_NOTIMPL;
}

/* ---- IStream ---- */

static HRESULT StreamRead(Stream *self, void *pv, uint32_t cb, uint32_t *pcbRead)
{
    uint32_t done = 0;
    while (done < cb) {
        ssize_t n = read(self->fd, (char *)pv + done, cb - done);
        if (n < 0)
            return storageError(errno, STG_E_READFAULT);
        if (n == 0)
            break;
        done += (uint32_t)n;
    }
    if (pcbRead)
        *pcbRead = done;
    return S_OK;
}

static HRESULT StreamWrite(Stream *self, const void *pv, uint32_t cb, uint32_t *pcbWritten)
{
    uint32_t done = 0;
    while (done < cb) {
        ssize_t n = write(self->fd, (const char *)pv + done, cb - done);
        if (n < 0)
            return storageError(errno, STG_E_WRITEFAULT);
        done += (uint32_t)n;
    }
    if (pcbWritten)
        *pcbWritten = done;
    return S_OK;
}

static HRESULT StreamSeek(Stream *self, int64_t move, uint32_t origin, uint64_t *newPosition)
{
    off_t at = origin <= 2 ? lseek(self->fd, move, origin == 0 ? SEEK_SET : origin == 1 ? SEEK_CUR : SEEK_END) : -1;
    if (at < 0)
        return STG_E_INVALIDFUNCTION;
    if (newPosition)
        *newPosition = (uint64_t)at;
    return S_OK;
}

static HRESULT StreamSetSize(Stream *self, uint64_t size)
{
    return ftruncate(self->fd, (off_t)size) == 0 ? S_OK : storageError(errno, STG_E_WRITEFAULT);
}

/* Direct mode: what was written is in the file already. */
static HRESULT StreamCommit(Stream *self, uint32_t flags)
{
    return S_OK;
}

static HRESULT StreamStat(Stream *self, STATSTG *st, uint32_t flag)
{
    struct stat s;
    if (fstat(self->fd, &s) != 0)
        return storageError(errno, E_FAIL);
    fillStat(st, &s, flag & STATFLAG_NONAME ? NULL : self->name, self->mode);
    return S_OK;
}

static void *streamVtbl[] = {
    QueryInterface, AddRef, Release,
    StreamRead, StreamWrite, StreamSeek, StreamSetSize,
    NotImplemented /* CopyTo */, StreamCommit, NotImplemented /* Revert */,
    NotImplemented /* LockRegion */, NotImplemented /* UnlockRegion */,
    StreamStat, NotImplemented /* Clone */
};

static Object *newObject(size_t size, void **vtbl, uint32_t iid)
{
    Object *o = calloc(1, size);
    o->vtbl = vtbl;
    o->refs = 1;
    o->iid = iid;
    return o;
}

/* ---- IStorage ---- */

static void *storageVtbl[];

/* Opens (and locks) the folder of a storage; creates it first when create is set. */
static HRESULT openStorage(const char *path, uint32_t mode, int create, Storage **out)
{
    struct stat s;
    int fd;
    *out = NULL;
    if (create) {
        if (stat(path, &s) == 0 && !(mode & STGM_CREATE))
            return STG_E_FILEALREADYEXISTS;
        if (stat(path, &s) == 0 && !S_ISDIR(s.st_mode))
            unlink(path);
        if (mkdir(path, 0777) != 0 && errno != EEXIST)
            return errno == ENOENT ? STG_E_PATHNOTFOUND : storageError(errno, E_FAIL);
    } else if (stat(path, &s) != 0)
        return storageError(errno, E_FAIL);
    else if (!S_ISDIR(s.st_mode))
        return STG_E_FILEALREADYEXISTS; /* not a storage */
    if ((fd = open(path, O_RDONLY | O_DIRECTORY)) < 0)
        return storageError(errno, E_FAIL);
    if (lockElement(fd, mode) != 0) {
        close(fd);
        return STG_E_SHAREVIOLATION;
    }
    if (create)
        clearPath(path, 1);
    *out = (Storage *)newObject(sizeof(Storage), storageVtbl, IID_IStorage);
    (*out)->path = strdup(path);
    (*out)->fd = fd;
    (*out)->mode = mode;
    return S_OK;
}

static HRESULT openStream(Storage *self, const wchar16 *name, uint32_t mode, int create, Stream **out)
{
    HRESULT hr;
    char *path = elementPath(self, name, &hr);
    int access = (mode & 3) == STGM_READWRITE ? O_RDWR : (mode & 3) == STGM_WRITE ? O_WRONLY : O_RDONLY, fd;
    struct stat s;
    *out = NULL;
    if (!path)
        return hr;
    if (create && (self->mode & 3) == 0)
        hr = STG_E_ACCESSDENIED;
    else if (stat(path, &s) == 0 && (create ? !(mode & STGM_CREATE) : S_ISDIR(s.st_mode)))
        hr = create ? STG_E_FILEALREADYEXISTS : STG_E_FILENOTFOUND;
    else {
        if (create && S_ISDIR(s.st_mode))
            clearPath(path, 0);
        if ((fd = open(path, access | (create ? O_CREAT : 0), 0666)) < 0)
            hr = storageError(errno, E_FAIL);
        else if (lockElement(fd, mode) != 0) {
            close(fd);
            hr = STG_E_ACCESSDENIED; /* open already */
        } else if (create && ftruncate(fd, 0) != 0) {
            hr = storageError(errno, STG_E_WRITEFAULT);
            close(fd);
        } else {
            *out = (Stream *)newObject(sizeof(Stream), streamVtbl, IID_IStream);
            (*out)->name = toUtf8(name);
            (*out)->fd = fd;
            (*out)->mode = mode;
            hr = S_OK;
        }
    }
    free(path);
    return hr;
}

static HRESULT StorageCreateStream(Storage *self, const wchar16 *name, uint32_t mode, uint32_t r1, uint32_t r2, Stream **out)
{
    return openStream(self, name, mode, 1, out);
}

static HRESULT StorageOpenStream(Storage *self, const wchar16 *name, void *r1, uint32_t mode, uint32_t r2, Stream **out)
{
    return openStream(self, name, mode, 0, out);
}

static HRESULT StorageCreateStorage(Storage *self, const wchar16 *name, uint32_t mode, uint32_t r1, uint32_t r2, Storage **out)
{
    HRESULT hr;
    char *path = elementPath(self, name, &hr);
    *out = NULL;
    if (!path)
        return hr;
    hr = (self->mode & 3) == 0 ? STG_E_ACCESSDENIED : openStorage(path, mode, 1, out);
    free(path);
    return hr;
}

static int visibleEntry(const struct dirent *d)
{
    return strcmp(d->d_name, ".") && strcmp(d->d_name, "..");
}

static HRESULT EnumNext(Enum *self, uint32_t celt, STATSTG *elements, uint32_t *fetched)
{
    uint32_t n = 0;
    struct stat s;
    while (n < celt && self->next < self->count) {
        const char *name = self->names[self->next++]->d_name;
        char *path = malloc(strlen(self->path) + strlen(name) + 2);
        strcpy(path, self->path);
        strcat(path, "/");
        strcat(path, name);
        if (stat(path, &s) == 0)
            fillStat(&elements[n++], &s, name, 0);
        free(path);
    }
    if (fetched)
        *fetched = n;
    return n == celt ? S_OK : S_FALSE;
}

static void *enumVtbl[] = {
    QueryInterface, AddRef, Release,
    EnumNext, NotImplemented /* Skip */, NotImplemented /* Reset */, NotImplemented /* Clone */
};

/* The elements in order of their names. */
static HRESULT StorageEnumElements(Storage *self, uint32_t r1, void *r2, uint32_t r3, Enum **out)
{
    Enum *e = (Enum *)newObject(sizeof(Enum), enumVtbl, IID_IEnumSTATSTG);
    e->path = strdup(self->path);
    e->count = scandir(self->path, &e->names, visibleEntry, alphasort);
    if (e->count < 0)
        e->count = 0;
    *out = e;
    return S_OK;
}

static void *storageVtbl[] = {
    QueryInterface, AddRef, Release,
    StorageCreateStream, StorageOpenStream, StorageCreateStorage,
    NotImplemented /* OpenStorage */, NotImplemented /* CopyTo */, NotImplemented /* MoveElementTo */,
    NotImplemented /* Commit */, NotImplemented /* Revert */, StorageEnumElements,
    NotImplemented /* DestroyElement */, NotImplemented /* RenameElement */,
    NotImplemented /* SetElementTimes */, NotImplemented /* SetClass */,
    NotImplemented /* SetStateBits */, NotImplemented /* Stat */
};

/* ---- entry points ---- */

static HRESULT rootStorage(const wchar16 *name, uint32_t mode, const GUID *riid, void **out, int create)
{
    HRESULT hr;
    Storage *stg;
    char *path, *c;
    *out = NULL;
    if (!name || !*name)
        return STG_E_INVALIDNAME;
    path = toUtf8(name);
    for (c = path; *c; c++)
        if (*c == '\\')
            *c = '/';
    hr = openStorage(path, mode, create, &stg);
    free(path);
    if (hr < 0)
        return hr;
    hr = QueryInterface(&stg->base, riid, out);
    Release(&stg->base);
    return hr;
}

HRESULT StgCreateStorageEx(const wchar16 *name, uint32_t mode, uint32_t format, uint32_t attrs,
                           void *options, void *reserved, const GUID *riid, void **out)
{
    return rootStorage(name, mode, riid, out, 1);
}

HRESULT StgOpenStorageEx(const wchar16 *name, uint32_t mode, uint32_t format, uint32_t attrs,
                         void *options, void *reserved, const GUID *riid, void **out)
{
    return rootStorage(name, mode, riid, out, 0);
}
