/* Stand-in for DLLs\updater.exe, the game's own updater, which is not part of this DLL.
 * UpdateForm starts it after writing fbupdate.dat to the temp folder; it only prints that
 * file's path and size, then exits. */
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>

int main(void)
{
    const char *tmp = getenv("TMPDIR");
    char path[4096];
    struct stat st;
    snprintf(path, sizeof path, "%s/fbupdate.dat", tmp && *tmp ? tmp : "/tmp");
    if (stat(path, &st) != 0)
    {
        perror(path);
        return 1;
    }
    printf("updater: %s, %lld bytes\n", path, (long long)st.st_size);
    return 0;
}
