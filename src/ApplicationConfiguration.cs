namespace DCTFWebFilesRename;

/// <summary>
/// Nothing generates this class on net48, so it does here what the generated one does there.
/// </summary>
internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
    }
}
