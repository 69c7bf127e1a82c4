// Replacement for the UniClipboard plug-in: hands the text on to the TextCopy package (xsel on Linux).
public static class UniClipboard
{
    public static void SetText(string str)
    {
        TextCopy.ClipboardService.SetText(str);
    }
}
