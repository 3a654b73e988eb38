/* Stand-in for the vendor's read-aloud dialog MIITTS.dll (entry MII_TTSAPP_Dlg). There is no
   dialog: the text file is spoken with espeak-ng before the call returns (the caller deletes
   the file right after), whether or not autoPlay is set, since no Play button exists here.
   When GARTAVAN_TTS_WAV names a file the speech is written there instead. Built as
   libMIITTS.so; the path is a UTF-8 string (the import's default CharSet). Returns non-zero
   when the file was spoken. */
#include <errno.h>
#include <spawn.h>
#include <stdio.h>
#include <sys/wait.h>
#include <unistd.h>
#include "common.h"

extern char **environ;

/* Reads the text (UTF-16LE with a BOM, as the OCR text export writes it) into a temporary
   UTF-8 file. */
static int copy_as_utf8(const char *path, char *tempPath)
{
    FILE *f = fopen(path, "rb");
    if (f == NULL)
        return 0;
    fseek(f, 0, SEEK_END);
    long len = ftell(f);
    fseek(f, 0, SEEK_SET);
    uint8_t *buf = malloc((size_t)len + 2);
    int ok = buf != NULL && fread(buf, 1, (size_t)len, f) == (size_t)len;
    fclose(f);
    char *text = ok && len >= 2 ? utf16_to_utf8((uint16_t *)(buf + 2), (len - 2) / 2) : NULL;
    free(buf);
    int fd = text != NULL ? mkstemp(tempPath) : -1;
    ok = fd >= 0 && write(fd, text, strlen(text)) == (ssize_t)strlen(text);
    if (fd >= 0)
        close(fd);
    free(text);
    return ok;
}

void *MII_TTSAPP_Dlg(uint32_t key, int autoPlay, const char *path)
{
    (void)key;
    (void)autoPlay;
    if (path == NULL)
        return NULL;
    char *file = unix_path(strdup(path));
    const char *tmp = getenv("TMPDIR");
    char tempPath[4096];
    snprintf(tempPath, sizeof tempPath, "%s/gartavan-tts-XXXXXX", tmp != NULL && *tmp != 0 ? tmp : "/tmp");
    int ok = file != NULL && copy_as_utf8(file, tempPath);
    free(file);
    if (!ok)
        return NULL;
    const char *wav = getenv("GARTAVAN_TTS_WAV");
    char *argsPlay[] = { "espeak-ng", "-f", tempPath, NULL };
    char *argsWav[] = { "espeak-ng", "-w", (char *)wav, "-f", tempPath, NULL };
    pid_t pid;
    int status = -1;
    ok = posix_spawnp(&pid, "espeak-ng", NULL, NULL, wav != NULL && *wav != 0 ? argsWav : argsPlay, environ) == 0;
    if (ok)
    {
        pid_t done;
        while ((done = waitpid(pid, &status, 0)) < 0 && errno == EINTR)
            ;
        /* The runtime may have reaped the child itself; it has ended either way. */
        ok = done < 0 || (WIFEXITED(status) && WEXITSTATUS(status) == 0);
    }
    unlink(tempPath);
    return ok ? (void *)1 : NULL;
}
