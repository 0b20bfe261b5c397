/*
 * Drives MainForm end to end. The tests load XML configurations through startup parameters, change
 * settings through the editor controls and save, start and stop generation runs, and check the
 * form's log list and the files written. Config writes a small two-PLP T2-MI configuration and an
 * input TS into a temp folder made once per run. Form shows a MainForm on such a file, and Log
 * polls the log until a wanted line appears. BbFramesPerPlp parses the T2-MI output back into
 * baseband-frame counts per PLP.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using T2Config;
using T2Controls;
using T2Xpress;
using Xunit;

public class MainFormTests
{
    /// <summary>
    /// The file is looked up next to the test assembly. The first test expects it to have 3
    /// super-frames, 16K FFT and one FEF component.
    /// </summary>
    static readonly string TwoPlps = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TwoPlps.xml");

    static T Find<T>(Control parent) where T : Control
    {
        foreach (Control child in parent.Controls)
        {
            // The search is depth-first and returns the first match in child order, or null where
            // Ui.Find would throw.
            T found = child as T ?? Find<T>(child);
            if (found != null)
                return found;
        }
        return null;
    }

    // The log text once it holds the wanted text, or after 30 s.
    static string Log(MainForm form, string wanted)
    {
        string log = "";
        // 1500 rounds of 20 ms make the 30 s limit. Each round pumps messages so that log entries
        // can appear, then rereads the ListBox inside LogMsgControl.
        for (int i = 0; i < 1500 && !log.Contains(wanted); i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
            log = string.Join("\n", Find<LogMsgControl>(form).Controls.OfType<ListBox>().Single().Items.Cast<string>());
        }
        return log;
    }

    [Fact]
    public void EditsInTheEditorsAreSavedToTheFile()
    {
        string saved = Path.GetTempFileName();
        // StartupParams is static, so each test sets it before building a MainForm; the
        // broken-file test passes none so that no earlier -f file is used.
        StartupParams.ParseStartUpParams(new[] { "-f", TwoPlps });
        using (MainForm form = new MainForm())
        {
            form.Show();
            PlpParams plpParams = Find<PlpParams>(form);
            // Each editor is changed through its get and set pair: read the settings, change one
            // value, write them back.
            ArrayList plps = plpParams.GetPlpConfig();
            ((TT2PlpParams)plps[1]).NumBlocks = 60;
            plpParams.SetPlpConfig(plps);
            PaprControl papr = Find<PaprControl>(form);
            TPaprParams paprParams = papr.GetPaprSettings();
            paprParams.TrMaxIter = 5;
            papr.SetPaprSettings(paprParams);
            TxSigControl txSig = Find<TxSigControl>(form);
            TTxSigParams txSigParams = txSig.GetTxSigSettings();
            txSigParams.TxSigFefId1 = 6;
            txSig.SetTxSigSettings(txSigParams);
            ChModControl chMod = Find<ChModControl>(form);
            TChanModParams chModParams = chMod.GetChanModSettings();
            ((TChModPathParams)chModParams.TxmitPaths[1]).AttenDb = 9;
            chMod.SetChanModSettings(chModParams);
            form.SaveConfig(saved);
            // Saving is confirmed through the log line, not by a return value.
            Assert.Contains("Saved " + saved, Log(form, "Saved"));
        }
        TModParams model = new TModParams();
        // Reloading the file through ModulationParameters and TModParams checks both the edited
        // values and values that were left unchanged.
        model.FromXmlParams(ModulationParameters.FromXml(File.ReadAllText(saved)));
        Assert.Equal(60, ((TT2PlpParams)model.DvbT2Params.PlpConfigs[1]).NumBlocks);
        Assert.Equal(5, model.DvbT2Params.PaprConfig.TrMaxIter);
        Assert.Equal(6, model.DvbT2Params.TxSigConfig.TxSigFefId1);
        Assert.Equal(9.0, ((TChModPathParams)model.ChanModParams0.TxmitPaths[1]).AttenDb);
        Assert.Equal(3, model.IqOutput.NumSuperFrames);
        Assert.Equal(tFftMode.T2_MODE_16K, model.DvbT2Params.FftMode);
        Assert.Single(model.DvbT2Params.FefComponents);
        File.Delete(saved);
    }

    [Fact]
    public void ABrokenFileShowsItsErrorInTheLog()
    {
        string broken = Path.GetTempFileName();
        // The XML is cut off: its elements are never closed.
        File.WriteAllText(broken, "<ModulationParameters><DvbT2>");
        StartupParams.ParseStartUpParams(new string[0]);
        using (MainForm form = new MainForm())
        {
            form.Show();
            form.LoadConfig(broken);
            // The load error must show up in the log; an exception out of LoadConfig would fail
            // the test.
            Assert.Contains("Error loading " + broken, Log(form, "Error"));
        }
        File.Delete(broken);
    }

    [Fact]
    public void AboutShowsItsLogoAndTexts()
    {
        using (AboutDialog about = new AboutDialog())
        {
            about.SetAboutInfo("T2", "T2 App", "Extra", "Version: 1", "2026");
            Assert.Equal("About T2", about.Text);
            Assert.Equal(new System.Drawing.Size(120, 27), Find<PictureBox>(about).Image.Size);
        }
    }

    /// <summary>
    /// This folder holds the configurations, the input TS and the outputs of the generation tests.
    /// </summary>
    static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "t2xpress-gen-" + Guid.NewGuid().ToString("N"))).FullName;

    // A PRBS PLP of 4 blocks and a PLP of 3 blocks from a TS file of PID 0x100 packets, T2-MI out.
    static string Config(string name, tIqFormat format, int numSuperFrames, string tsFile)
    {
        // There are 100 packets on PID 0x100 with zero payload and the continuity counter cycling
        // 0 to 15.
        byte[] ts = new byte[188 * 100];
        for (int i = 0; i < 100; i++)
        {
            ts[i * 188] = 0x47;
            ts[i * 188 + 1] = 0x01;
            ts[i * 188 + 3] = (byte)(0x10 | i & 15);
        }
        File.WriteAllBytes(Path.Combine(Dir, "in.ts"), ts);
        TModParams model = new TModParams();
        model.DvbT2Params = new TDvbT2Params();
        model.DvbT2Params.FftMode = tFftMode.T2_MODE_8K;
        TT2PlpParams prbs = new TT2PlpParams(0);
        prbs.NumBlocks = 4;
        TT2PlpParams file = new TT2PlpParams(1);
        file.NumBlocks = 3;
        // A null tsFile uses the generated in.ts; a path lets a test point at a missing file.
        file.PlpSource = new TPlpInFile(tsFile ?? Path.Combine(Dir, "in.ts"), 1000000, 2000000);
        model.DvbT2Params.PlpConfigs.AddRange(new[] { prbs, file });
        model.IqOutput.IqFormat = format;
        model.IqOutput.NumSuperFrames = numSuperFrames;
        model.IqOutput.Basename = Path.Combine(Dir, name);
        string path = Path.Combine(Dir, name + ".xml");
        // The file is written as UTF-16; tests that edit it later write it back with the same
        // encoding.
        File.WriteAllText(path, model.ToXmlParams().Xml, System.Text.Encoding.Unicode);
        return path;
    }

    static MainForm Form(string config)
    {
        StartupParams.ParseStartUpParams(new[] { "-f", config });
        MainForm form = new MainForm();
        form.Show();
        return form;
    }

    // The BB-frame packets of a T2-MI file on PID 4096 by PLP id; the super-frames seen; whether
    // PLP 1's BB frames carry the file's PID 0x100 packets.
    static int[] BbFramesPerPlp(string path, HashSet<int> superFrames, out bool fileData)
    {
        byte[] ts = File.ReadAllBytes(path);
        Assert.Equal(0, ts.Length % 188);
        List<byte> payload = new List<byte>();
        for (int p = 0; p < ts.Length; p += 188)
        {
            // Every T2-MI output packet must be on PID 4096.
            Assert.Equal(4096, (ts[p + 1] & 31) << 8 | ts[p + 2]);
            // When payload-unit-start is set, byte 4 is a pointer field and the payload is taken
            // from after it.
            int start = (ts[p + 1] & 0x40) != 0 ? 5 + ts[p + 4] : 4;
            payload.AddRange(new ArraySegment<byte>(ts, p + start, 188 - start));
        }
        int[] perPlp = new int[2];
        fileData = false;
        // The parse stops at the end of the payload or at a 0xFF stuffing byte where a packet
        // header should start.
        for (int pos = 0; pos < payload.Count && payload[pos] != 0xFF; )
        {
            // In the T2-MI header, bytes 4 and 5 give the payload length in bits. Byte 2's top
            // four bits give the super-frame index, and byte 7 the PLP id of a baseband-frame
            // packet.
            int length = (payload[pos + 4] << 8 | payload[pos + 5]) / 8;
            superFrames.Add(payload[pos + 2] >> 4);
            int plp = payload[pos + 7];
            perPlp[plp]++;
            if (plp == 1)
            {
                // The baseband-frame data starts after the 6-byte T2-MI header, 3 bytes of frame
                // index, PLP id and reserved, and the 10-byte baseband header. That puts it at
                // offset 19 and makes it length - 13 bytes long.
                byte[] bbData = payload.GetRange(pos + 19, length - 13).ToArray();
                // The bytes 0x47 followed by 0x01 are the sync byte and PID high byte of the in.ts
                // packets.
                fileData |= Enumerable.Range(0, bbData.Length - 1).Any(i => bbData[i] == 0x47 && bbData[i + 1] == 0x01);
            }
            // The 6-byte header, the payload and a 4-byte CRC make up one T2-MI packet.
            pos += 6 + length + 4;
            while (pos < payload.Count && payload[pos] == 0xFF)
                pos++;
        }
        return perPlp;
    }

    [Fact]
    public void StartWritesTheT2miFileWithThePlpsData()
    {
        using (MainForm form = Form(Config("t2mi", tIqFormat.T2MiTs, 2, null)))
        {
            Assert.True(form.StartGeneration());
            Assert.Contains("Generation done: 4 T2 frames.", Log(form, "Generation done"));
        }
        // T2-MI baseband-frame packets: 2 super-frames of 2 T2 frames, 4 + 3 per frame.
        var superFrames = new HashSet<int>();
        bool fileData;
        // Two super-frames of two T2 frames give 4 frames: 4 blocks × 4 = 16 for PLP 0 and 3 × 4 =
        // 12 for PLP 1.
        Assert.Equal(new[] { 16, 12 }, BbFramesPerPlp(Path.Combine(Dir, "t2mi_Ch0.ts"), superFrames, out fileData));
        Assert.Equal(new[] { 0, 1 }, superFrames.OrderBy(i => i));
        Assert.True(fileData);
    }

    [Fact]
    public void APlpFrameLargerThanTheReadBufferIsReadInPieces()
    {
        // 700 blocks of 4016 bytes a T2 frame: more than the encoder's 13056-packet buffer.
        string config = Config("big", tIqFormat.T2MiTs, 1, null);
        // 700 blocks × 4016 bytes = 2,811,200 bytes, above 13056 × 188 = 2,454,528. One
        // super-frame of 2 T2 frames then gives 1400 and 6 BB frames.
        File.WriteAllText(config, File.ReadAllText(config).Replace("num_blocks=\"4\"", "num_blocks=\"700\""), System.Text.Encoding.Unicode);
        using (MainForm form = Form(config))
        {
            Assert.True(form.StartGeneration());
            Assert.Contains("Generation done: 2 T2 frames.", Log(form, "Generation done"));
        }
        bool fileData;
        Assert.Equal(new[] { 1400, 6 }, BbFramesPerPlp(Path.Combine(Dir, "big_Ch0.ts"), new HashSet<int>(), out fileData));
    }

    [Fact]
    public void StopEndsALongRunAndAnotherStartIsRefused()
    {
        using (MainForm form = Form(Config("long", tIqFormat.T2MiTs, 1000000, null)))
        {
            Assert.True(form.StartGeneration());
            // A second start while a run is active returns false and logs the refusal.
            Assert.False(form.StartGeneration());
            Assert.Contains("A run is active", Log(form, "A run is active"));
            form.StopGeneration();
            // The stop ends a run set to 1,000,000 super-frames.
            Assert.Contains("Generation stopped after", Log(form, "Generation stopped"));
        }
    }

    [Fact]
    public void IqOutputAndChannelModelsNeedTheirLicences()
    {
        using (MainForm form = Form(Config("iq", tIqFormat.Iq16Bit, 1, null)))
        {
            form.StartGeneration();
            Assert.Contains("needs a licence for I/Q generation", Log(form, "licence"));
        }
        string config = Config("cm", tIqFormat.T2MiTs, 1, null);
        // The ChannelModelling element is placed directly after DvbT2 by text replacement.
        File.WriteAllText(config, File.ReadAllText(config).Replace("</DvbT2>", "</DvbT2><ChannelModelling enable=\"true\" paths_enable=\"false\" />"), System.Text.Encoding.Unicode);
        using (MainForm form = Form(config))
        {
            form.StartGeneration();
            Assert.Contains("channel modelling needs a licence", Log(form, "licence"));
        }
        // The refused I/Q run left no I/Q file behind.
        Assert.False(File.Exists(Path.Combine(Dir, "iq_Ch0.iq")));
    }

    [Fact]
    public void OpeningAFileWithoutChannelModelsFromAFocusedChannelModelPageStillPaints()
    {
        string plain = Config("plain", tIqFormat.T2MiTs, 1, null);
        string config = Path.Combine(Dir, "chmod.xml");
        File.WriteAllText(config, File.ReadAllText(plain).Replace("</DvbT2>", "</DvbT2><ChannelModelling enable=\"true\" paths_enable=\"true\" />"), System.Text.Encoding.Unicode);
        using (MainForm form = Form(config))
        {
            TabControl pages = Find<TabControl>(form);
            // With channel modelling enabled, the last tab is the channel-model page; a text box
            // on it takes the focus before the plain file is loaded.
            pages.SelectedIndex = pages.TabCount - 1;
            Assert.Equal("Channel model 1", pages.SelectedTab.Text);
            Application.DoEvents();
            Find<TextBox>(pages.SelectedTab).Focus();
            Assert.True(pages.SelectedTab.ContainsFocus);
            form.LoadConfig(plain);
            form.Refresh();
            Application.DoEvents();
            Assert.False(form.IsDisposed);
            // Loading a file without channel models leaves 4 tabs, and the form survives the
            // refresh.
            Assert.Equal(4, pages.TabCount);
            Assert.Contains("Loaded " + plain, Log(form, "Loaded " + plain));
        }
    }

    [Fact]
    public void AnUnreadableTsFileEndsInAnError()
    {
        using (MainForm form = Form(Config("bad", tIqFormat.T2MiTs, 1, Path.Combine(Dir, "missing.ts"))))
        {
            form.StartGeneration();
            // The missing TS file shows up only when generation starts, as a failure line in the
            // log.
            Assert.Contains("Generation failed: Cannot open file " + Path.Combine(Dir, "missing.ts"), Log(form, "failed"));
        }
    }
}
