/* Stand-in for the scanner vendor's image writer (the FIO* functions the program calls in
   saveImage). Built as libZJFIO.so (DllImport("ZJFIO.dll")). It writes the packed DIB it is
   handed (BITMAPINFOHEADER, rising gray palette, bottom-up rows; 1, 8 or 24 bits) as TIFF
   uncompressed or LZW (one page per FIODoWrite until FIOEndWrite), JPEG with the quality set
   or PNG, through libtiff, libjpeg and libpng. Functions return 1 on success, 0 on
   failure; paths are UTF-16 (CharSet.Unicode, so Mono binds FIOBeginWriteW). */
#include <setjmp.h>
#include <stdio.h>
#include <jpeglib.h>
#include <png.h>
#include <tiffio.h>
#include "common.h"

enum { FMT_TIF = 0x00, FMT_JPG = 0x04, FMT_IPP_PNG = 0x20 };
enum { ATTR_JPEG_QUANT = 1, ATTR_TIFF_COMPRESS = 2 };

typedef struct
{
    int format, compression, quality, pages;
    char *path;
    TIFF *tiff;
} Writer;

typedef struct
{
    int width, height, bpp, stride, colors;
    double dpiX, dpiY;
    const uint8_t *palette; /* B, G, R, reserved per entry */
    const uint8_t *bits;
} Dib;

static int read_dib(const uint8_t *p, Dib *d)
{
    uint32_t size, compression;
    int32_t w, h, ppmX, ppmY;
    uint16_t bpp;
    memcpy(&size, p, 4);
    memcpy(&w, p + 4, 4);
    memcpy(&h, p + 8, 4);
    memcpy(&bpp, p + 14, 2);
    memcpy(&compression, p + 16, 4);
    memcpy(&ppmX, p + 24, 4);
    memcpy(&ppmY, p + 28, 4);
    if (size < 40 || w <= 0 || h <= 0 || compression != 0 || (bpp != 1 && bpp != 8 && bpp != 24))
        return 0;
    d->width = w;
    d->height = h;
    d->bpp = bpp;
    d->stride = (w * bpp + 31) / 32 * 4;
    d->colors = bpp <= 8 ? 1 << bpp : 0;
    d->dpiX = ppmX > 0 ? ppmX * 0.0254 : 200;
    d->dpiY = ppmY > 0 ? ppmY * 0.0254 : d->dpiX;
    d->palette = p + size;
    d->bits = d->palette + d->colors * 4;
    return 1;
}

/* Row y counted from the top (the DIB stores rows bottom-up). */
static const uint8_t *dib_row(const Dib *d, int y)
{
    return d->bits + (size_t)(d->height - 1 - y) * d->stride;
}

static int dib_index(const Dib *d, const uint8_t *row, int x)
{
    int shift = 8 - d->bpp - (x * d->bpp) % 8;
    return (row[x * d->bpp / 8] >> shift) & ((1 << d->bpp) - 1);
}

/* Expands row y to 8-bit gray (channels 1) or RGB (channels 3). */
static void expand_row(const Dib *d, int y, uint8_t *out, int channels)
{
    const uint8_t *row = dib_row(d, y);
    for (int x = 0; x < d->width; x++)
    {
        const uint8_t *bgr = d->bpp > 8 ? row + x * (d->bpp / 8) : d->palette + 4 * dib_index(d, row, x);
        if (channels == 1)
            out[x] = (uint8_t)((bgr[2] * 299 + bgr[1] * 587 + bgr[0] * 114) / 1000);
        else
        {
            out[3 * x] = bgr[2];
            out[3 * x + 1] = bgr[1];
            out[3 * x + 2] = bgr[0];
        }
    }
}

static int write_tiff_page(Writer *w, const Dib *d)
{
    TIFF *t = w->tiff;
    int rgb = d->bpp > 8;
    TIFFSetField(t, TIFFTAG_IMAGEWIDTH, d->width);
    TIFFSetField(t, TIFFTAG_IMAGELENGTH, d->height);
    TIFFSetField(t, TIFFTAG_SUBFILETYPE, FILETYPE_PAGE);
    TIFFSetField(t, TIFFTAG_BITSPERSAMPLE, rgb ? 8 : d->bpp);
    TIFFSetField(t, TIFFTAG_SAMPLESPERPIXEL, rgb ? 3 : 1);
    TIFFSetField(t, TIFFTAG_PLANARCONFIG, PLANARCONFIG_CONTIG);
    TIFFSetField(t, TIFFTAG_XRESOLUTION, (float)d->dpiX);
    TIFFSetField(t, TIFFTAG_YRESOLUTION, (float)d->dpiY);
    TIFFSetField(t, TIFFTAG_RESOLUTIONUNIT, RESUNIT_INCH);
    TIFFSetField(t, TIFFTAG_COMPRESSION, w->compression == 0 ? COMPRESSION_NONE : COMPRESSION_LZW);
    TIFFSetField(t, TIFFTAG_PHOTOMETRIC, rgb ? PHOTOMETRIC_RGB : PHOTOMETRIC_MINISBLACK);
    TIFFSetField(t, TIFFTAG_ROWSPERSTRIP, TIFFDefaultStripSize(t, 0));
    uint8_t *line = malloc((size_t)d->width * 3 + d->stride);
    int ok = line != NULL;
    for (int y = 0; ok && y < d->height; y++)
    {
        if (rgb)
            expand_row(d, y, line, 3);
        else
            memcpy(line, dib_row(d, y), d->stride);
        ok = TIFFWriteScanline(t, line, (uint32_t)y, 0) == 1;
    }
    free(line);
    return ok && TIFFWriteDirectory(t);
}

struct jpeg_failure
{
    struct jpeg_error_mgr mgr;
    jmp_buf jump;
};

static void jpeg_fail(j_common_ptr info)
{
    (*info->err->output_message)(info);
    longjmp(((struct jpeg_failure *)info->err)->jump, 1);
}

static int write_jpeg(Writer *w, const Dib *d, FILE *f)
{
    struct jpeg_compress_struct c;
    struct jpeg_failure err;
    int channels = d->bpp <= 8 ? 1 : 3;
    uint8_t *volatile line = malloc((size_t)d->width * 3);
    c.err = jpeg_std_error(&err.mgr);
    err.mgr.error_exit = jpeg_fail;
    if (line == NULL || setjmp(err.jump))
    {
        jpeg_destroy_compress(&c);
        free(line);
        return 0;
    }
    jpeg_create_compress(&c);
    jpeg_stdio_dest(&c, f);
    c.image_width = (JDIMENSION)d->width;
    c.image_height = (JDIMENSION)d->height;
    c.input_components = channels;
    c.in_color_space = channels == 1 ? JCS_GRAYSCALE : JCS_RGB;
    jpeg_set_defaults(&c);
    jpeg_set_quality(&c, w->quality, TRUE);
    c.density_unit = 1;
    c.X_density = (UINT16)(d->dpiX + 0.5);
    c.Y_density = (UINT16)(d->dpiY + 0.5);
    jpeg_start_compress(&c, TRUE);
    for (int y = 0; y < d->height; y++)
    {
        JSAMPROW row = line;
        expand_row(d, y, line, channels);
        jpeg_write_scanlines(&c, &row, 1);
    }
    jpeg_finish_compress(&c);
    jpeg_destroy_compress(&c);
    free(line);
    return 1;
}

static int write_png(const Dib *d, FILE *f)
{
    png_structp png = png_create_write_struct(PNG_LIBPNG_VER_STRING, NULL, NULL, NULL);
    png_infop info = png ? png_create_info_struct(png) : NULL;
    uint8_t *volatile line = malloc((size_t)d->stride);
    if (info == NULL || line == NULL || setjmp(png_jmpbuf(png)))
    {
        png_destroy_write_struct(&png, &info);
        free(line);
        return 0;
    }
    png_init_io(png, f);
    png_set_IHDR(png, info, (png_uint_32)d->width, (png_uint_32)d->height, d->bpp > 8 ? 8 : d->bpp,
        d->bpp > 8 ? PNG_COLOR_TYPE_RGB : PNG_COLOR_TYPE_GRAY, PNG_INTERLACE_NONE, PNG_COMPRESSION_TYPE_DEFAULT, PNG_FILTER_TYPE_DEFAULT);
    png_set_pHYs(png, info, (png_uint_32)(d->dpiX / 0.0254 + 0.5), (png_uint_32)(d->dpiY / 0.0254 + 0.5), PNG_RESOLUTION_METER);
    png_write_info(png, info);
    if (d->bpp > 8)
        png_set_bgr(png);
    for (int y = 0; y < d->height; y++)
    {
        memcpy(line, dib_row(d, y), d->stride);
        png_write_row(png, line);
    }
    png_write_end(png, info);
    png_destroy_write_struct(&png, &info);
    free(line);
    return 1;
}

void *FIOCreate(int format, void *reserved)
{
    (void)reserved;
    if (format != FMT_TIF && format != FMT_JPG && format != FMT_IPP_PNG)
        return NULL;
    Writer *w = calloc(1, sizeof(Writer));
    if (w != NULL)
    {
        w->format = format;
        w->quality = 75;
    }
    return w;
}

int FIOBeginWriteW(Writer *w, const uint16_t *path)
{
    if (w == NULL || path == NULL || w->path != NULL)
        return 0;
    w->path = unix_path(utf16_to_utf8(path, -1));
    w->pages = 0;
    if (w->format == FMT_TIF)
        w->tiff = TIFFOpen(w->path, "w");
    if (w->path == NULL || (w->format == FMT_TIF && w->tiff == NULL))
    {
        free(w->path);
        w->path = NULL;
        return 0;
    }
    return 1;
}

/* Values: the JPEG quality 0-100, the TIFF compression (FIO_COMPRESSION 0-12; 0 writes
   uncompressed, the others LZW, which is the only other one the program passes). */
int FIOSetValueInt32(Writer *w, int attr, int value)
{
    if (w == NULL)
        return 0;
    switch (attr)
    {
        case ATTR_JPEG_QUANT:
            w->quality = value < 1 ? 1 : (value > 100 ? 100 : value);
            return value >= 0 && value <= 100;
        case ATTR_TIFF_COMPRESS:
            w->compression = value;
            return value >= 0 && value <= 12;
        default:
            return 0;
    }
}

int FIODoWrite(Writer *w, const uint8_t *dib)
{
    Dib d;
    if (w == NULL || w->path == NULL || dib == NULL || !read_dib(dib, &d))
        return 0;
    if (w->format == FMT_TIF)
        return write_tiff_page(w, &d) && ++w->pages;
    if (w->pages > 0)
        return 0; /* JPEG and PNG hold one page */
    FILE *f = fopen(w->path, "wb");
    if (f == NULL)
        return 0;
    int ok = w->format == FMT_IPP_PNG ? write_png(&d, f) : write_jpeg(w, &d, f);
    ok = (fclose(f) == 0) && ok;
    if (!ok)
        remove(w->path);
    return ok && ++w->pages;
}

int FIOEndWrite(Writer *w)
{
    if (w == NULL || w->path == NULL)
        return 0;
    if (w->tiff != NULL)
        TIFFClose(w->tiff);
    w->tiff = NULL;
    free(w->path);
    w->path = NULL;
    return w->pages > 0;
}

int FIORelease(Writer *w)
{
    if (w == NULL)
        return 0;
    if (w->path != NULL)
        FIOEndWrite(w);
    free(w);
    return 1;
}
