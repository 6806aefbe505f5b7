/* Stand-in for the native receiver library rxinfo32.dll: the calls of RxInfoNative, over the plain
 * table rxinfo32.txt that rxi_Initialize reads from the folder it is given (our own sample rows).
 * Table lines, fields separated by '|':
 *   M | manufacturer id | name
 *   R | receiver id | old id (-1: none) | flags (bit 0: L2) | manufacturer id | name |
 *       ten observation parameters, ',' separated | channels | fixes
 *   A | alias id | receiver id | alias
 *   X | receiver id | up to forty extended observation parameters, ',' separated
 *   B | receiver id | carrier RMS | linear information | fix information
 * Calls return 0 on success and nonzero when nothing (more) is found. A walk starts with a zero
 * handle, which each call moves on. */
#define _GNU_SOURCE
#include <locale.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Same layouts as the records of RxInfoNative. */
typedef struct {
    short id, oldId;
    unsigned int flags;
    short aliasCount;
    char name[20];
    short manufacturerId;
    char manufacturer[20];
    double parameters[10];
    short numChannels, numFixes;
} ReceiverEntry;

typedef struct { short id, receiverId; char name[40]; } AliasEntry;
typedef struct { short id; char name[20]; } ManufacturerEntry;
typedef struct { short id; char code[4]; char name[20]; char description[24]; unsigned char reserved[10]; } BlueBookEntry;
typedef struct { short count; double values[40]; } ExtendedObsParms;

static ReceiverEntry *receivers;
static AliasEntry *aliases;
static ManufacturerEntry *manufacturers;
static BlueBookEntry *blueBooks;
static ExtendedObsParms *extended;     /* one per receiver, same index */
static int receiverCount, aliasCount, manufacturerCount, blueBookCount;

#define GROW(array, count) (array = realloc(array, ((count) + 1) * sizeof(*(array))), \
                            memset(&(array)[count], 0, sizeof(*(array))), &(array)[(count)++])

static int split(char *line, char **fields, int max)
{
    int n = 0;
    while (n < max && line) {
        char *bar = strchr(line, '|'), *end;
        if (bar)
            *bar = '\0';
        while (*line == ' ' || *line == '\t')
            line++;
        end = line + strlen(line);
        while (end > line && strchr(" \t\r\n", end[-1]))
            *--end = '\0';
        fields[n++] = line;
        line = bar ? bar + 1 : NULL;
    }
    return n;
}

static int numbers(const char *text, double *out, int max)
{
    static locale_t c;
    char *end;
    int n = 0;
    if (!c)
        c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0);
    while (n < max) {
        double v = strtod_l(text, &end, c);
        if (end == text)
            break;
        out[n++] = v;
        text = end + strspn(end, " ,");
    }
    return n;
}

static int receiverIndex(short id)
{
    int i;
    for (i = 0; i < receiverCount; i++)
        if (receivers[i].id == id)
            return i;
    return -1;
}

int rxi_Initialize(const char *path)
{
    char file[4096], line[4096], *f[10];
    FILE *in;
    int i, j, n;

    receiverCount = aliasCount = manufacturerCount = blueBookCount = 0;
    snprintf(file, sizeof(file), "%s/rxinfo32.txt", path ? path : ".");
    if (!(in = fopen(file, "r")))
        return 1;
    while (fgets(line, sizeof(line), in)) {
        n = split(line, f, 10);
        if (n == 3 && strcmp(f[0], "M") == 0) {
            ManufacturerEntry *m = GROW(manufacturers, manufacturerCount);
            m->id = (short)atoi(f[1]);
            strncpy(m->name, f[2], sizeof(m->name));
        } else if (n == 9 && strcmp(f[0], "R") == 0) {
            ReceiverEntry *r = GROW(receivers, receiverCount);
            r->id = (short)atoi(f[1]);
            r->oldId = (short)atoi(f[2]);
            r->flags = (unsigned int)strtoul(f[3], NULL, 0);
            r->manufacturerId = (short)atoi(f[4]);
            strncpy(r->name, f[5], sizeof(r->name));
            numbers(f[6], r->parameters, 10);
            r->numChannels = (short)atoi(f[7]);
            r->numFixes = (short)atoi(f[8]);
        } else if (n == 4 && strcmp(f[0], "A") == 0) {
            AliasEntry *a = GROW(aliases, aliasCount);
            a->id = (short)atoi(f[1]);
            a->receiverId = (short)atoi(f[2]);
            strncpy(a->name, f[3], sizeof(a->name));
        } else if (n == 5 && strcmp(f[0], "B") == 0) {
            BlueBookEntry *b = GROW(blueBooks, blueBookCount);
            b->id = (short)atoi(f[1]);
            strncpy(b->code, f[2], sizeof(b->code));
            strncpy(b->name, f[3], sizeof(b->name));
            strncpy(b->description, f[4], sizeof(b->description));
        }
    }
    /* second pass: the extended parameters, once every receiver is known */
    free(extended);
    extended = calloc(receiverCount ? receiverCount : 1, sizeof(ExtendedObsParms));
    rewind(in);
    while (fgets(line, sizeof(line), in)) {
        n = split(line, f, 8);
        if (n == 3 && strcmp(f[0], "X") == 0 && (i = receiverIndex((short)atoi(f[1]))) >= 0)
            extended[i].count = (short)numbers(f[2], extended[i].values, 40);
    }
    fclose(in);
    /* the alias count and manufacturer name that each receiver entry carries */
    for (i = 0; i < receiverCount; i++) {
        for (j = 0; j < aliasCount; j++)
            if (aliases[j].receiverId == receivers[i].id)
                receivers[i].aliasCount++;
        for (j = 0; j < manufacturerCount; j++)
            if (manufacturers[j].id == receivers[i].manufacturerId)
                memcpy(receivers[i].manufacturer, manufacturers[j].name, sizeof(receivers[i].manufacturer));
    }
    return 0;
}

static int found(int index, ReceiverEntry *entry)
{
    if (index < 0)
        return 1;
    *entry = receivers[index];
    return 0;
}

/* The flag of the walks is taken and has no effect here. */
int rxi_GetNextReceiverEntry(intptr_t *handle, ReceiverEntry *entry, int flag)
{
    if (*handle >= receiverCount)
        return 1;
    return found((int)(*handle)++, entry);
}

/* Walks the receivers that have an old id. */
int rxi_GetNextTNLReceiverEntry(intptr_t *handle, ReceiverEntry *entry, int flag)
{
    while (*handle < receiverCount && receivers[*handle].oldId < 0)
        (*handle)++;
    return rxi_GetNextReceiverEntry(handle, entry, flag);
}

int rxi_GetNextAliasEntry(short receiverId, intptr_t *handle, AliasEntry *alias)
{
    while (*handle < aliasCount && aliases[*handle].receiverId != receiverId)
        (*handle)++;
    if (*handle >= aliasCount)
        return 1;
    *alias = aliases[(*handle)++];
    return 0;
}

int rxi_GetReceiverEntryById(short receiverId, ReceiverEntry *entry)
{
    return found(receiverIndex(receiverId), entry);
}

int rxi_GetReceiverEntryByName(const char *name, ReceiverEntry *entry)
{
    int i;
    for (i = 0; i < receiverCount; i++)
        if (strncmp(receivers[i].name, name, sizeof(receivers[i].name)) == 0)
            return found(i, entry);
    return 1;
}

int rxi_GetReceiverEntryByNameOrAlias(const char *nameOrAlias, ReceiverEntry *entry)
{
    int i;
    if (rxi_GetReceiverEntryByName(nameOrAlias, entry) == 0)
        return 0;
    for (i = 0; i < aliasCount; i++)
        if (strncmp(aliases[i].name, nameOrAlias, sizeof(aliases[i].name)) == 0)
            return rxi_GetReceiverEntryById(aliases[i].receiverId, entry);
    return 1;
}

/* Of the receivers with this old id, the flag picks the one with (nonzero) or without L2; when
 * none matches the flag, the first with the old id. */
int rxi_GetReceiverEntryByOldTNLId(short oldId, int flag, ReceiverEntry *entry)
{
    int i, first = -1;
    for (i = 0; i < receiverCount; i++) {
        if (receivers[i].oldId != oldId)
            continue;
        if (((receivers[i].flags & 1) != 0) == (flag != 0))
            return found(i, entry);
        if (first < 0)
            first = i;
    }
    return found(first, entry);
}

int rxi_GetNextManufacturerEntry(intptr_t *handle, ManufacturerEntry *manufacturer)
{
    if (*handle >= manufacturerCount)
        return 1;
    *manufacturer = manufacturers[(*handle)++];
    return 0;
}

int rxi_GetManufacturerEntryByName(const char *name, ManufacturerEntry *manufacturer)
{
    int i;
    for (i = 0; i < manufacturerCount; i++)
        if (strncmp(manufacturers[i].name, name, sizeof(manufacturers[i].name)) == 0) {
            *manufacturer = manufacturers[i];
            return 0;
        }
    return 1;
}

int rxi_GetManufacturerEntryById(short manufacturerId, ManufacturerEntry *manufacturer)
{
    int i;
    for (i = 0; i < manufacturerCount; i++)
        if (manufacturers[i].id == manufacturerId) {
            *manufacturer = manufacturers[i];
            return 0;
        }
    return 1;
}

int rxi_GetBlueBookEntryById(short receiverId, BlueBookEntry *blueBook)
{
    int i;
    for (i = 0; i < blueBookCount; i++)
        if (blueBooks[i].id == receiverId) {
            *blueBook = blueBooks[i];
            return 0;
        }
    return 1;
}

/* Every receiver holds an extended parameter record; it is empty (count 0) when the table gives
 * none. */
int rxi_GetExtendedObsParms(short receiverId, ExtendedObsParms *obsParms)
{
    int i = receiverIndex(receiverId);
    if (i < 0)
        return 1;
    *obsParms = extended[i];
    return 0;
}
