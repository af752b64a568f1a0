/* Stand-in for Windows' wininet.dll, built as libwininet.so where the OS is not Windows:
 * only InternetGetConnectedState, which answers connected. */
int InternetGetConnectedState(int *description, int reserved)
{
    (void)reserved;
    if (description)
        *description = 0;
    return 1;
}
