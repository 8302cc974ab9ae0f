/* Stand-in for Windows' user32, which these machines lack: SetFocus alone. It keeps the
   handle of the window that has the focus and returns the one that had it before. */
static void *focus;

void *SetFocus(void *hwnd)
{
    void *previous = focus;
    focus = hwnd;
    return previous;
}
