namespace DCTFWebFilesRename;

static class Program
{
    /// <summary>
    ///  The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
        // To customize application configuration such as set high DPI settings or default font,
        // see https://aka.ms/applicationconfiguration.
        ApplicationConfiguration.Initialize();
        // The folder dialog opens from Form1's Load handler before the window appears.
        Application.Run(new Form1());
    }
}
