using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using T2Config;
using T2Controls;
using T2Xpress;
using Xunit;

public class MainFormTests
{
    static readonly string Config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TwoPlps.xml");

    static T Find<T>(Control parent) where T : Control
    {
        foreach (Control child in parent.Controls)
        {
            T found = child as T ?? Find<T>(child);
            if (found != null)
                return found;
        }
        return null;
    }

    static string Log(MainForm form)
    {
        for (int i = 0; i < 20; i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        return string.Join("\n", Find<LogMsgControl>(form).Controls.OfType<ListBox>().Single().Items.Cast<string>());
    }

    [Fact]
    public void EditsInTheEditorsAreSavedToTheFile()
    {
        string saved = Path.GetTempFileName();
        StartupParams.ParseStartUpParams(new[] { "-f", Config });
        using (MainForm form = new MainForm())
        {
            form.Show();
            PlpParams plpParams = Find<PlpParams>(form);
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
            Assert.Contains("Saved " + saved, Log(form));
        }
        TModParams model = new TModParams();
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
        File.WriteAllText(broken, "<ModulationParameters><DvbT2>");
        StartupParams.ParseStartUpParams(new string[0]);
        using (MainForm form = new MainForm())
        {
            form.Show();
            form.LoadConfig(broken);
            Assert.Contains("Error loading " + broken, Log(form));
        }
        File.Delete(broken);
    }
}
