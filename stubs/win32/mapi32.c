/*
 * Stand-in for the Simple MAPI mail service of the Windows MAPI32.DLL (MAPISendMail, called by
 * DiskIO's MapiMail), for Mono on Linux (mapped from MAPI32.DLL in 002_brimeto/App.config).
 * It shows no dialog and sends nothing: it accepts the message and keeps it as a text file
 * (To:, Subject:, Attachment: lines, a blank line, the body) in the outbox folder named by the
 * environment variable MAPI32_OUTBOX, or /tmp/outbox. A missing attachment is refused with
 * MAPI_E_ATTACHMENT_NOT_FOUND, as the mail client does.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_ATTACHMENT_NOT_FOUND 11

typedef struct {
    uint32_t reserved, recipClass;
    char *name, *address;
    uint32_t eIDSize;
    void *entryID;
} MapiRecipDesc;

typedef struct {
    uint32_t reserved, flags, position;
    char *pathName, *fileName;
    void *fileType;
} MapiFileDesc;

typedef struct {
    uint32_t reserved;
    char *subject, *noteText, *messageType, *dateReceived, *conversationID;
    uint32_t flags;
    void *originator;
    uint32_t recipCount;
    MapiRecipDesc *recips;
    uint32_t fileCount;
    MapiFileDesc *files;
} MapiMessage;

static const char *text(const char *s)
{
    return s ? s : "";
}

uint32_t MAPISendMail(uintptr_t session, uintptr_t uiParam, const MapiMessage *message, uint32_t flags, uint32_t reserved)
{
    const char *dir = getenv("MAPI32_OUTBOX") ? getenv("MAPI32_OUTBOX") : "/tmp/outbox";
    char *path;
    FILE *f;
    int fd;
    for (uint32_t i = 0; i < message->fileCount; i++)
        if (!message->files[i].pathName || access(message->files[i].pathName, R_OK) != 0)
            return MAPI_E_ATTACHMENT_NOT_FOUND;
    mkdir(dir, 0777);
    if (asprintf(&path, "%s/mailXXXXXX.txt", dir) < 0)
        return MAPI_E_FAILURE;
    fd = mkstemps(path, 4);
    free(path);
    if (fd < 0 || !(f = fdopen(fd, "w")))
        return MAPI_E_FAILURE;
    for (uint32_t i = 0; i < message->recipCount; i++)
        fprintf(f, "To: %s\n", text(message->recips[i].address ? message->recips[i].address : message->recips[i].name));
    fprintf(f, "Subject: %s\n", text(message->subject));
    for (uint32_t i = 0; i < message->fileCount; i++)
        fprintf(f, "Attachment: %s (%s)\n", message->files[i].pathName, text(message->files[i].fileName));
    fprintf(f, "\n%s\n", text(message->noteText));
    return fclose(f) == 0 ? SUCCESS_SUCCESS : MAPI_E_FAILURE;
}
