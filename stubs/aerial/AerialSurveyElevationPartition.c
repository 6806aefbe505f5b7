/* Stand-in for the native contouring library AerialSurveyElevationPartition (routine `elevation`).
 * Bands the height image (row-major, width x height, 0xffff = no data) into layers a third of the
 * flying height deep, from the lowest height up. For each band that holds cells it reports the layer
 * (index, lowest and highest height in it, flying height), then, for each 8-connected region of the
 * band's cells, the region's outer outline cell by cell as (row, column). Returns the layer count.
 * `getValidArea` marks the cells of a mask (row-major, width x height) that lie inside a polygon. */
#include <stdlib.h>

#define NODATA 0xffff

typedef void (*create_layer_fn)(int index, int minalt, int maxalt, int flyalt);
typedef void (*add_point_fn)(int layer, int area, int i, int j);

/* The eight neighbours, clockwise from the west (rows grow downwards). */
static const int DR[8] = { 0, -1, -1, -1, 0, 1, 1, 1 };
static const int DC[8] = { -1, -1, 0, 1, 1, 1, 0, -1 };

static int member(const int *label, int width, int height, int r, int c, int id)
{
    return r >= 0 && r < height && c >= 0 && c < width && label[r * width + c] == id;
}

/* Moore-neighbour tracing from the region's first cell in raster order (its west, north-west, north
 * and north-east neighbours lie outside), stopping when the start cell would be left by its first
 * move again. */
static void trace(const int *label, int width, int height, int r0, int c0, int id,
                  int layer, int area, add_point_fn addPoint)
{
    int r = r0, c = c0, back = 0, first = -1;
    for (;;)
    {
        int k, d = -1;
        for (k = 1; k <= 8; k++)
        {
            int t = (back + k) % 8;
            if (member(label, width, height, r + DR[t], c + DC[t], id))
            {
                d = t;
                break;
            }
        }
        if (r == r0 && c == c0)
        {
            if (first >= 0 && d == first)
                return;
            if (first < 0)
                first = d;
        }
        addPoint(layer, area, r, c);
        if (d < 0)
            return;
        int p = (d + 7) % 8;
        int pr = r + DR[p], pc = c + DC[p];
        r += DR[d];
        c += DC[d];
        for (back = 0; back < 8; back++)
            if (r + DR[back] == pr && c + DC[back] == pc)
                break;
    }
}

int elevation(const int *altimage, int width, int height, int flyalt,
              create_layer_fn createLayer, add_point_fn addPoint)
{
    int n = width * height, k, minalt = 0, maxalt = 0, found = 0;
    for (k = 0; k < n; k++)
    {
        if (altimage[k] == NODATA)
            continue;
        if (!found || altimage[k] < minalt)
            minalt = altimage[k];
        if (!found || altimage[k] > maxalt)
            maxalt = altimage[k];
        found = 1;
    }
    if (!found)
        return 0;
    int step = flyalt / 3 > 0 ? flyalt / 3 : 1;
    int bands = (maxalt - minalt) / step + 1;
    int *label = malloc(sizeof(int) * n);
    int *stack = malloc(sizeof(int) * n);
    int layer = 0, band, id = -1;
    for (k = 0; k < n; k++)
        label[k] = altimage[k] == NODATA ? -1 : (altimage[k] - minalt) / step;
    for (band = 0; band < bands; band++)
    {
        int bandmin = 0, bandmax = 0, cells = 0;
        for (k = 0; k < n; k++)
        {
            if (label[k] != band)
                continue;
            if (!cells || altimage[k] < bandmin)
                bandmin = altimage[k];
            if (!cells || altimage[k] > bandmax)
                bandmax = altimage[k];
            cells++;
        }
        if (!cells)
            continue;
        createLayer(layer, bandmin, bandmax, flyalt);
        int area = 0;
        for (k = 0; k < n; k++)
        {
            if (label[k] != band)
                continue;
            /* Marks the region's cells with an id of its own (below -1, the no-data mark), then traces its outline. */
            int top = 0;
            label[k] = --id;
            stack[top++] = k;
            while (top > 0)
            {
                int cell = stack[--top], r = cell / width, c = cell % width, t;
                for (t = 0; t < 8; t++)
                {
                    int nr = r + DR[t], nc = c + DC[t];
                    if (member(label, width, height, nr, nc, band))
                    {
                        label[nr * width + nc] = id;
                        stack[top++] = nr * width + nc;
                    }
                }
            }
            trace(label, width, height, k / width, k % width, id, layer, area, addPoint);
            area++;
        }
        layer++;
    }
    free(label);
    free(stack);
    return layer;
}

/* Sets each cell of the mask to 1 inside the polygon of `count` points given as (row, column) pairs,
 * as the callbacks report cells, and to 0 outside: the even-odd rule, as Generate tests its grid.
 * Returns the number of cells inside. */
int getValidArea(unsigned char *validarea, int width, int height, const int *points, int count)
{
    int r, c, i, j, inside = 0;
    for (r = 0; r < height; r++)
    {
        for (c = 0; c < width; c++)
        {
            int odd = 0;
            for (i = 0, j = count - 1; i < count; j = i++)
            {
                double ri = points[2 * i], ci = points[2 * i + 1], rj = points[2 * j], cj = points[2 * j + 1];
                if (((ci < c && cj >= c) || (cj < c && ci >= c)) && (ri <= r || rj <= r))
                    odd ^= ri + (c - ci) / (cj - ci) * (rj - ri) < r;
            }
            validarea[r * width + c] = (unsigned char)odd;
            inside += odd;
        }
    }
    return inside;
}
