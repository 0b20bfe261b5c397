/*
 * Drives the T2Controls WinForms controls inside the test process. Each test sets values through a
 * control's Set methods, cell editors, keys or buttons, and reads results back through its Get
 * methods. The protected handlers OnMouseDown, OnValidated, OnKeyPress and OnClick are called by
 * name with built event arguments, so no real input is needed. File dialogs are given their answer
 * before the button that opens them is clicked.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LidorSystems.IntegralUI.Lists;
using T2Config;
using T2Controls;
using Xunit;

public class ControlTests
{
    /// <summary>
    /// This Path shadows System.IO.Path inside the class, so file paths below spell out
    /// System.IO.Path in full.
    /// </summary>
    static TChModPathParams Path(tCmType type, double atten, double delay, double speed) =>
        new TChModPathParams { Type = type, AttenDb = atten, DelayUs = delay, SpeedKmph = speed };

    /// <summary>
    /// Channel modelling, SNR and paths are all switched on, so every value given here is part of
    /// what the control shows and returns.
    /// </summary>
    static TChanModParams ChMod(double snr, params TChModPathParams[] paths) =>
        new TChanModParams { Enabled = true, SnrDbEnabled = true, SnrDb = snr, PathsEnabled = true, TxmitPaths = new ArrayList(paths) };

    /// <summary>
    /// UpButton on the NumericUpDown steps the value as one click on its up arrow would.
    /// </summary>
    static NumericUpDown Spinner(TreeListViewSubItem cell) => Ui.Find<NumericUpDown>(cell.Control);

    [Fact]
    public void PlpParams_EditsThePlpList()
    {
        var plps = Ui.Host(new PlpParams());
        var tree = Ui.Find<MyTreeListView2>(plps);
        // The list starts with three PLPs, ids 0, 1 and 2.
        plps.SetPlpConfig(new ArrayList { new TT2PlpParams(0), new TT2PlpParams(1), new TT2PlpParams(2) });

        tree.SelectedNode = tree.Nodes[1];
        // Moving down and then up returns the order, and sorting then puts the new PLP 3 last.
        plps.AddItem();                                  // new PLP 3 above PLP 1
        plps.MoveDownItem();
        plps.MoveUpItem();
        plps.SortItems();
        Assert.Equal(new[] { 0, 1, 2, 3 }, plps.GetPlpConfig().Cast<TT2PlpParams>().Select(p => p.PlpId));
        // The later check for ids 7, 1, 2 shows that this removes PLP 3.
        plps.RemoveItem();
        tree.SelectedNode = null;
        plps.MoveDownItem();                             // nothing selected: no move

        var row = tree.Nodes[0];
        // Combo index 3 gives QAM256, as checked below.
        Ui.Find<ComboBox>(row.SubItems[4].Control).SelectedIndex = 3;      // 256 QAM
        Spinner(row.SubItems[13]).UpButton();                               // IL length 3 -> 4
        Ui.Type(Ui.Find<TextBox>(row.SubItems[0].Control), "7");           // PLP ID 0 -> 7
        // Id 7 is already used by row 0, so row 1 keeps its id; the assert on its text checks for
        // "1".
        Ui.Type(Ui.Find<TextBox>(tree.Nodes[1].SubItems[0].Control), "7"); // taken: refused
        Ui.Type(Ui.Find<TextBox>(tree.Nodes[2].SubItems[0].Control), "-"); // no id: refused
        // Summing the widths of columns 0 to 2 and adding 5 puts the click 5 pixels inside column
        // 3. Row 0 is hit because Bounds is in unscrolled tree coordinates.
        int x = Enumerable.Range(0, 3).Sum(i => tree.Columns[i].Width) + 5;
        Ui.Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, row.Bounds.Y + 5, 0)); // Mute

        var got = plps.GetPlpConfig().Cast<TT2PlpParams>().ToArray();
        Assert.Equal(new[] { 7, 1, 2 }, got.Select(p => p.PlpId));
        Assert.Equal("1", Ui.Find<TextBox>(tree.Nodes[1].SubItems[0].Control).Text);
        Assert.Equal(tPlpModulation.QAM256, got[0].Modulation);
        Assert.Equal(4, got[0].TimeIlLength);
        Assert.True(got[0].Mute);

        // Ids 0 to 254 make 255 PLPs, a full list.
        plps.SetPlpConfig(new ArrayList(Enumerable.Range(0, 255).Select(id => new TT2PlpParams(id)).ToArray()));
        plps.AddItem();                                  // the Add button on a full list adds nothing
        Assert.Equal(255, plps.GetPlpConfig().Count);
    }

    [Fact]
    public void PlpParams_TabCrossesRowEnds()
    {
        var plps = Ui.Host(new PlpParams());
        var tree = Ui.Find<MyTreeListView2>(plps);
        plps.SetPlpConfig(new ArrayList { new TT2PlpParams(0), new TT2PlpParams(1) });
        var row = tree.Nodes[0];
        // Picks the last cell of a type derived from TreeListViewSubItem, so Tab starts from the
        // row's last such cell.
        var last = Enumerable.Range(0, row.SubItems.Count).Select(i => row.SubItems[i]).Last(c => c.GetType() != typeof(TreeListViewSubItem));
        tree.OpenSubItem(last, false);
        plps.ProcessSpecialKey(Keys.Tab);
        // Tab from the last cell moves on to the next row, and Shift+Tab brings it back.
        Assert.Same(tree.Nodes[1], tree.GetCurrentSubItem()?.Parent);
        plps.ProcessSpecialKey(Keys.Shift | Keys.Tab);
        Assert.Same(last, tree.GetCurrentSubItem());
    }

    [Fact]
    public void PlpParams_InsertKeyRowFollowsVersion()
    {
        var plps = Ui.Host(new PlpParams());
        var tree = Ui.Find<MyTreeListView2>(plps);
        plps.SetT2Version(tT2Version.T2Version1);
        // The list starts empty, so the row that Insert adds is Nodes[0].
        Ui.Key(tree, Keys.Insert);
        Assert.Equal(3, tree.Nodes[0].SubItems[19].ImageIndex);   // In-band B: unchecked, disabled
    }

    [Fact]
    public void PlpParams_FailedLoadLeavesGridUsable()
    {
        var plps = Ui.Host(new PlpParams());
        // Two PLPs with id 1 make loading throw. GetPlpConfig still gives two entries afterwards,
        // and index 1 is the refused one.
        Assert.Throws<ApplicationException>(() => plps.SetPlpConfig(new ArrayList { new TT2PlpParams(1), new TT2PlpParams(1) }));
        // The refused row shows its own id again, not the 1 it was refused.
        Assert.Equal(((TT2PlpParams)plps.GetPlpConfig()[1]).PlpId.ToString(), Ui.Find<MyTreeListView2>(plps).Nodes[1].SubItems[0].Text);
        // A second load after the failure works normally.
        plps.SetPlpConfig(new ArrayList(Enumerable.Range(5, 40).Select(id => new TT2PlpParams(id)).ToArray()));
        Assert.Equal(5, ((TT2PlpParams)plps.GetPlpConfig()[0]).PlpId);
        // The grid lays out again: 40 rows do not fit, so it shows its vertical scroll bar.
        Assert.True(Ui.Find<MyTreeListView2>(plps).IsVScrollVisible());
    }

    [Fact]
    public void PlpSourceDialog_SetsAndReadsEachSource()
    {
        // The sources cover every source type, plus -1 ids, a file path that does not exist, and
        // empty arrays on either side of the VV model.
        var sources = new TPlpSource[]
        {
            new TPlpInPrbs(4100, 2, 3, 1000000),
            new TPlpInFile("/tmp/a.ts", 5000000, 4000000),
            new TPlpPsInFile("/tmp/missing.ts", 5000000, 7, 0, 4000000),
            new TPlpPsInFile("/tmp/a.ts", 5000000, -1, -1, 4000000),
            new TPlpVvModel(new[] { 1, 2 }, new int[0], -1, -1, -1, 3000000, "", 0),
            new TPlpVvModel(new int[0], new[] { 4 }, 2, 1, -1, 3000000, "", 0),
            new TPlpVvModel(new int[0], new[] { 4 }, 2, -1, 5, 3000000, "", 0),
        };
        foreach (var src in sources)
        {
            var dlg = new PlpSourceDialog("PLP");
            dlg.SetPlpSource(src, true);
            // The type name is the failure message, so it shows which source did not read back
            // equal.
            Assert.True(src.Equals(dlg.GetPlpSource()), src.GetType().Name);
        }
    }

    [Fact]
    public void PlpSourceDialog_AnalysesTsFile()
    {
        string file = System.IO.Path.GetTempFileName();
        File.WriteAllBytes(file, TsFile.TwoServices(2000000));
        var dlg = Ui.Host(new PlpSourceDialog("PLP"));
        // Service id 2 selects the second service, index 1.
        dlg.SetPlpSource(new TPlpPsInFile(file, 1, 2, 9, 0), true);
        var services = Ui.Field<ComboBox>(dlg, "cbSvcSelPsd");
        Assert.Equal(new object[] { "1 (TS ID 1)", "2 (TS ID 1)" }, services.Items.Cast<object>());
        Assert.Equal(1, services.SelectedIndex);

        Ui.AnswerFileDialog(file);
        // Browsing analyses the file again, and the 2000000 passed to TwoServices then replaces
        // the rate of 1 given in the source.
        Ui.Field<Button>(dlg, "btTsFileBrowse").PerformClick();
        services.SelectedIndex = 0;
        var got = (TPlpPsInFile)dlg.GetPlpSource();
        Assert.Equal(2000000, got.TsFileRate);
        Assert.Equal(1, got.SvcId);
        var newTsId = Ui.Field<TextBox>(dlg, "tbNewTsIdPsd");
        newTsId.Text = "abc";
        // "abc" cannot be parsed, so OK is refused with the range error instead of closing.
        Ui.Field<Button>(dlg, "OkButton").PerformClick();    // refused with the range error
        Assert.Equal("Valid TS ID range: 0..65535", Ui.Field<ErrorProvider>(dlg, "errorProvider1").GetError(newTsId));
        dlg.Close();
    }

    [Fact]
    public void ChModControl_SettingsPathsAndProfiles()
    {
        var cm = Ui.Host(new ChModControl());
        cm.RfFreq = 474000000; cm.SampRate = 9142857; cm.Bandwidth = 7610000;
        var set = ChMod(20, Path(tCmType.uqCONSTANT_DELAY, 0, 0, 0), Path(tCmType.uqCONSTANT_DOPPLER, 3, 1.5, 100));
        cm.SetChanModSettings(set);
        Assert.True(set.Equals(cm.GetChanModSettings()));

        var grid = Ui.Find<ChModParams>(cm);
        grid.AddItem();
        // A new path starts at 20 dB, and one step adds 0.01. The assert allows 6 decimal places
        // because of floating point.
        Spinner(grid.GetChModPath(2).SubItems[2]).UpButton();    // attenuation 20 -> 20.01
        var edited = cm.GetChanModSettings();
        Assert.Equal(20.01, ((TChModPathParams)edited.TxmitPaths[2]).AttenDb, 6);

        // GetTempFileName creates its own file; the added extension gives a different path for the
        // profile.
        string file = System.IO.Path.GetTempFileName() + ".chmx";
        Ui.AnswerFileDialog(file);
        Ui.Field<Button>(cm, "btSaveProfile").PerformClick();
        cm.SetChanModSettings(ChMod(5, Path(tCmType.uqCONSTANT_DELAY, 1, 0, 0)));
        Ui.AnswerFileDialog(file);
        // Loading the saved profile replaces the 5 dB settings set just before with the edited
        // ones.
        Ui.Field<Button>(cm, "btLoadProfile").PerformClick();
        Assert.True(edited.Equals(cm.GetChanModSettings()));
    }

    [Fact]
    public void ChModControl_DopplerFollowsRfFrequency()
    {
        var cm = Ui.Host(new ChModControl());
        cm.RfFreq = 474000000; cm.SampRate = 9142857;
        cm.SetChanModSettings(ChMod(20, Path(tCmType.uqCONSTANT_DOPPLER, 0, 0, 100)));
        var doppler = Ui.Find<ChModParams>(cm).GetChModPath(0).SubItems[6];
        // The numbers match speed / 3e8 × RF: 100 km/h is 27.78 m/s, and 27.78 × 474e6 / 3e8 =
        // 43.89 Hz. Halving RF to 237 MHz gives 21.94.
        Assert.Equal("43.89", doppler.Text);
        cm.RfFreq = 237000000;
        Assert.Equal("21.94", doppler.Text);
    }

    [Fact]
    public void ChModParams_MovesRenumberAndInsertStopsAt32()
    {
        var grid = Ui.Host(new ChModParams(), 400);
        Cursor.Position = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width - 1, 0);   // pointer right of the grid
        var tree = Ui.Find<MyTreeListView2>(grid);
        grid.SetChModParams(new ArrayList(Enumerable.Range(0, 3).Select(i => Path(tCmType.uqCONSTANT_DELAY, i, 0, 0)).ToArray()));
        tree.SelectedNode = tree.Nodes[1];
        // The new path goes in at index 1 with attenuation 20.
        grid.AddItem();                                                     // inserted above path 2
        Assert.Equal(20, grid.GetChModPath(1).AttenDb);
        grid.MoveDownItem();
        grid.MoveUpItem();
        tree.SelectedNode = null;
        grid.MoveDownItem();                                                // nothing selected: no move
        // After the moves, the number column still counts 1 to 4 in row order.
        Assert.Equal(new[] { "1", "2", "3", "4" }, Enumerable.Range(0, 4).Select(i => tree.Nodes[i].SubItems[0].Text));
        Ui.Key(tree, Keys.Insert);
        Assert.Equal(5, grid.GetNumPaths());

        // 32 paths is the limit, so neither Insert with nothing selected nor the Add button adds a
        // path.
        grid.SetChModParams(new ArrayList(Enumerable.Range(0, 32).Select(i => Path(tCmType.uqCONSTANT_DELAY, i, 0, 0)).ToArray()));
        tree.SelectedNode = null;
        Ui.Key(tree, Keys.Insert);
        grid.AddItem();                                                     // the Add button
        Assert.Equal(32, grid.GetNumPaths());
    }

    [Fact]
    public void PaprControl_SettingsAndP2Only()
    {
        var papr = Ui.Host(new PaprControl());
        var set = new TPaprParams { AceEnable = true, AceVclip = 2.5, TrEnable = true, TrMaxIter = 20, TrAlgorithm = tPaprTrAlgorithm.PaprTrV110,
                                    L1AceCMax = 0.5, BiasBalancing = tBiasBalancing.TEST, NumBiasBalancingCells = 12 };
        papr.SetPaprSettings(set);
        // The PAPR settings read back equal to the ones set.
        Assert.True(set.Equals(papr.GetPaprSettings()));

        papr.SetPaprSettings(new TPaprParams());
        // With PAPR_NONE, the TR enable box is disabled until P2-only is checked, and checking it
        // turns TrP2Only on in the settings.
        papr.UpdatePapr(tPapr.PAPR_NONE, tT2Version.T2_1V3_1, false);
        var trEnable = Ui.Field<CheckBox>(papr, "cbTrEnable");
        Assert.False(trEnable.Enabled);
        Ui.Field<CheckBox>(papr, "cbTrP2Only").Checked = true;
        Assert.True(trEnable.Enabled);
        Assert.True(papr.GetPaprSettings().TrP2Only);
    }

    [Fact]
    public void TxSigControl_SettingsAndLabels()
    {
        var tx = Ui.Host(new TxSigControl());
        var set = new TTxSigParams { TxSigAuxEnable = true, TxSigAuxId = 5, TxSigAuxP = 2, TxSigAuxQ = 3, TxSigAuxR = 4, TxSigFefId1 = 0, TxSigFefId2 = 6 };
        tx.SetTxSigSettings(set);
        Assert.True(set.Equals(tx.GetTxSigSettings()));
        Assert.Equal("( P=2 )", Ui.Field<Label>(tx, "lbAuxP").Text);
        // The fresh subitem only lets the Spinner helper reach the NumericUpDown inside the
        // EvdariaNumUpDown field.
        Assert.Equal("0", Spinner(new TreeListViewSubItem { Control = Ui.Field<EvdariaNumUpDown>(tx, "nudId1Fef") }).Text);

        // The number-of-transmitters spinner steps 9 to 12, and Aux P follows to 3 in both the
        // settings and the label.
        Spinner(new TreeListViewSubItem { Control = Ui.Field<EvdariaNumUpDown>(tx, "nudNumTx") }).UpButton();   // M 9 -> 12
        Assert.Equal(3, tx.GetTxSigSettings().TxSigAuxP);
        Assert.Equal("( P=3 )", Ui.Field<Label>(tx, "lbAuxP").Text);
    }

    [Fact]
    public void EvdariaIpAddress_OffersTypedAddress()
    {
        var ip = Ui.Host(new EvdariaIpAddress());
        ip.InitIpAddress(192, 168, 1, 2);
        bool accept = false;
        // The flag lets the test decide whether each offered address is accepted.
        ip.ValueChanged += (s, e) => e.Accepted = accept;
        var box4 = Ui.Field<TextBox>(ip, "ipTextBox4");
        string addr = null;

        Ui.Call(box4, "OnValidated", EventArgs.Empty);
        // A refused value puts the box back to its previous "2".
        box4.Text = "9"; Ui.Call(box4, "OnValidated", EventArgs.Empty);     // refused: reverts
        Assert.Equal("2", box4.Text);
        accept = true;
        box4.Text = "9"; Ui.Call(box4, "OnValidated", EventArgs.Empty);
        ip.GetIpAddress(ref addr);
        Assert.Equal("192.168.1.9", addr);

        var box1 = Ui.Field<TextBox>(ip, "ipTextBox1");
        box1.Text = "12"; box1.Select(0, 0);
        // With the caret at 0 and no selection, the control inserts the digit itself, giving
        // "112".
        Ui.Call(box1, "OnKeyPress", new KeyPressEventArgs('1'));          // typed at the caret
        Assert.Equal("112", box1.Text);
        box1.Text = "12"; box1.Select(0, 1);
        var key = new KeyPressEventArgs('3');
        // With one digit selected, the handler leaves the key unhandled. The text does not change
        // because no native key handling runs.
        Ui.Call(box1, "OnKeyPress", key);                                 // replaces the selected digit: left to the box
        Assert.False(key.Handled);
        Assert.Equal("12", box1.Text);
    }

    [Fact]
    public void EvdariaCheckBox_ReportsUserToggleOnly()
    {
        var cb = Ui.Host(new EvdariaCheckBox());
        cb.Init(false, "On");
        object value = null;
        cb.ValueChanged += (s, e) => value = e.Value;
        // Setting Checked in code raises no ValueChanged.
        cb.Checked = true;
        Assert.Null(value);
        // Clicking the inner check box toggles it from true to false and reports false.
        Ui.Call(Ui.Find<CheckBox>(cb), "OnClick", EventArgs.Empty);
        Assert.Equal(false, value);
    }
}
