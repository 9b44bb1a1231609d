using System.Data;
using System.IO;
using System.Windows.Forms;

namespace RemoveDuplicateLines
{
    public class frmBatch : Form
    {
        public static frmBatch Instance;
        public DataTable dt = new DataTable();
        public bool SilentAdd;
        public string cmbOutputDirText = "";

        public frmBatch()
        {
            // Instance always points at the most recently constructed form.
            Instance = this;
            dt.Columns.Add();
        }

        /// <summary>
        /// Paths are stored fully qualified and compared case-sensitively. Returns false if the
        /// path is already listed.
        /// </summary>
        public bool AddFile(string filepath)
        {
            string fullpath = Path.GetFullPath(filepath);
            foreach (DataRow row in dt.Rows)
                if ((string)row[0] == fullpath)
                    return false;
            dt.Rows.Add(fullpath);
            return true;
        }

        public void AddFolder(string folder)
        {
            // Only the folder's top-level files are added; subfolders are not searched.
            foreach (string file in Directory.GetFiles(folder))
                AddFile(file);
        }

        public void ImportList(string listfile)
        {
            foreach (string line in File.ReadAllLines(listfile))
            {
                // Lines that name neither a file nor a folder are skipped silently.
                if (File.Exists(line))
                    AddFile(line);
                else if (Directory.Exists(line))
                    AddFolder(line);
            }
        }

        public string ExecuteCommandLine()
        {
            string errors = "";
            foreach (DataRow row in dt.Rows)
            {
                string filepath = (string)row[0];
                // An empty output folder means each file is overwritten in place. Otherwise inputs
                // with the same file name map to one output file, and the last one written wins.
                string outputFilepath = cmbOutputDirText == "" ? filepath : Path.Combine(cmbOutputDirText, Path.GetFileName(filepath));
                ReadListsResult result = RemoveDuplicateLinesHelper.RemoveDuplicates(filepath, outputFilepath);
                if (!result.Success)
                    errors += result.err;
            }
            // Returns an empty string when every file succeeded.
            return errors;
        }
    }
}
