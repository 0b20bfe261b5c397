/*
 * Tests the configuration model by loading it from XML, saving it and loading it again, comparing
 * it, deep-copying it and handling the VV-model PLP source. Every model is built through Load,
 * which parses the XML into ModulationParameters and then fills an empty TModParams with
 * FromXmlParams. LoadFile reads TwoPlps.xml on each call, so two calls give separate but equal
 * models. This lets a test change one model and compare it with a fresh one.
 */
using System.IO;
using T2Config;
using Xunit;

public class ModelTests
{
    /// <summary>
    /// The result depends only on the XML string, so the output of a save can be fed straight back
    /// in.
    /// </summary>
    static TModParams Load(string xml)
    {
        TModParams model = new TModParams();
        model.FromXmlParams(ModulationParameters.FromXml(xml));
        return model;
    }

    static TModParams LoadFile()
    {
        // The file is found next to the test assembly, so it has to be copied to the output
        // directory.
        return Load(File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "TwoPlps.xml")));
    }

    /// <summary>
    /// The cast makes a test fail with InvalidCastException if a PLP entry is not TT2PlpParams.
    /// </summary>
    static TT2PlpParams Plp(TDvbT2CompParams comp, int i)
    {
        return (TT2PlpParams)comp.PlpConfigs[i];
    }

    [Fact]
    public void LoadReadsEveryPart()
    {
        TModParams model = LoadFile();
        TDvbT2Params t2 = model.DvbT2Params;
        Assert.Equal(tBandwidth.T2_BW_8_MHZ, t2.Bandwidth);
        Assert.Equal(tFftMode.T2_MODE_16K, t2.FftMode);
        Assert.Equal(tT2Version.T2_1V3_1, t2.T2Version);
        Assert.Equal(3, t2.PaprConfig.L1ExtLength);
        Assert.True(t2.PaprConfig.TrP2Only);
        Assert.Equal(tPaprTrAlgorithm.PaprTrV131, t2.PaprConfig.TrAlgorithm);
        Assert.True(t2.TxSigConfig.TxSigFefEnable && !t2.TxSigConfig.TxSigAuxEnable);
        Assert.Equal(5, t2.TxSigConfig.TxSigFefId2);
        // Assert.IsType returns the source already typed, and packing its fields into one array
        // checks all three in a single assert.
        TPlpInPrbs prbs = Assert.IsType<TPlpInPrbs>(Plp(t2, 0).PlpSource);
        Assert.Equal(new[] { 4097, 1, 9 }, new[] { prbs.Pid, prbs.P, prbs.Q });
        TPlpPsInFile ps = Assert.IsType<TPlpPsInFile>(Plp(t2, 1).PlpSource);
        Assert.Equal(new[] { 38000000, 7, 0, 20000000 }, new[] { ps.TsFileRate, ps.SvcId, ps.NewTsId, ps.PlpTsRate });
        Assert.Equal(tIssy.Short, Plp(t2, 1).Issy);
        Assert.True(Plp(t2, 1).AllOtherPlpInBand);
        // A FEF component carries its own PLP list, which the same Plp helper reads.
        TDvbT2CompParams fef = (TDvbT2CompParams)t2.FefComponents[0];
        Assert.Equal(100, fef.ComponentStartTime);
        Assert.Equal("lite.ts", Assert.IsType<TPlpInFile>(Plp(fef, 0).PlpSource).TsFile);
        Assert.Equal(2, model.ChanModParams0.TxmitPaths.Count);
        Assert.Equal(25.0, model.ChanModParams0.SnrDb);
        Assert.Equal(120.0, ((TChModPathParams)model.ChanModParams0.TxmitPaths[1]).SpeedKmph);
        Assert.Equal(tCmType.uqCONSTANT_DOPPLER, ((TChModPathParams)model.ChanModParams1.TxmitPaths[0]).Type);
        Assert.True(model.IqOutput.IsT2miOut);
        Assert.Equal(4100, model.IqOutput.T2miPcrPid);
        // A saved false must load as false, not keep the default true.
        Assert.False(model.IqOutput.T2miEncodeFef);
    }

    [Fact]
    public void SaveAndReloadGivesAnEqualModel()
    {
        TModParams model = LoadFile();
        // The saved text goes back through Load, so Equals checks that saving and loading agree on
        // every field it compares.
        string saved = model.ToXmlParams().Xml;
        Assert.True(Load(saved).Equals(model));
        // These strings fix the text form: the in-band PLP list is written as elements with a
        // plp_id attribute, and enums are written by name.
        Assert.Contains("<OtherPlpInBand plp_id=\"1\" />", saved);
        Assert.Contains("bandwidth=\"T2_BW_8_MHZ\"", saved);
    }

    [Fact]
    public void EqualitySeesOneChangedValueAnywhere()
    {
        TModParams model = LoadFile();
        TModParams other = LoadFile();
        Assert.True(model.Equals(other));
        // Both copies get a one-element array with different contents, so Equals has to compare
        // the array values.
        Plp(other.DvbT2Params, 1).OtherPlpInBand = new[] { 3 };
        Plp(model.DvbT2Params, 1).OtherPlpInBand = new[] { 2 };
        Assert.False(model.Equals(other));
        // Each case reloads a fresh copy, so each assert tests one change on its own.
        other = LoadFile();
        ((TChModPathParams)other.ChanModParams1.TxmitPaths[0]).PhaseDeg = 46;
        Assert.False(LoadFile().Equals(other));
        other = LoadFile();
        // The changed value sits inside a FEF component's PLP source, so Equals has to reach that
        // far down.
        Plp((TDvbT2CompParams)other.DvbT2Params.FefComponents[0], 0).PlpSource = new TPlpInFile("lite.ts", 5000000, 1);
        Assert.False(LoadFile().Equals(other));
    }

    [Fact]
    public void CopyIsEqualAndIndependent()
    {
        TModParams model = LoadFile();
        // op_Assign fills the new model from the loaded one and returns it. The edits below check
        // that paths, PLP sources, PAPR and TX signalling settings are copied and not shared.
        TModParams copy = new TModParams().op_Assign(model);
        Assert.True(copy.Equals(model));
        ((TChModPathParams)copy.ChanModParams0.TxmitPaths[1]).DelayUs = 9;
        Plp(copy.DvbT2Params, 0).PlpSource = new TPlpVvModel(new[] { 1, 2 }, new int[0], -1, 0, -1, 0, "", 0);
        // 1.5 is the delay loaded from the file; it stays unchanged after the copy is edited.
        Assert.Equal(1.5, ((TChModPathParams)model.ChanModParams0.TxmitPaths[1]).DelayUs);
        Assert.IsType<TPlpInPrbs>(Plp(model.DvbT2Params, 0).PlpSource);
        Assert.False(copy.Equals(model));
        copy.DvbT2Params.PaprConfig.L1ExtLength = 9;
        copy.DvbT2Params.TxSigConfig.TxSigFefId2 = 1;
        Assert.Equal(3, model.DvbT2Params.PaprConfig.L1ExtLength);
        Assert.Equal(5, model.DvbT2Params.TxSigConfig.TxSigFefId2);
    }

    [Fact]
    public void VvModelSourceRoundTripsAndComparesThroughTheBaseType()
    {
        TModParams model = LoadFile();
        TPlpSource common = new TPlpVvModel(new int[0], new[] { 3, 4 }, 2, 1, 5, 100, "c.ts", 200);
        Plp(model.DvbT2Params, 0).PlpSource = common;
        // The source is saved and reloaded inside a whole model, not on its own.
        TPlpSource reloaded = Plp(Load(model.ToXmlParams().Xml).DvbT2Params, 0).PlpSource;
        Assert.True(reloaded.Equals(common));
        // The reloaded value is typed as TPlpSource, and a source of another type compares
        // unequal.
        Assert.False(reloaded.Equals(new TPlpInPrbs(1, 0, 0, 100)));
        Assert.True(common.MyClone().Equals(common));
        // Chapter i pairs run length i with repetition count i: order and pairing count.
        Assert.False(new TPlpVvModel(new[] { 1, 2 }, new[] { 3, 4 }, 2, 1, 5, 100, "c.ts", 200).Equals(
                     new TPlpVvModel(new[] { 2, 1 }, new[] { 3, 4 }, 2, 1, 5, 100, "c.ts", 200)));
        // Swapping the values of the second array also makes the sources unequal.
        Assert.False(new TPlpVvModel(new[] { 1, 2 }, new[] { 3, 4 }, 2, 1, 5, 100, "c.ts", 200).Equals(
                     new TPlpVvModel(new[] { 1, 2 }, new[] { 4, 3 }, 2, 1, 5, 100, "c.ts", 200)));
    }
}
