/*
 * Tests Form1 from start to finish. Each test makes a fresh temporary folder the current directory
 * and writes caminho.cfg there. It then shows the form while a timer clicks the accept button of
 * any dialog the form opens. The processing tests create zip files, build a Firebird database by
 * piping SQL to isql-fb, click the form's button and compare the zip names left in the folder. The
 * other tests call the path parser and the name cleaner directly.
 */
using DCTFWebFilesRename;

// Mono's Windows Forms is not thread-safe.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Form1Tests : IDisposable
{
    // Each test works in a folder of its own, where Form1 also keeps caminho.cfg. Its name has an
    // 'x', which Form1 must not take for the one in "xmldctf".
    private readonly string pasta = Path.Combine(Path.GetTempPath(), "Exports" + Guid.NewGuid().ToString("N"));

    public Form1Tests()
    {
        Directory.CreateDirectory(pasta);
        // The relative "caminho.cfg" that each test writes lands in this folder only because the
        // current directory is switched here first.
        Environment.CurrentDirectory = pasta;
    }

    public void Dispose()
    {
        // Leaves the folder before the recursive delete, so the process is not standing in the
        // folder it removes.
        Environment.CurrentDirectory = Path.GetTempPath();
        Directory.Delete(pasta, true);
    }

    // Accepts each modal dialog, the folder dialog or a message box, once it is open.
    private static System.Windows.Forms.Timer AceitarDialogos()
    {
        // A Windows Forms timer ticks through the message loop, so it still fires while a modal
        // dialog runs its own loop.
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            // Any visible open form other than Form1 is taken for the dialog. A dialog without an
            // AcceptButton stays open.
            Form dialogo = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is not Form1 && f.Visible);
            (dialogo?.AcceptButton as IButtonControl)?.PerformClick();
        };
        timer.Start();
        return timer;
    }

    [Fact]
    public void StartOpensTheSavedFolderAndShowsIt()
    {
        string zips = Directory.CreateDirectory(Path.Combine(pasta, "zips")).FullName;
        // The database path uses the host|port|file form. The final assertion requires that Form1
        // leaves the file unchanged when the saved folder exists.
        string cfg = $"caminhoInicial={zips}\ncaminhoBancoDados=localhost|3050|/bd/X.FDB";
        File.WriteAllText("caminho.cfg", cfg);

        using (AceitarDialogos())
        using (var form = new Form1())
        {
            form.Show();
            Assert.Equal("Caminho Selecionado: " + zips, form.status.Text);
            Assert.Equal("localhost|3050|/bd/X.FDB", form.caminhoBD.Text);
        }
        Assert.Equal(cfg, File.ReadAllText("caminho.cfg"));
    }

    // Makes a database from stubs/empresas.sql, as the README does, with the given rows.
    private static string CriarBanco(string linhas)
    {
        string banco = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".fdb");
        string sql = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "empresas.sql");
        var isql = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("isql-fb", "-q -user SYSDBA -password masterkey")
        {
            UseShellExecute = false,
            RedirectStandardInput = true
        });
        // UTF8Encoding(false) writes no byte-order mark ahead of CREATE DATABASE. Disposing the
        // writer closes standard input, which lets isql-fb finish.
        using (var entrada = new StreamWriter(isql.StandardInput.BaseStream, new System.Text.UTF8Encoding(false)))
        {
            entrada.Write($"CREATE DATABASE 'localhost:{banco}';\nINPUT '{sql}';\n{linhas}\nCOMMIT;");
        }
        isql.WaitForExit();
        // A nonzero exit code means the script failed, so the test stops before Form1 runs.
        Assert.Equal(0, isql.ExitCode);
        return banco;
    }

    // Starts the form on this test's folder and clicks Processar.
    private void Processar(string caminhoBancoDados, bool manterArquivoOriginal)
    {
        File.WriteAllText("caminho.cfg", $"caminhoInicial={pasta}\ncaminhoBancoDados={caminhoBancoDados}");
        using (AceitarDialogos())
        using (var form = new Form1())
        {
            form.Show();
            form.manterArquivoOriginal.Checked = manterArquivoOriginal;
            // Single throws if the form ever holds more than one Button.
            form.Controls.OfType<Button>().Single().PerformClick();
        }
        // Takes the quit that Form1's Application.Exit posted, lest it end the next test's dialog.
        Application.DoEvents();
    }

    private string[] Zips(params string[] nomes)
    {
        foreach (string nome in nomes)
            File.WriteAllText(Path.Combine(pasta, nome), nome);
        return nomes;
    }

    /// <summary>
    /// The names are sorted so each assertion can list its expected names in a fixed order.
    /// </summary>
    private string[] Arquivos() => Directory.GetFiles(pasta, "*.zip").Select(Path.GetFileName).OrderBy(n => n).ToArray();

    private const string Empresa = "INSERT INTO TABEMPRESAS VALUES (1); " +
        "INSERT INTO TABFILIAL (CODIGO, CODIGOEMPRESA, NOME, CNPJ) VALUES (1, 1, 'São João & Cia. Ltda', '12345678000190');";

    [Fact]
    public void ProcessarRenamesEachFileByItsCompany()
    {
        Zips("12345678000190xmldctf202401.zip", "99999999000199xmldctf202402.zip");
        Processar("localhost|3050|" + CriarBanco(Empresa), false);
        // "São João & Cia. Ltda" cleans to "Sao Joao _ Cia_ Ltda", and its spaces become
        // underscores, giving "Sao_Joao___Cia__Ltda". The "xml" is dropped and "dctf202401.zip" is
        // kept. The second CNPJ has no row, so its file gets NAO_ENCONTRADO.
        Assert.Equal(new[] { "12345678000190_Sao_Joao___Cia__Ltda_dctf202401.zip", "99999999000199_NAO_ENCONTRADO_dctf202402.zip" }, Arquivos());
    }

    [Fact]
    public void ProcessarKeepsTheOriginalsWhenTicked()
    {
        string[] originais = Zips("12345678000190xmldctf202401.zip");
        Processar("localhost|3050|" + CriarBanco(Empresa), true);
        Assert.Equal(new[] { "12345678000190_Sao_Joao___Cia__Ltda_dctf202401.zip", originais[0] }, Arquivos());
    }

    [Fact]
    public void ProcessarLeavesTheFilesWhenTheDatabaseCannotBeReached()
    {
        string[] originais = Zips("12345678000190xmldctf202401.zip", "99999999000199xmldctf202402.zip");
        // nenhum.fdb does not exist, so the connection fails and both files must keep their names.
        Processar("localhost|3050|" + Path.Combine(pasta, "nenhum.fdb"), false);
        Assert.Equal(originais, Arquivos());
    }

    [Fact]
    public void ConexaoBancoDadosReadsEachPathForm()
    {
        // Each tuple holds a path and its expected server, port and file. A missing or empty port
        // expects 3050. The drive letter's colon is never taken as the separator, and '-' may
        // precede a Unix path.
        var formas = new[]
        {
            (@"srv/3051|C:\bd\X.FDB", "srv", "3051", @"C:\bd\X.FDB"),
            (@"srv||C:\bd\X.FDB", "srv", "3050", @"C:\bd\X.FDB"),
            (@"localhost/3055:c:\bd\X.FDB", "localhost", "3055", @"c:\bd\X.FDB"),
            (@"meu-servidor/3054:C:\bd\X.FDB", "meu-servidor", "3054", @"C:\bd\X.FDB"),
            (@"srv/3052-C:\bd\X.FDB", "srv", "3052", @"C:\bd\X.FDB"),
            (@"srv-C:\bd\X.FDB", "srv", "3050", @"C:\bd\X.FDB"),
            ("srv/3053-/var/db/X.FDB", "srv", "3053", "/var/db/X.FDB"),
        };
        foreach (var (caminho, servidor, porta, arquivo) in formas)
        {
            var form = new Form1();
            form.conexaoBancoDados(caminho);
            Assert.Contains($"Database={arquivo};DataSource={servidor};Port={porta};", form.Connection.ConnectionString);
        }
    }

    [Fact]
    public void SubstituirAcentosECaracteresEspeciais()
    {
        // Accents are stripped, '&', '.' and '/' become '_', and spaces and digits are kept. A
        // null input returns null.
        Assert.Equal("Sao Joao _ Cia_ 12", Form1.SubstituirAcentosECaracteresEspeciais("São João & Cia. 12"));
        Assert.Equal("ACAO_COMERCIO", Form1.SubstituirAcentosECaracteresEspeciais("AÇÃO/COMÉRCIO"));
        Assert.Null(Form1.SubstituirAcentosECaracteresEspeciais(null));
        Assert.Equal("", Form1.SubstituirAcentosECaracteresEspeciais(""));
    }
}
