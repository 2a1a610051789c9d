/* Stand-in of WinINet's cookie store (wininet.dll), not part of the program.
 * InternetGetCookieEx reads the store from the text file named by the environment variable
 * WININET_COOKIES, one "URL<TAB>cookie" line each, and answers from the first line whose URL
 * begins the asked URL. Errors are left in errno, where Mono's SetLastError finds them.
 * Build: cc -shared -fPIC -o stubs/libwininet.so stubs/wininet.c */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259

int InternetGetCookieEx(const char *url, const char *name, char *data, unsigned *size, unsigned flags, void *reserved)
{
    const char *path = getenv("WININET_COOKIES");
    FILE *store = path ? fopen(path, "r") : NULL;
    char line[4096];
    while (store && fgets(line, sizeof line, store))
    {
        char *tab = strchr(line, '\t');
        if (!tab || strncmp(url, line, tab - line) != 0)
            continue;
        fclose(store);
        char *cookie = tab + 1;
        unsigned length = strcspn(cookie, "\r\n");
        cookie[length] = '\0';
        /* A null data asks only for the size; a buffer must hold the cookie and its terminator. */
        if (data && *size <= length)
        {
            *size = length;
            errno = ERROR_INSUFFICIENT_BUFFER;
            return 0;
        }
        if (data)
            memcpy(data, cookie, length + 1);
        *size = length;
        return 1;
    }
    if (store)
        fclose(store);
    errno = ERROR_NO_MORE_ITEMS;
    return 0;
}
