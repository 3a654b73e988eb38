/* Stand-in for Simple MAPI's MAPISendMail (mapi32), the Windows way to hand a message to the
   user's mail client. It writes the message (subject, body, each attachment in base64 with
   its file name) as an unsent .eml draft, which mail clients open, into the folder
   named by GARTAVAN_MAIL_DIR (default $HOME/GartaVanMail), named by the time. Built as
   libmapi32.so; strings are UTF-8 (ANSI marshalling), structures have the Windows x64 layout. */
#include <errno.h>
#include <fcntl.h>
#include <stdio.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>
#include "common.h"

typedef struct
{
    uint32_t ulReserved, flFlags, nPosition;
    char *lpszPathName, *lpszFileName;
    void *lpFileType;
} MapiFileDesc;

typedef struct
{
    uint32_t ulReserved;
    char *lpszSubject, *lpszNoteText, *lpszMessageType, *lpszDateReceived, *lpszConversationID;
    uint32_t flFlags;
    void *lpOriginator; /* with nRecipCount and lpRecips: unset by the program, kept for the layout */
    uint32_t nRecipCount;
    void *lpRecips;
    uint32_t nFileCount;
    MapiFileDesc *lpFiles;
} MapiMessage;

enum { SUCCESS_SUCCESS = 0, MAPI_E_FAILURE = 2, MAPI_E_ATTACHMENT_NOT_FOUND = 11 };

static const char base64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

static void put_base64(FILE *out, const uint8_t *data, size_t len, int wrap)
{
    for (size_t i = 0; i < len; i += 3)
    {
        uint32_t v = (uint32_t)data[i] << 16 | (i + 1 < len ? data[i + 1] << 8 : 0) | (i + 2 < len ? data[i + 2] : 0);
        fputc(base64[v >> 18], out);
        fputc(base64[(v >> 12) & 63], out);
        fputc(i + 1 < len ? base64[(v >> 6) & 63] : '=', out);
        fputc(i + 2 < len ? base64[v & 63] : '=', out);
        if (wrap && (i / 3 + 1) % 19 == 0 && i + 3 < len)
            fputs("\r\n", out);
    }
}

/* A header word: as is when ASCII, else RFC 2047 UTF-8 base64. */
static void put_word(FILE *out, const char *s)
{
    for (const char *p = s; *p != 0; p++)
        if ((unsigned char)*p >= 0x80)
        {
            fputs("=?UTF-8?B?", out);
            put_base64(out, (const uint8_t *)s, strlen(s), 0);
            fputs("?=", out);
            return;
        }
    fputs(s, out);
}

static const char *content_type(const char *name)
{
    static const char *types[][2] = {
        { ".pdf", "application/pdf" }, { ".tif", "image/tiff" }, { ".jpg", "image/jpeg" }, { ".bmp", "image/bmp" } };
    const char *dot = strrchr(name, '.');
    for (size_t i = 0; dot != NULL && i < sizeof types / sizeof types[0]; i++)
        if (strcasecmp(dot, types[i][0]) == 0)
            return types[i][1];
    return "application/octet-stream";
}

static int put_attachment(FILE *out, const MapiFileDesc *file, const char *boundary)
{
    char *path = unix_path(strdup(file->lpszPathName));
    FILE *in = path != NULL ? fopen(path, "rb") : NULL;
    if (in == NULL)
    {
        free(path);
        return 0;
    }
    const char *name = file->lpszFileName;
    fprintf(out, "--%s\r\nContent-Type: %s\r\nContent-Transfer-Encoding: base64\r\nContent-Disposition: attachment; filename=\"",
        boundary, content_type(name));
    put_word(out, name);
    fputs("\"\r\n\r\n", out);
    uint8_t buf[57 * 64];
    size_t got;
    while ((got = fread(buf, 1, sizeof buf, in)) > 0)
    {
        put_base64(out, buf, got, 1);
        fputs("\r\n", out);
    }
    fclose(in);
    free(path);
    return 1;
}

/* Opens a new file <dir>/<yyyyMMdd-HHmmss-mmm>[-n].eml. */
static FILE *create_mail_file(char *name, size_t size)
{
    const char *dir = getenv("GARTAVAN_MAIL_DIR"), *home = getenv("HOME");
    char folder[3072];
    snprintf(folder, sizeof folder, "%s", dir != NULL && *dir != 0 ? dir : "");
    if (folder[0] == 0)
        snprintf(folder, sizeof folder, "%s/GartaVanMail", home != NULL ? home : ".");
    for (char *p = folder + 1; *p != 0; p++)
        if (*p == '/')
        {
            *p = 0;
            mkdir(folder, 0755);
            *p = '/';
        }
    mkdir(folder, 0755);
    struct timeval tv;
    gettimeofday(&tv, NULL);
    char stamp[32];
    strftime(stamp, sizeof stamp, "%Y%m%d-%H%M%S", localtime(&tv.tv_sec));
    for (int n = 0; n < 1000; n++)
    {
        snprintf(name, size, n == 0 ? "%s/%s-%03ld.eml" : "%s/%s-%03ld-%d.eml", folder, stamp, (long)tv.tv_usec / 1000, n);
        int fd = open(name, O_WRONLY | O_CREAT | O_EXCL, 0644);
        if (fd >= 0)
            return fdopen(fd, "wb");
        if (errno != EEXIST)
            return NULL;
    }
    return NULL;
}

uint32_t MAPISendMail(uintptr_t session, uintptr_t uiParam, const MapiMessage *m, uint32_t flags, uint32_t reserved)
{
    (void)session;
    (void)uiParam;
    (void)flags;
    (void)reserved;
    char name[4096], boundary[64], date[64];
    FILE *out = m != NULL ? create_mail_file(name, sizeof name) : NULL;
    if (out == NULL)
        return MAPI_E_FAILURE;
    time_t now = time(NULL);
    strftime(date, sizeof date, "%a, %d %b %Y %H:%M:%S %z", localtime(&now));
    snprintf(boundary, sizeof boundary, "=_GartaVan_%ld_%d", (long)now, (int)getpid());
    fprintf(out, "X-Unsent: 1\r\nDate: %s\r\n", date);
    fputs("Subject: ", out);
    put_word(out, m->lpszSubject != NULL ? m->lpszSubject : "");
    fprintf(out, "\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"%s\"\r\n\r\n", boundary);
    fprintf(out, "--%s\r\nContent-Type: text/plain; charset=UTF-8\r\nContent-Transfer-Encoding: base64\r\n\r\n", boundary);
    const char *body = m->lpszNoteText != NULL ? m->lpszNoteText : "";
    put_base64(out, (const uint8_t *)body, strlen(body), 1);
    fputs("\r\n", out);
    int ok = 1;
    for (uint32_t i = 0; ok && i < m->nFileCount; i++)
        ok = put_attachment(out, &m->lpFiles[i], boundary);
    fprintf(out, "--%s--\r\n", boundary);
    ok = (fclose(out) == 0) && ok;
    if (!ok)
    {
        remove(name);
        return MAPI_E_ATTACHMENT_NOT_FOUND;
    }
    return SUCCESS_SUCCESS;
}
