using DCTFWebFilesRename;

// Mono's Windows Forms is not thread-safe.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Form1Tests : IDisposable
{
    // Each test works in a folder of its own, where Form1 also keeps caminho.cfg. The path has no
    // 'x', since Form1 takes the first 'x' in a file's path for the one in "xmldctf".
    private readonly string pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public Form1Tests()
    {
        Directory.CreateDirectory(pasta);
        Environment.CurrentDirectory = pasta;
    }

    public void Dispose()
    {
        Environment.CurrentDirectory = Path.GetTempPath();
        Directory.Delete(pasta, true);
    }

    // Accepts each modal dialog, the folder dialog or a message box, once it is open.
    private static System.Windows.Forms.Timer AceitarDialogos()
    {
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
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
        string cfg = $"caminhoInicial={zips}\ncaminhoBancoDados=localhost|3050|/bd/X.FDB";
        File.WriteAllText("caminho.cfg", cfg);

        using (AceitarDialogos())
        using (var form = new Form1())
        {
            form.Show();
            Assert.Equal("Caminho Selecionado: " + zips, form.staus.Text);
            Assert.Equal("localhost|3050|/bd/X.FDB", form.caminhoBD.Text);
        }
        Assert.Equal(cfg, File.ReadAllText("caminho.cfg"));
    }

    [Fact]
    public void SubstituirAcentosECaracteresEspeciais()
    {
        Assert.Equal("Sao Joao _ Cia_ 12", Form1.SubstituirAcentosECaracteresEspeciais("São João & Cia. 12"));
        Assert.Equal("ACAO_COMERCIO", Form1.SubstituirAcentosECaracteresEspeciais("AÇÃO/COMÉRCIO"));
        Assert.Null(Form1.SubstituirAcentosECaracteresEspeciais(null));
        Assert.Equal("", Form1.SubstituirAcentosECaracteresEspeciais(""));
    }
}
