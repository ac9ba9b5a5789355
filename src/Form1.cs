/*
 * Renames DCTF zip exports in a chosen folder by adding a company name looked up in a Firebird
 * database. On load, the form reads caminho.cfg, asks for the folder and saves both paths back.
 * The click handler saves the typed database text, builds Connection through conexaoBancoDados,
 * and then handles each matching zip: it queries the company by the digits before the first 'x' in
 * the name, cleans the name with SubstituirAcentosECaracteresEspeciais, and copies or moves the
 * file. caminhoInicial and then Connection must be set before the loop runs.
 */
using System.Globalization;
using System.Text;
using PetaPoco;

namespace DCTFWebFilesRename
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set by conexaoBancoDados on each click and used for the company lookups; it stays null
        /// until then.
        /// </summary>
        public Database Connection { get; set; }

        public string caminhoSelecionado = "";
        public string arquivoCfg = "caminho.cfg";

        /// <summary>
        /// Folder scanned for zips; loaded from the config and replaced by the dialog's choice.
        /// </summary>
        public string caminhoInicial = string.Empty;
        /// <summary>
        /// Only read from the config to fill the text box; the click handler uses the text box
        /// value instead.
        /// </summary>
        public string caminhoBancoDados = string.Empty;
        public string senhaBancoDados = "masterkey";
        /// <summary>
        /// Default port, overwritten by conexaoBancoDados when the typed path names one.
        /// </summary>
        public string porta = "3050";

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // The file is optional, and lines without either prefix are ignored. The relative
                // name resolves against the current working directory.
                if (File.Exists(arquivoCfg))
                {
                    string[] configLines = File.ReadAllLines(arquivoCfg);
                    foreach (string line in configLines)
                    {
                        if (line.StartsWith("caminhoInicial="))
                        {
                            caminhoInicial = line.Substring("caminhoInicial=".Length);
                        }
                        else if (line.StartsWith("caminhoBancoDados="))
                        {
                            caminhoBancoDados = line.Substring("caminhoBancoDados=".Length);
                        }
                    }
                }

                // The dialog opens during Load, before the form is shown.
                using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
                {
                    folderDialog.Description = "Selecione o diretório";
                    folderDialog.ShowNewFolderButton = true;
                    folderDialog.RootFolder = Environment.SpecialFolder.Desktop;

                    if (!string.IsNullOrEmpty(caminhoInicial))
                    {
                        folderDialog.SelectedPath = caminhoInicial;
                    }

                    if (folderDialog.ShowDialog() == DialogResult.OK)
                    {
                        string selectedFolder = folderDialog.SelectedPath;
                        caminhoSelecionado = selectedFolder;
                        // SalvarConfiguracao below rewrites this file in its key=value form once
                        // the folder is accepted.
                        File.WriteAllText(arquivoCfg, caminhoSelecionado);

                        if (string.IsNullOrEmpty(selectedFolder))
                        {
                            MessageBox.Show("Necessário informar um caminho!");
                            Application.Exit();
                        }

                        status.Text = "Caminho Selecionado: " + selectedFolder;
                        // The database path comes only from the config file; the user can edit it
                        // before clicking, and the click handler saves the edited text.
                        caminhoBD.Text = caminhoBancoDados;

                        caminhoInicial = selectedFolder;

                        SalvarConfiguracao(selectedFolder, caminhoBancoDados);

                        Application.DoEvents();
                    }
                    else
                    {
                        MessageBox.Show("Necessário informar um caminho!");
                        Application.Exit();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                Application.Exit();
            }
        }

        /// <summary>
        /// Overwrites the whole config with both keys, in the prefix format that Form1_Load parses.
        /// </summary>
        private void SalvarConfiguracao(string caminhoIni, string caminhoBD)
        {
            string content = $"caminhoInicial={caminhoIni}\n" +
                             $"caminhoBancoDados={caminhoBD}";
            File.WriteAllText(arquivoCfg, content);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Saving first keeps the typed database path even if connecting or processing
                // throws below.
                SalvarConfiguracao(caminhoInicial, caminhoBD.Text);

                conexaoBancoDados(caminhoBD.Text);

                // Only the top level of the folder is searched.
                string[] arquivos = Directory.GetFiles(caminhoInicial, "*xmldctf*.zip");
                if (arquivos.Length == 0)
                {
                    MessageBox.Show("Nenhum arquivo localizado!");
                    Application.Exit();
                    // Application.Exit does not stop this method, so the return keeps the summary
                    // message and the later Exit from running.
                    return;
                }

                int renomeados = 0;
                foreach (var arquivo in arquivos)
                {
                    status.Text = arquivo;
                    // DoEvents lets the label repaint, since the whole loop runs on the UI thread.
                    Application.DoEvents();

                    // Depends on the first 'x' in the file's name being the one in "xmldctf". With
                    // "C:\in\12345678000190xmldctf123.zip", the ID is "12345678000190" and the
                    // suffix is "dctf123.zip".
                    string[] dadosDoNomeArquivo = Path.GetFileName(arquivo).Split('x')[0].Split(Path.DirectorySeparatorChar);
                    // Every "ml" in the text after the first 'x' is removed, not just the leading
                    // one.
                    string dataArquivo = Path.GetFileName(arquivo).Split('x')[1].Replace("ml", "");

                    // GetFileName already dropped the directories, so the separator split returns
                    // one piece, and this is the whole text before the first 'x'.
                    string cnpj = dadosDoNomeArquivo[dadosDoNomeArquivo.Length - 1];


                    // A name beginning with 'x' gives an empty ID; such files are left untouched
                    // and are not counted.
                    if (!string.IsNullOrEmpty(cnpj))
                    {
                        string sqlBuscarDescricaoEmpresa = @"SELECT TE.NOME
                                    FROM
                                        TABEMPRESAS E
                                    INNER JOIN TABFILIAL TE ON
                                        TE.CODIGOEMPRESA = E.CODIGO
                                    LEFT JOIN TABFILAEMPRESA FE ON
                                        FE.CODIGOEMPRESA = TE.CODIGOEMPRESA
                                        AND FE.CODIGOFILIAL = TE.CODIGO
                                    WHERE
                                        TE.cnpj = @0";


                        // The ID is passed as parameter @0; when no row matches, the result is
                        // null and the fixed placeholder is used.
                        var descricaoEmpresa = Connection.SingleOrDefault<string>(sqlBuscarDescricaoEmpresa, cnpj);
                        if (string.IsNullOrEmpty(descricaoEmpresa)) descricaoEmpresa = "NAO_ENCONTRADO";

                        // With "Padaria São João & Cia", this step gives "Padaria Sao Joao _ Cia",
                        // and the next one gives "Padaria_Sao_Joao___Cia".
                        descricaoEmpresa=SubstituirAcentosECaracteresEspeciais(descricaoEmpresa);
                        
                        descricaoEmpresa = descricaoEmpresa.Replace(" ", "_");

                        // For the earlier example file, this gives
                        // "12345678000190_Padaria_Sao_Joao___Cia_dctf123.zip" in the same folder.
                        string novoNome = Path.Combine(caminhoInicial, cnpj + "_"+descricaoEmpresa+ "_" + dataArquivo);

                        // The count rises before the copy or move; if that throws, the catch shows
                        // the exception and no summary appears.
                        renomeados = renomeados + 1;


                        if (manterArquivoOriginal.Checked)
                        {
                            // Overwrite is allowed, so a file with the same new name left by an
                            // earlier run is replaced.
                            File.Copy(arquivo, novoNome, true);
                        }
                        else
                        {
                            // File.Move refuses an existing target, so any earlier result is
                            // deleted first; File.Delete does nothing when the target is absent.
                            File.Delete(novoNome);
                            File.Move(arquivo, novoNome);
                        }
                        Thread.Sleep(50);
                    }
                }

                // The second number counts every matched zip, including ones skipped for an empty
                // ID.
                MessageBox.Show($"Processo concluido com {renomeados} renomeados de {arquivos.Length}!");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            // Reached after the summary or an error message, so one click processes the folder
            // once and closes the program.
            Application.Exit();
        }


        /// <summary>
        /// Parses the typed text into host, port and database file, then replaces Connection. Any
        /// part it cannot find keeps its default: localhost, the fixed D: path, or the current
        /// value of the porta field.
        /// </summary>
        public void conexaoBancoDados(string caminhoBD)
        {
            String dataSource = "localhost";
            String database = @"D:\BD\CYTANO_LOCAL.FDB";
            string[] result = new string[0];

            // Pipe form: "srv/3051|C:\bd\X.FDB" gives host srv, port 3051 and database
            // C:\bd\X.FDB. An empty port becomes 3050.
            if (caminhoBD.Contains("|"))
            {
                var resultado = caminhoBD.Split('|');
                if (resultado.Length == 2)
                {
                    var novoResultado = resultado[0].Split('/');
                    dataSource = novoResultado[0];

                    if (novoResultado.Length == 2)
                    {
                        porta = string.IsNullOrEmpty(novoResultado[1]) ? "3050" : novoResultado[1];
                    }
                    else
                    {
                        porta = "3050";
                    }

                    database = resultado[1];
                }
                else
                {
                    // Reached with three or more pieces, since text containing '|' always splits
                    // into at least two. "srv|3051|C:\bd\X.FDB" is taken in order, and pieces
                    // after the third are ignored.
                    dataSource = resultado[0];
                    porta = string.IsNullOrEmpty(resultado[1]) ? "3050" : resultado[1];
                    database = resultado[2];
                }
            }
            else
            {
                var banco = caminhoBD.Split('-');
                var aux = caminhoBD.Split('/');
                if (aux.Length > 1)
                {
                    dataSource = aux[0];
                    // The port is the text between the first '/' and the first '-' or ':' after
                    // it. For the label's form "localhost/3055:c:\bd\X.FDB", it is 3055.
                    if (aux[1].Contains(":"))
                    {
                        if (aux[1].Contains("-"))
                        {
                            var aux2 = aux[1].Split('-');
                            porta = aux2[0];
                        }
                        else
                        {
                            var aux2 = aux[1].Split(':');
                            porta = aux2[0];
                        }
                    }

                    // Three or more slashes, as in "srv/3051-/data/bd/X.FDB": everything after the
                    // first '-' is the database /data/bd/X.FDB, and the part before it splits into
                    // host srv and port 3051.
                    if (aux.Length > 3)
                    {
                        dataSource = banco[0];
                        if (banco.Length == 1)
                        {
                            database = banco[0];
                        }
                        else
                        {
                            database = banco[1];
                            if (banco.Length > 2)
                            {
                                database = string.Join("-", banco.Skip(1));
                            }
                        }

                        result = dataSource.Split('/');
                        if (result.Length > 1)
                        {
                            dataSource = result[0];
                            porta = result[1];
                        }
                    }
                    else if (aux[0].Contains('-') && !aux[1].Contains(':'))
                    {
                        database = aux[0].Split('-')[0];
                    }
                    else if (aux[1].Contains('-'))
                    {
                        // With "srv/3051-C:\X.FDB" this gives C:\X.FDB; only the text up to a
                        // second '-' is kept.
                        database = aux[1].Split('-')[1];
                    }
                    else
                    {
                        // Everything after the port's ':' is rejoined so the drive colon survives:
                        // "3055:c:\bd\X.FDB" yields c:\bd\X.FDB.
                        var aux2 = aux[1].Split(':');
                        database = string.Join(":", aux2.Skip(1));
                    }

                    // If the steps above left the host empty, the text before the first '/' is
                    // used instead.
                    if (dataSource.Length == 0)
                    {
                        dataSource = aux[0];
                    }
                }
                else
                {
                    // No slash: "srv-C:\bd\X.FDB" gives host srv and database C:\bd\X.FDB, with
                    // later '-' pieces rejoined. Text without any '-' is used as both host and
                    // database, and the port is unchanged.
                    dataSource = banco[0];
                    if (banco.Length == 1)
                    {
                        database = banco[0];
                    }
                    else
                    {
                        database = banco[1];
                        if (banco.Length > 2)
                        {
                            database = string.Join("-", banco.Skip(1));
                        }
                    }

                    result = dataSource.Split('/');
                    if (result.Length > 1)
                    {
                        dataSource = result[0];
                        porta = result[1];
                    }
                }
            }

            // Each Trim strips only its own character from both ends, in order, so a leftover such
            // as "3051-" becomes 3051. The login is SYSDBA with senhaBancoDados.
            string conectar = $"User=SYSDBA;Password={senhaBancoDados};Database={database};DataSource={dataSource.Trim('-').Trim(':').Trim('|')};Port={porta.Trim('-').Trim(':').Trim('|')};Dialect=3;Charset=NONE;Role=;Connection lifetime=15;Pooling=true;MinPoolSize=0;MaxPoolSize=50;Packet Size=8192;ServerType=0;";
            // PetaPoco selects the Firebird ADO.NET provider by this invariant name.
            Connection = new Database(conectar, "FirebirdSql.Data.FirebirdClient");
        }
        



        /// <summary>
        /// Returns null or empty input unchanged. With the default replacement, "Café &amp; Cia."
        /// becomes "Cafe _ Cia_".
        /// </summary>
        public static string SubstituirAcentosECaracteresEspeciais(string texto, char substituirPor = '_')
        {
            if (string.IsNullOrEmpty(texto))
                return texto;

            // FormD splits a letter such as 'é' into 'e' plus a combining accent, which the loop
            // then drops as a NonSpacingMark.
            string textoNormalizado = texto.Normalize(NormalizationForm.FormD);

            StringBuilder builder = new StringBuilder();

            foreach (char c in textoNormalizado)
            {
                UnicodeCategory categoria = CharUnicodeInfo.GetUnicodeCategory(c);

                if (categoria == UnicodeCategory.NonSpacingMark)
                {
                    // Ignora acentos e marcas diacríticas
                    continue;
                }
                else if (char.IsLetterOrDigit(c) || char.IsWhiteSpace(c))
                {
                    // Mantém letras, números e espaços
                    builder.Append(c);
                }
                else
                {
                    // Qualquer outro caractere especial vira "underline"
                    builder.Append(substituirPor);
                }
            }

            return builder.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
