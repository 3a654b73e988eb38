/* Helpers shared by the stand-in libraries in this folder: UTF-16 (Windows wide strings, as
   Mono marshals CharSet.Unicode strings) to UTF-8, and Windows paths to Unix paths. */
#ifndef GARTAVAN_NATIVE_COMMON_H
#define GARTAVAN_NATIVE_COMMON_H

#include <stdint.h>
#include <stdlib.h>
#include <string.h>

/* Converts n UTF-16 units (n < 0: up to the terminating 0) to a new UTF-8 string. */
static inline char *utf16_to_utf8(const uint16_t *s, long n)
{
    if (s == NULL)
        return NULL;
    if (n < 0)
        for (n = 0; s[n] != 0; n++)
            ;
    char *out = malloc((size_t)n * 3 + 1);
    if (out == NULL)
        return NULL;
    char *p = out;
    for (long i = 0; i < n; i++)
    {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        else if (c >= 0xD800 && c < 0xE000)
            c = 0xFFFD;
        if (c < 0x80)
            *p++ = (char)c;
        else if (c < 0x800)
        {
            *p++ = (char)(0xC0 | (c >> 6));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            *p++ = (char)(0xE0 | (c >> 12));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            *p++ = (char)(0xF0 | (c >> 18));
            *p++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return out;
}

/* The program builds paths with backslashes; turns them into slashes in place. */
static inline char *unix_path(char *path)
{
    for (char *p = path; p != NULL && *p != 0; p++)
        if (*p == '\\')
            *p = '/';
    return path;
}

#endif
