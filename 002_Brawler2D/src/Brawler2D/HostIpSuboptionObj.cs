/*
 * Edits the host IP held in the save manager's config file as text limited by the NUMERIC and
 * PERIOD flags. It shows the saved value on display, and on confirm it writes the typed text back
 * and saves the config.
 */
using System;

namespace Brawler2D
{
    class HostIpSuboptionObj : TextSuboptionObj
    {
        public String HostIp
        {
            get { return SaveManager.configFile.hostIp; }
            set { SaveManager.configFile.hostIp = value; }
        }

        public HostIpSuboptionObj(OptionsObj parent) : base(parent, "LOC_ID_OPTIONS_HOST_IP", TextSuboptionObj.NUMERIC | TextSuboptionObj.PERIOD)
        {
        }

        public override void OnDisplay()
        {
            this.m_optionTextObj.Text = HostIp;
            base.OnDisplay();
        }

        public override void HandleConfirm()
        {
            HostIp = this.m_optionTextObj.Text;
            SaveManager.SaveConfig();
            base.HandleConfirm();
        }
    }
}
