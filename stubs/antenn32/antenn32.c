/* Stand-in for the native antenna library antenn32.dll (ANTENN32.dll): the calls the converter
 * makes, over the plain table antenn32.txt that lies beside this library (our own sample rows).
 * Each table line is one antenna, fields separated by '|':
 *   name | type | char code | description | manufacturer | RINEX name | RINEX method |
 *   serial number | phase table file | measurement methods
 * The library is initialized on first use by reading the table. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <locale.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define VALUE_MAX 256          /* a value is written with its terminator in at most this many bytes */
#define FIELDS 10

/* attribute ids, in the order of AntennaAttributeType */
enum { ANT_NAME = 0, ANT_DESCRIPTION = 1, ANT_MANUFACTURER = 2, ANT_CHARCODE = 5, ANT_TYPE = 7,
       ANT_PHASE_TABLE = 8, ANT_RINEX_METHOD = 9, ANT_RINEX_NAME = 10, ANT_PHASE_TABLE_PATH = 19,
       ANT_CUSTOM_INFO = 22, ANT_SERIAL_NUMBER = 23 };

/* table column of each attribute held in the table */
static const int columns[][2] = {
    { ANT_NAME, 0 }, { ANT_TYPE, 1 }, { ANT_CHARCODE, 2 }, { ANT_DESCRIPTION, 3 },
    { ANT_MANUFACTURER, 4 }, { ANT_RINEX_NAME, 5 }, { ANT_RINEX_METHOD, 6 },
    { ANT_SERIAL_NUMBER, 7 }, { ANT_PHASE_TABLE, 8 }, { ANT_CUSTOM_INFO, 9 } };

typedef struct { char field[FIELDS][VALUE_MAX]; } Row;

static Row *rows;
static int rowCount;
static int initialized;
static char folder[4096];

/* Same layout as NativeMethods.PCTENTRY. */
typedef struct {
    int hasL2Data;
    float offsets[6];          /* L1 x, y, z then L2 x, y, z, in mm */
    float *grid[2];            /* L1 and L2 corrections, in mm, one per elevation step */
    short elevationMin, elevationMax, elevationStep, azimuthStep;
} PCTENTRY;

static char *trim(char *s)
{
    char *end;
    while (*s == ' ' || *s == '\t')
        s++;
    end = s + strlen(s);
    while (end > s && strchr(" \t\r\n", end[-1]))
        *--end = '\0';
    return s;
}

static void initialize(void)
{
    Dl_info info;
    char path[4096 + 32], line[4096];
    FILE *f;

    initialized = 1;
    if (!dladdr((void *)initialize, &info) || !info.dli_fname)
        return;
    strncpy(folder, info.dli_fname, sizeof(folder) - 1);
    strcpy(folder, dirname(folder));
    snprintf(path, sizeof(path), "%s/antenn32.txt", folder);
    if (!(f = fopen(path, "r")))
        return;
    while (fgets(line, sizeof(line), f)) {
        char *p = trim(line), *bar;
        int i;
        if (*p == '\0' || *p == '#')
            continue;
        rows = realloc(rows, (rowCount + 1) * sizeof(Row));
        memset(&rows[rowCount], 0, sizeof(Row));
        for (i = 0; i < FIELDS && p; i++) {
            if ((bar = strchr(p, '|')))
                *bar = '\0';
            strncpy(rows[rowCount].field[i], trim(p), VALUE_MAX - 1);
            p = bar ? bar + 1 : NULL;
        }
        rowCount++;
    }
    fclose(f);
}

static int find(const char *name)
{
    int i;
    for (i = 0; i < rowCount; i++)
        if (strcmp(rows[i].field[0], name) == 0)
            return i;
    return -1;
}

static int put(char *value, const char *text)
{
    strncpy(value, text, VALUE_MAX - 1);
    value[VALUE_MAX - 1] = '\0';
    return 1;
}

/* Writes the attribute of the antenna into value; 0 when the antenna or the attribute is not
 * held. ANT_NAME walks the table: it gives the name that follows antennaName ("" for the
 * first). */
int ant_GetAntennaAttribute(char *antennaName, int attributeId, char *value)
{
    int row, i;

    if (!initialized)
        initialize();
    if (attributeId == ANT_NAME) {
        if (antennaName[0] == '\0')
            row = 0;
        else if ((row = find(antennaName)) >= 0)
            row++;
        return (row >= 0 && row < rowCount) ? put(value, rows[row].field[0]) : 0;
    }
    if ((row = find(antennaName)) < 0)
        return 0;
    if (attributeId == ANT_PHASE_TABLE_PATH)
        return put(value, folder);
    for (i = 0; i < (int)(sizeof(columns) / sizeof(columns[0])); i++)
        if (columns[i][0] == attributeId)
            return put(value, rows[row].field[columns[i][1]]);
    return 0;
}

/* Reads values from text after a keyword, as many as max. */
static int numbers(const char *text, float *out, int max)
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
        out[n++] = (float)v;
        text = end;
    }
    return n;
}

/* Reads a phase correction table file, lines of a keyword and its values:
 *   OFFSET_L1 x y z, OFFSET_L2 x y z (mm; L2 optional), ELEVATION min max step, AZIMUTH step,
 *   PCV_L1 and PCV_L2 (mm, one value per elevation step from min to max).
 * Returns nonzero when the file holds the L1 offset, the elevation range and the L1 grid. */
int ant_ReadPCTFile(const char *pctFile, PCTENTRY *entry)
{
    char line[8192];
    float e[3], a[1];
    int count = 0, have = 0;
    FILE *f = fopen(pctFile, "r");

    memset(entry, 0, sizeof(*entry));
    if (!f)
        return 0;
    while (fgets(line, sizeof(line), f)) {
        char *p = trim(line), *rest = p + strcspn(p, " \t");
        if (strncmp(p, "OFFSET_L1", 9) == 0 && numbers(rest, entry->offsets, 3) == 3)
            have |= 1;
        else if (strncmp(p, "OFFSET_L2", 9) == 0 && numbers(rest, entry->offsets + 3, 3) == 3)
            entry->hasL2Data = 1;
        else if (strncmp(p, "ELEVATION", 9) == 0 && numbers(rest, e, 3) == 3 && e[2] > 0) {
            entry->elevationMin = (short)e[0];
            entry->elevationMax = (short)e[1];
            entry->elevationStep = (short)e[2];
            count = (entry->elevationMax - entry->elevationMin) / entry->elevationStep + 1;
            have |= 2;
        } else if (strncmp(p, "AZIMUTH", 7) == 0 && numbers(rest, a, 1) == 1)
            entry->azimuthStep = (short)a[0];
        else if (strncmp(p, "PCV_L", 5) == 0 && count > 0 && (p[5] == '1' || p[5] == '2')) {
            int l2 = p[5] == '2';
            free(entry->grid[l2]);
            entry->grid[l2] = calloc(count, sizeof(float));
            if (numbers(rest, entry->grid[l2], count) == count && !l2)
                have |= 4;
        }
    }
    fclose(f);
    if (entry->hasL2Data && !entry->grid[1])
        entry->hasL2Data = 0;
    return have == 7;
}
