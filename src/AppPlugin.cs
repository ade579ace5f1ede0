/*
 * Wraps one account as a plugin. The constructor builds the plugin form and a template form that
 * holds it, and the start, stop and count-reset calls are passed on to the plugin form.
 */
using Obsalin;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public readonly Account Account;
        public readonly FrmTemplate FrmTemplate;
        public readonly FrmBuysellzambiaCom FrmPlugin;

        public AppPlugin(Account account, dynamic frmMenu)
        {
            Account = account;
            FrmPlugin = new FrmBuysellzambiaCom(account, frmMenu);
            // Runs after FrmPlugin is assigned, so the template receives the built form rather
            // than null.
            FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
        }

        /// <summary>
        /// Joins the account code and id with a fixed separator character.
        /// </summary>
        public string Name() => Account.Code + ("ﬣ" + Account.Id);

        public FrmTemplate PluginForm()
        {
            return FrmTemplate;
        }

        public async Task Start()
        {
            FrmPlugin.Start();
        }

        public void Stop()
        {
            FrmPlugin.Close();
        }

        public void ResetCount()
        {
            FrmPlugin.ResetCount();
        }
    }
}
