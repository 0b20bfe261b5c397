/*
 * The main window. It holds one TModParams, shows its parts in the T2Controls editors, and loads
 * and saves it as XML. The general T2 settings have no editor: they come from the file and are
 * kept on save. Messages from any thread go through a CLogHandler to the log pane.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using T2Config;
using T2Controls;
using Logger;

namespace T2Xpress
{
    /// <summary>
    /// Holds one live model in m_ModParams. ShowConfig replaces it, and GetConfig writes the
    /// editors' values back into that same object and returns it. As a result, both save and
    /// generation see the edited values together with every setting that has no editor, as it was
    /// loaded.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Only ShowConfig assigns this, and only as its last step. GetConfig changes it in place.
        /// </summary>
        private TModParams m_ModParams;
        /// <summary>
        /// An empty name means the window has no file yet. SaveConfig treats an empty name as Save
        /// As.
        /// </summary>
        private string m_FileName = "";
        private readonly TabControl m_Pages = new TabControl();
        private readonly PlpParams m_PlpParams = new PlpParams();
        private readonly PaprControl m_PaprControl = new PaprControl();
        private readonly TxSigControl m_TxSigControl = new TxSigControl();
        /// <summary>
        /// Paired by index with m_ChModPages and with ChanModParams0/1. A page sits in m_Pages only
        /// while the model has that channel model.
        /// </summary>
        private readonly ChModControl[] m_ChModControls = { new ChModControl(), new ChModControl() };
        private readonly TabPage[] m_ChModPages = { new TabPage("Channel model 1"), new TabPage("Channel model 2") };
        private readonly TextBox m_Basename = new TextBox();
        private readonly ComboBox m_IqFormat = new ComboBox();
        private readonly NumericUpDown m_NumSuperFrames = new NumericUpDown();
        private readonly EvdariaCheckBox m_AppendFiles = new EvdariaCheckBox();
        private readonly EvdariaIpAddress m_IpAddress = new EvdariaIpAddress();
        private readonly LogMsgControl m_LogMsgControl = new LogMsgControl();
        private readonly CLogHandler m_LogHandler;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so the log pane is only touched from
        /// that thread.
        /// </summary>
        private readonly Timer m_LogTimer = new Timer();
        private readonly ToolStrip m_PlpButtons = new ToolStrip();
        private readonly CGenFileDialog m_FileDialog = new CGenFileDialog();
        private readonly Encoder m_Encoder;

        public MainForm()
        {
            Text = "T2Xpress";
            ClientSize = new Size(1000, 700);
            m_LogHandler = new CLogHandler(m_LogMsgControl);
            // This must be set before the Encoder is built, because the Encoder receives the
            // delegate value held at construction time.
            Module1.LogMsg = delegate (string msg) { m_LogHandler.SendLogMsg(msg); };
            m_Encoder = new Encoder(Module1.LogMsg);
            m_LogTimer.Interval = 200;
            // Every 200 ms, the handler is asked to show its messages on the UI thread.
            m_LogTimer.Tick += delegate { m_LogHandler.ShowMessages(); };
            m_LogTimer.Start();

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Open...", null, delegate { OpenConfig(); });
            // Before any load or save, m_FileName is empty, so Save behaves like Save As.
            file.DropDownItems.Add("&Save", null, delegate { SaveConfig(m_FileName); });
            file.DropDownItems.Add("Save &As...", null, delegate { SaveConfig(""); });
            file.DropDownItems.Add("E&xit", null, delegate { Close(); });
            ToolStripMenuItem generate = new ToolStripMenuItem("&Generate");
            generate.DropDownItems.Add("&Start", null, delegate { StartGeneration(); });
            generate.DropDownItems.Add("S&top", null, delegate { StopGeneration(); });
            ToolStripMenuItem help = new ToolStripMenuItem("&Help");
            help.DropDownItems.Add("&About...", null, delegate { ShowAbout(); });
            menu.Items.AddRange(new ToolStripItem[] { file, generate, help });

            // The PLP button bar; PlpParams greys the buttons through its EnableControls delegate.
            ToolStripButton add = new ToolStripButton("Add", null, delegate { m_PlpParams.AddItem(); });
            ToolStripButton remove = new ToolStripButton("Remove", null, delegate { m_PlpParams.RemoveItem(); });
            ToolStripButton up = new ToolStripButton("Up", null, delegate { m_PlpParams.MoveUpItem(); });
            ToolStripButton down = new ToolStripButton("Down", null, delegate { m_PlpParams.MoveDownItem(); });
            ToolStripButton sort = new ToolStripButton("Sort", null, delegate { m_PlpParams.SortItems(); });
            m_PlpButtons.Items.AddRange(new ToolStripItem[] { add, remove, up, down, sort });
            // The lambda captures the five button locals, so PlpParams can enable each button
            // without knowing the ToolStrip.
            m_PlpParams.EnableControls = delegate (bool canAdd, bool canRemove, bool canMoveUp, bool canMoveDown, bool canSort)
            {
                add.Enabled = canAdd;
                remove.Enabled = canRemove;
                up.Enabled = canMoveUp;
                down.Enabled = canMoveDown;
                sort.Enabled = canSort;
            };
            m_PlpParams.Dock = DockStyle.Fill;
            m_PlpButtons.Dock = DockStyle.Top;
            AddPage("PLPs", m_PlpParams, m_PlpButtons);
            AddPage("PAPR", m_PaprControl);
            AddPage("TX-SIG", m_TxSigControl);
            AddPage("Output", OutputPanel());
            // The channel model pages are filled here but not added to m_Pages; ShowConfig adds
            // only the ones the model uses.
            for (int i = 0; i < m_ChModPages.Length; i++)
                m_ChModPages[i].Controls.Add(m_ChModControls[i]);

            m_Pages.Dock = DockStyle.Fill;
            m_LogMsgControl.Dock = DockStyle.Bottom;
            m_LogMsgControl.Height = 150;
            // Docking is applied from the back of the z-order. m_Pages, added first, is laid out
            // last and fills whatever the log pane and menu leave.
            Controls.Add(m_Pages);
            Controls.Add(m_LogMsgControl);
            Controls.Add(menu);
            MainMenuStrip = menu;

            // This starts with a default model, so m_ModParams and the editors are set before any
            // file is read. GetConfig dereferences m_ModParams without a check.
            TModParams modParams = new TModParams();
            modParams.DvbT2Params = new TDvbT2Params();
            ShowConfig(modParams);
            // A failed startup load is only logged, so the defaults above stay in place.
            if (StartupParams.ConfigFile != "")
                LoadConfig(StartupParams.ConfigFile);
        }

        private void AddPage(string title, params Control[] controls)
        {
            TabPage page = new TabPage(title);
            page.Controls.AddRange(controls);
            m_Pages.TabPages.Add(page);
        }

        private Control OutputPanel()
        {
            TableLayoutPanel panel = new TableLayoutPanel();
            panel.Dock = DockStyle.Fill;
            panel.ColumnCount = 2;
            m_Basename.Width = 400;
            m_IqFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            m_IqFormat.Width = 200;
            // Enum.GetValues returns one entry per name, so aliases give repeated numbers.
            // Distinct keeps one item per number.
            m_IqFormat.Items.AddRange(Enum.GetValues(typeof(tIqFormat)).Cast<object>().Distinct().ToArray());
            // Each format shows its first name, the one the XML carries.
            m_IqFormat.FormattingEnabled = true;
            // IsLiteral skips the enum's instance field value__, leaving only the named constants.
            m_IqFormat.Format += delegate (object sender, ListControlConvertEventArgs e) { e.Value = typeof(tIqFormat).GetFields().First(f => f.IsLiteral && f.GetValue(null).Equals(e.ListItem)).Name; };
            // GetConfig casts Value to int, so the upper limit keeps that cast in range.
            m_NumSuperFrames.Maximum = int.MaxValue;
            m_AppendFiles.Init(false, "Append to existing files");
            m_AppendFiles.Size = new Size(250, 20);
            // The address is taken as typed; it reaches the model on save.
            m_IpAddress.ValueChanged += delegate (object sender, ValueChangedEventArgs e) { e.Accepted = true; };
            Button browse = new Button();
            browse.Text = "Browse...";
            browse.Click += delegate
            {
                string name = m_FileDialog.Browse("All files (*.*)|*.*", false);
                // An empty result leaves the base name as it was.
                if (name != "")
                    m_Basename.Text = name;
            };
            panel.Controls.Add(new Label { Text = "Base name", AutoSize = true });
            panel.Controls.Add(m_Basename);
            panel.Controls.Add(new Label());
            panel.Controls.Add(browse);
            panel.Controls.Add(new Label { Text = "Format", AutoSize = true });
            panel.Controls.Add(m_IqFormat);
            panel.Controls.Add(new Label { Text = "Super-frames", AutoSize = true });
            panel.Controls.Add(m_NumSuperFrames);
            panel.Controls.Add(new Label());
            panel.Controls.Add(m_AppendFiles);
            panel.Controls.Add(new Label { Text = "IP address", AutoSize = true });
            panel.Controls.Add(m_IpAddress);
            return panel;
        }

        /// <summary>
        /// Fills the editors from the model and makes it the one this window holds.
        /// </summary>
        private void ShowConfig(TModParams modParams)
        {
            // A model without T2 parameters gets a default set. That set is stored back into the
            // model at the end, so GetConfig can use it.
            TDvbT2Params t2Params = modParams.DvbT2Params ?? new TDvbT2Params();
            TIqOutput iqOutput = modParams.IqOutput;
            m_PlpParams.SetT2Version(t2Params.T2Version);
            m_PlpParams.SetT2ProfileOrT2M(t2Params.T2Profile, t2Params.T2BaseLite);
            m_PlpParams.SetPlpConfig(t2Params.PlpConfigs);
            m_PaprControl.SetPaprSettings(t2Params.PaprConfig);
            m_PaprControl.UpdatePapr(t2Params.Papr, t2Params.T2Version, iqOutput.IsT2miOut);
            // TX-SIG is allowed only with FEF on and a FEF length of at least 162212. For example,
            // FEF on with length 162211 disallows it.
            m_TxSigControl.SetFefLengthAllowsTxSig(t2Params.FefEnable && t2Params.FefLength >= 162212);
            m_TxSigControl.SetTxSigSettings(t2Params.TxSigConfig);
            TChanModParams[] chanMods = { modParams.ChanModParams0, modParams.ChanModParams1 };
            int num = 0, den = 0;
            // GetT returns a period as the fraction num/den. The sample rate is then den·10^6/num;
            // with num = 7 and den = 64, that gives 64000000/7 = 9142857. The multiplication is
            // done in long so it cannot overflow int.
            Calcs.T2FrameCalcs.GetT(t2Params.Bandwidth, ref num, ref den);
            // A selected page taken away would leave the selection past the last page.
            if (m_ChModPages.Contains(m_Pages.SelectedTab))
                m_Pages.SelectedIndex = 0;
            for (int i = 0; i < chanMods.Length; i++)
            {
                // Each channel model page is removed before it may be added again. That way the
                // page is shown only when its model is present, and the pages keep index order
                // after the fixed pages.
                m_Pages.TabPages.Remove(m_ChModPages[i]);
                if (chanMods[i] == null)
                    continue;
                // The channel model is given only the first RF channel's frequency.
                m_ChModControls[i].RfFreq = t2Params.RfChanFreqs[0];
                m_ChModControls[i].SampRate = (int)(den * 1000000L / num);
                // The table is indexed by the enum's number, so it relies on tBandwidth running
                // 0..5 in table order.
                m_ChModControls[i].Bandwidth = ChannelWidths[(int)t2Params.Bandwidth];
                m_ChModControls[i].SetChanModSettings(chanMods[i]);
                m_Pages.TabPages.Add(m_ChModPages[i]);
            }
            m_Basename.Text = iqOutput.Basename;
            // This selects by Equals on the boxed enum value. A value not in the list leaves
            // nothing selected.
            m_IqFormat.SelectedItem = iqOutput.IqFormat;
            m_NumSuperFrames.Value = iqOutput.NumSuperFrames;
            m_AppendFiles.Checked = iqOutput.AppendFiles;
            // Each part is cast to byte, keeping only its low 8 bits in an unchecked context; for
            // example, 300 becomes 44.
            m_IpAddress.InitIpAddress((byte)iqOutput.OutpIp0, (byte)iqOutput.OutpIp1, (byte)iqOutput.OutpIp2, (byte)iqOutput.OutpIp3);
            // The model is adopted only after every editor is filled. If an editor throws, the
            // previous model stays the current one.
            modParams.DvbT2Params = t2Params;
            m_ModParams = modParams;
        }

        /// <summary>
        /// Nominal channel width in Hz for each tBandwidth value.
        /// </summary>
        private static readonly int[] ChannelWidths = { 1700000, 5000000, 6000000, 7000000, 8000000, 10000000 };

        /// <summary>
        /// Reads the editors back into the model.
        /// </summary>
        private TModParams GetConfig()
        {
            // All writes below go into the held model, so settings with no editor keep their
            // loaded values.
            TDvbT2Params t2Params = m_ModParams.DvbT2Params;
            t2Params.PlpConfigs = m_PlpParams.GetPlpConfig();
            t2Params.PaprConfig = m_PaprControl.GetPaprSettings();
            t2Params.TxSigConfig = m_TxSigControl.GetTxSigSettings();
            // A channel model that is null has no page, so it stays null rather than being read
            // from an unshown control.
            if (m_ModParams.ChanModParams0 != null)
                m_ModParams.ChanModParams0 = m_ChModControls[0].GetChanModSettings();
            if (m_ModParams.ChanModParams1 != null)
                m_ModParams.ChanModParams1 = m_ChModControls[1].GetChanModSettings();
            TIqOutput iqOutput = m_ModParams.IqOutput;
            iqOutput.Basename = m_Basename.Text;
            // With nothing selected, this unboxing cast throws. In SaveConfig, that ends up in the
            // catch and is logged.
            iqOutput.IqFormat = (tIqFormat)m_IqFormat.SelectedItem;
            iqOutput.NumSuperFrames = (int)m_NumSuperFrames.Value;
            iqOutput.AppendFiles = m_AppendFiles.Checked;
            byte ip0 = 0, ip1 = 0, ip2 = 0, ip3 = 0;
            // The four octets come back through ref parameters in address order.
            m_IpAddress.GetIpAddress(ref ip0, ref ip1, ref ip2, ref ip3);
            iqOutput.OutpIp0 = ip0;
            iqOutput.OutpIp1 = ip1;
            iqOutput.OutpIp2 = ip2;
            iqOutput.OutpIp3 = ip3;
            return m_ModParams;
        }

        private const string ConfigFilter = "Config files (*.xml)|*.xml|All files (*.*)|*.*";

        private void OpenConfig()
        {
            string name = m_FileDialog.Browse(ConfigFilter, true);
            if (name != "")
                LoadConfig(name);
        }

        public void LoadConfig(string fileName)
        {
            try
            {
                TModParams modParams = new TModParams();
                // The file is parsed into a fresh model. A read or parse error leaves the current
                // model and editors untouched.
                modParams.FromXmlParams(ModulationParameters.FromXml(File.ReadAllText(fileName)));
                ShowConfig(modParams);
                // The file name and title change only after the model has been shown.
                m_FileName = fileName;
                Text = "T2Xpress - " + Path.GetFileName(fileName);
                m_LogHandler.SendLogMsg("Loaded " + fileName);
            }
            catch (Exception e)
            {
                // The inner exception's message, when there is one, is appended to the log line.
                m_LogHandler.SendLogMsg("Error loading " + fileName + ": " + e.Message + (e.InnerException != null ? " " + e.InnerException.Message : ""));
            }
        }

        public void SaveConfig(string fileName)
        {
            // An empty name opens the dialog; cancelling it returns an empty name and nothing is
            // written.
            if (fileName == "")
                fileName = m_FileDialog.Browse(ConfigFilter, false);
            if (fileName == "")
                return;
            try
            {
                // The XML text declares UTF-16, so the file is written in it.
                File.WriteAllText(fileName, GetConfig().ToXmlParams().Xml, System.Text.Encoding.Unicode);
                // The name is kept only after a successful write, so a later Save reuses it.
                m_FileName = fileName;
                Text = "T2Xpress - " + Path.GetFileName(fileName);
                m_LogHandler.SendLogMsg("Saved " + fileName);
            }
            catch (Exception e)
            {
                m_LogHandler.SendLogMsg("Error saving " + fileName + ": " + e.Message);
            }
        }

        /// <summary>
        /// Runs the encoder on the configuration as the editors show it.
        /// </summary>
        public bool StartGeneration()
        {
            // GetConfig runs first so that unsaved edits reach the encoder. Start's result is
            // returned, but the menu handler discards it.
            return m_Encoder.Start(GetConfig());
        }

        public void StopGeneration()
        {
            m_Encoder.Stop();
            // Wait follows Stop, so this call returns only once Wait does.
            m_Encoder.Wait();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stopping here comes before base.OnFormClosed raises FormClosed. This path also runs
            // when no generation was started.
            StopGeneration();
            base.OnFormClosed(e);
        }

        private void ShowAbout()
        {
            using (AboutDialog about = new AboutDialog())
            {
                // The last argument is the current year, taken from the clock each time the dialog
                // opens.
                about.SetAboutInfo("T2Xpress", "T2Xpress", "DVB-T2 modulator", "Version: " + Application.ProductVersion, DateTime.Now.Year.ToString());
                about.ShowDialog(this);
            }
        }
    }
}
