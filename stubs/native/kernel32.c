/* Stand-in for the Windows kernel32 functions the program imports: GetPrivateProfileInt
   (reads the INI file) and GetTickCount. Built as libkernel32.so, which Mono loads for
   DllImport("kernel32"). Strings are UTF-16 (CharSet.Unicode, so Mono binds the W name). */
#include <ctype.h>
#include <stdio.h>
#include <strings.h>
#include <time.h>
#include "common.h"

static char *trim(char *s)
{
    while (isspace((unsigned char)*s))
        s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = 0;
    return s;
}

/* Reads the whole file as UTF-8; a UTF-16LE file (with BOM) is converted. */
static char *read_text(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (f == NULL)
        return NULL;
    size_t cap = 4096, len = 0, got;
    char *buf = malloc(cap + 2);
    while (buf != NULL && (got = fread(buf + len, 1, cap - len, f)) > 0)
    {
        len += got;
        if (len == cap)
        {
            char *grown = realloc(buf, (cap *= 2) + 2);
            if (grown == NULL)
                free(buf);
            buf = grown;
        }
    }
    fclose(f);
    if (buf == NULL)
        return NULL;
    buf[len] = buf[len + 1] = 0;
    if (len >= 2 && (unsigned char)buf[0] == 0xFF && (unsigned char)buf[1] == 0xFE)
    {
        char *text = utf16_to_utf8((const uint16_t *)(buf + 2), (long)(len - 2) / 2);
        free(buf);
        return text;
    }
    if (len >= 3 && memcmp(buf, "\xEF\xBB\xBF", 3) == 0)
        memmove(buf, buf + 3, len - 2);
    return buf;
}

/* Windows semantics: the key's value read as a decimal number (0 when it does not start with
   one, 0 when negative), or def when the file, section or key is missing. */
static int profile_int(const char *section, const char *key, int def, char *file)
{
    char *text = read_text(unix_path(file));
    if (text == NULL)
        return def;
    int result = def, inSection = 0;
    for (char *line = strtok(text, "\r\n"); line != NULL; line = strtok(NULL, "\r\n"))
    {
        char *s = trim(line);
        if (*s == '[')
        {
            char *end = strchr(s, ']');
            if (end != NULL)
                *end = 0;
            inSection = strcasecmp(trim(s + 1), section) == 0;
            continue;
        }
        char *eq = strchr(s, '=');
        if (!inSection || *s == ';' || eq == NULL)
            continue;
        *eq = 0;
        if (strcasecmp(trim(s), key) == 0)
        {
            long v = strtol(trim(eq + 1), NULL, 10);
            result = v < 0 ? 0 : (int)v;
            break;
        }
    }
    free(text);
    return result;
}

int GetPrivateProfileIntW(const uint16_t *section, const uint16_t *key, int def, const uint16_t *file)
{
    char *s = utf16_to_utf8(section, -1), *k = utf16_to_utf8(key, -1), *f = utf16_to_utf8(file, -1);
    int result = (s && k && f) ? profile_int(s, k, def, f) : def;
    free(s);
    free(k);
    free(f);
    return result;
}

/* Milliseconds since the system started (wraps after 49.7 days, as on Windows). */
uint32_t GetTickCount(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_BOOTTIME, &ts);
    return (uint32_t)((uint64_t)ts.tv_sec * 1000 + (uint64_t)ts.tv_nsec / 1000000);
}
