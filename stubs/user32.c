/* Stand-in for the one function of Windows' user32.dll that MaximizeClass calls. The window
 * manager belongs to the host, and there is no host window on this machine to change, so it
 * only prints its arguments to standard error. Mono finds it as libuser32.so beside
 * FlashbackDLL.dll for DllImport("user32.dll"). */
#include <stdio.h>
#include <stdint.h>

int ShowWindow(intptr_t hWnd, int nCmdShow)
{
    fprintf(stderr, "ShowWindow(hWnd=%ld, nCmdShow=%d)\n", (long)hWnd, nCmdShow);
    return 0;
}
