/*
 * The host program's contract: the host creates one plug-in per account and calls these members.
 */
using System.Threading.Tasks;
using Obsalin.AppWebView.Forms;

namespace Obsalin.Shared
{
    public interface IPlugin2
    {
        string Name();

        FrmTemplate PluginForm();

        void Stop();

        void ResetCount();

        Task Start();
    }

    public class Account
    {
        public string Code { get; set; }

        public int Id { get; set; }
    }
}
