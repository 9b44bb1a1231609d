using System.Resources;
using System.Web.Mail;
using System.Windows.Forms;
using System.Net.Sockets;

namespace RemoveDuplicateLines
{
    public class ReadListsResult
    {
        /// <summary>
        /// Starts as success with an empty error until set otherwise.
        /// </summary>
        public bool Success = true;
        public string err = "";
    }
}
