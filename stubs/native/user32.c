/* Stand-in for the Windows user32 functions the program imports: RegisterWindowMessage,
   GetSystemMenu and InsertMenu. Built as libuser32.so (DllImport("user32")), strings UTF-16
   (CharSet.Unicode, so Mono binds the W names). Mono's X11 windows have no system menu, so
   GetSystemMenu hands out a placeholder handle and InsertMenu accepts items for it without
   showing them. */
#include <pthread.h>
#include "common.h"

#define FIRST_MESSAGE 0xC000u
#define MESSAGE_COUNT 0x4000u

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static char *names[MESSAGE_COUNT];

static int same_name(const char *a, const uint16_t *b)
{
    char *s = utf16_to_utf8(b, -1);
    int same = s != NULL && strcmp(a, s) == 0;
    free(s);
    return same;
}

/* The id is FNV-1a of the name (case-insensitive, as window message names are) folded into
   0xC000..0xFFFF, so it is the same in every process. Should two names in one process meet
   at one id, the later one takes the next free id, which keeps ids distinct per process. */
uint32_t RegisterWindowMessageW(const uint16_t *name)
{
    if (name == NULL || name[0] == 0)
        return 0;
    size_t n = 0;
    while (name[n] != 0)
        n++;
    uint16_t *lower = malloc((n + 1) * 2);
    if (lower == NULL)
        return 0;
    uint32_t hash = 2166136261u;
    for (size_t i = 0; i <= n; i++)
    {
        lower[i] = (name[i] >= 'A' && name[i] <= 'Z') ? (uint16_t)(name[i] + 32) : name[i];
        if (i < n)
            hash = ((hash ^ (lower[i] & 0xFF)) * 16777619u ^ (lower[i] >> 8)) * 16777619u;
    }
    uint32_t id = 0;
    pthread_mutex_lock(&lock);
    for (uint32_t i = 0, slot = (hash ^ (hash >> 14)) % MESSAGE_COUNT; i < MESSAGE_COUNT; i++, slot = (slot + 1) % MESSAGE_COUNT)
    {
        if (names[slot] == NULL)
            names[slot] = utf16_to_utf8(lower, -1);
        if (names[slot] != NULL && same_name(names[slot], lower))
        {
            id = FIRST_MESSAGE + slot;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    free(lower);
    return id;
}

#define SYSTEM_MENU ((intptr_t)0x5953u)

/* Windows returns no menu when asked to revert the system menu to its default. */
intptr_t GetSystemMenu(intptr_t hwnd, int revert)
{
    return (hwnd == 0 || revert) ? 0 : SYSTEM_MENU;
}

int InsertMenuW(intptr_t menu, int position, int flags, int id, const uint16_t *text)
{
    (void)position;
    (void)flags;
    (void)id;
    (void)text;
    return menu == SYSTEM_MENU;
}
