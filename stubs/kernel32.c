/*
 * Stand-in for Windows' kernel32, which Mono does not have: PlaywrightInstaller calls only
 * AttachConsole. It reports success, since a process here already writes to its parent's terminal.
 * stubs/setup.sh builds it as libkernel32.so, where Mono finds "kernel32".
 */
int AttachConsole(int process_id)
{
    (void) process_id;
    return 1;
}
