/*
 * Stand-in for the two Windows user32.dll calls the program makes when its borderless main window
 * is dragged by the title bar (ReleaseCapture, SendMessage with WM_NCLBUTTONDOWN). Built with gcc
 * into libuser32.so beside the program, where Mono finds it for DllImport("user32.dll"). Under
 * Mono's X11 forms there is no Windows message loop to send to, so both calls accept and do nothing.
 */
#include <stdint.h>

int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(intptr_t hWnd, int Msg, int wParam, int lParam)
{
    return 0;
}
