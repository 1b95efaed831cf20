/* 代替品：user32.dll 的 FindWindow。这里没有 Word 窗口，所以找不到任何窗口，返回 0。 */
void *FindWindow(const char *lpClassName, const char *lpWindowName) { return 0; }
