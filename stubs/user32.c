/*
 * Stand-in for Windows' user32.dll under Mono: exports the two calls that the dialogs make, and
 * does nothing. SendMessage sets the list view's header sort arrows on Windows; HideCaret hides
 * the caret of the document-properties text. Built as libuser32.so, where Mono looks for
 * "user32.dll".
 */
#include <stdint.h>

intptr_t SendMessage(void *hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

int HideCaret(void *hwnd)
{
    return 0;
}
