/*
 * Stand-in for the native .t00/.t01 decoder library (t01dll) that brimeto.t01lib.Ct01lib calls.
 * The decoder's own compressed record format is not available here: this stand-in takes its input
 * as a stream of plain DAT records (preamble 0x74, len1, len2, record type, body) and hands each
 * one on through the same calls. Only the functions that the readers call are present.
 */
#include <stdlib.h>
#include <string.h>

#define DAT_PREAMBLE 0x74
#define MAX_RECORD 4096

/* Error codes, as in Ct01lib.errors. */
enum { ERR_NONE = 0, ERR_EOF = 1, ERR_LENGTH = 3 };

typedef struct
{
    unsigned char buf[MAX_RECORD];
    int n;      /* bytes of the record being framed */
    int length; /* length of the complete record in buf, 0 while none is complete */
} expand_state;

/* Total length of a DAT record from its header, as CdatHeader.length() works it out. */
static int record_length(const unsigned char *h)
{
    switch (h[3])
    {
    case 0: case 1: case 2:
        return h[2];
    case 12: case 17: case 27: case 29: case 101: case 102:
        return h[1] + 256 * h[2];
    default:
        return h[1];
    }
}

/* Drops the first byte, then any bytes before the next preamble. */
static void resync(expand_state *s)
{
    int start = 1;
    while (start < s->n && s->buf[start] != DAT_PREAMBLE)
        start++;
    memmove(s->buf, s->buf + start, s->n - start);
    s->n -= start;
}

/* Adds one byte. Returns the record length when a record is complete, -1 on a bad length, else 0. */
static short add_byte(expand_state *s, unsigned char b, unsigned char *err)
{
    *err = ERR_NONE;
    if (s->length > 0)
    {
        s->length = 0;
        s->n = 0;
    }
    if (s->n == 0 && b != DAT_PREAMBLE)
        return 0;
    s->buf[s->n++] = b;
    if (s->n >= 4)
    {
        int length = record_length(s->buf);
        if (length < 4 || length > MAX_RECORD)
        {
            *err = ERR_LENGTH;
            resync(s);
            return -1;
        }
        if (s->n < length)
            return 0;
        s->length = length;
        return (short)length;
    }
    return 0;
}

void *t01dll_newExpandState(void)
{
    return calloc(1, sizeof(expand_state));
}

void *t01dll_GetT01StateHandle(void)
{
    return t01dll_newExpandState();
}

void t01dll_freeExpandState(void *state)
{
    free(state);
}

void *t01dll_FreeT01StateHandle(void *state)
{
    t01dll_freeExpandState(state);
    return NULL;
}

/* The stand-in holds nothing library-wide; each state is freed through its handle. */
void t01dll_freeT01Lib(void)
{
}

short t01dll_getT00RecordByByte(void *state, unsigned char aByte, unsigned char *err)
{
    return add_byte((expand_state *)state, aByte, err);
}

/* A plain DAT record never expands into more than one, so no records are ever left pending. */
short t01dll_getT01RecordByByte(void *state, unsigned char aByte, unsigned char *err, unsigned char newData,
                                unsigned char *pMoreRecords)
{
    *pMoreRecords = 0;
    if (!newData)
    {
        *err = ERR_NONE;
        return 0;
    }
    return add_byte((expand_state *)state, aByte, err);
}

unsigned short t01dll_processT01Record(void *state, short t01RecType, short *datRecType, unsigned char *err)
{
    expand_state *s = (expand_state *)state;
    if (s->length == 0)
    {
        *datRecType = 0;
        *err = ERR_EOF;
        return 0;
    }
    *datRecType = s->buf[3];
    *err = ERR_NONE;
    return (unsigned short)s->length;
}

int t01dll_retrieveDATRecord(void *state, short datRecType, unsigned char *datRec, unsigned char *err)
{
    expand_state *s = (expand_state *)state;
    if (s->length == 0 || s->buf[3] != datRecType)
    {
        *err = ERR_EOF;
        return 0;
    }
    memcpy(datRec, s->buf, s->length);
    *err = ERR_NONE;
    return 1;
}
