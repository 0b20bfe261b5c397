/*
 * Generates the output of one configuration on a worker thread with the encoder core of Module1
 * and the device API's software modulator: the model is converted to the API parameters, the
 * outputs, output length and channel models are set up, each PLP gets a TsGenerator for its
 * source, and the PLPs' packets are fed to the modulator frame by frame until the output length
 * is reached or Stop is asked. Progress, results and errors go to the log delegate.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;
using Dtapi;
using T2Config;

namespace T2Xpress
{
    /// <summary>
    /// Runs one generation at a time on a background thread. Start launches it, Stop asks it to end
    /// after the current frame, and Wait blocks until it has finished and cleaned up.
    /// </summary>
    internal unsafe class Encoder
    {
        /// <summary>
        /// Called from the worker thread as well as from Start's caller, so the delegate must
        /// accept calls from another thread.
        /// </summary>
        private readonly Action<string> m_Log;
        private Thread m_Thread;
        /// <summary>
        /// Volatile so that the worker's loop, which reads the flag before each frame, sees a Stop
        /// made on another thread.
        /// </summary>
        private volatile bool m_Stop;

        public Encoder(Action<string> log)
        {
            m_Log = log;
        }

        public bool IsRunning
        {
            // False before the first Start and after a run ends. This includes a failed run, since
            // Run catches every exception.
            get { return m_Thread != null && m_Thread.IsAlive; }
        }

        /// <summary>
        /// Starts a run on a copy of the model; refused while a run is active.
        /// </summary>
        public bool Start(TModParams modParams)
        {
            if (IsRunning)
            {
                m_Log("A run is active: stop it before starting another.");
                return false;
            }
            TModParams copy = new TModParams().op_Assign(modParams);
            // Reset before the thread starts, so a Stop left over from an earlier run cannot end
            // the new one at once.
            m_Stop = false;
            m_Thread = new Thread(delegate () { Run(copy); });
            // A background thread does not keep the process alive. A run still active at exit is
            // cut off without Generate's finally cleanup.
            m_Thread.IsBackground = true;
            m_Thread.Start();
            return true;
        }

        public void Stop()
        {
            // Only sets the flag and returns at once; use Wait to block until cleanup is done.
            m_Stop = true;
        }

        public void Wait()
        {
            // Join returns only after Run has returned, which is after Generate's finally block.
            // With no run ever started, it returns at once.
            if (m_Thread != null)
                m_Thread.Join();
        }

        private void Run(TModParams modParams)
        {
            try
            {
                Generate(modParams);
            }
            catch (Exception e)
            {
                // Start has already returned true, so a failure reaches the caller only as this
                // log line, carrying the exception's message alone.
                m_Log("Generation failed: " + e.Message);
            }
        }

        private void Generate(TModParams modParams)
        {
            TDvbT2Params t2Params = modParams.DvbT2Params;
            TIqOutput iqOutput = modParams.IqOutput;
            // These checks run before anything is allocated, so a refused configuration leaves
            // nothing to free.
            if (t2Params == null)
                throw new ApplicationException("the configuration has no DVB-T2 settings.");
            if (!iqOutput.IsT2miOut && !Module1.IsIqLicensed())
                throw new ApplicationException("I/Q output (" + iqOutput.IqFormat + ") needs a licence for I/Q generation, which this system does not have.");
            if (((modParams.ChanModParams0 != null && modParams.ChanModParams0.Enabled) || (modParams.ChanModParams1 != null && modParams.ChanModParams1.Enabled)) && !Module1.IsCmLicensed())
                throw new ApplicationException("channel modelling needs a licence, which this system does not have.");

            int numPlps = t2Params.PlpConfigs.Count;
            T2Encode* encode = (T2Encode*)Alloc(sizeof(T2Encode));
            DtDvbT2Pars* pars = AllocPars(t2Params);
            TpWriter* tpWriter = Module1.TpWriterCreate((TpWriter*)Alloc(sizeof(TpWriter)));
            // The generators live in one zeroed block and are each created before the try. The
            // finally can then destroy all of them, even if opening an earlier source throws.
            TsGenerator* generators = (TsGenerator*)Alloc(numPlps * sizeof(TsGenerator));
            // Room for 13056 packets of 188 bytes, 2,454,528 bytes. This is the largest read asked
            // of a generator.
            byte* buffer = (byte*)Alloc(13056 * 188);
            for (int i = 0; i < numPlps; i++)
                Module1.TsGeneratorCreate(&generators[i]);
            try
            {
                T2ParsConverter.T2ParamsToApiParams(t2Params, iqOutput, pars);
                // With Miso Both or Sum, each RF channel takes two channel models; for example, 3
                // RF channels with Both give 6.
                int perRf = (t2Params.Miso == tMiso.Both || t2Params.Miso == tMiso.Sum) ? 2 : 1;
                Module1.T2EncodeSetChannelModels(encode, t2Params, t2Params.NumRfChans * perRf, modParams.ChanModParams0, modParams.ChanModParams1);
                // The output is opened and its length set before the sources. A source that
                // throws, such as a file with no TS packets, still gets the output closed in the
                // finally.
                Module1.T2EncodeOpenOutput(encode, iqOutput);
                Module1.T2EncodeSetOutputLength(encode, iqOutput, t2Params);
                for (int i = 0; i < numPlps; i++)
                    OpenSource(&generators[i], (TT2PlpParams)t2Params.PlpConfigs[i], t2Params.PlpConfigs);

                SoftModulator modulator = new SoftModulator(pars);
                VirtualOutFunc outFunc = Module1.VirtualOutCallback;
                RbmEventFunc rbmFunc = Module1.RbmEventCallback;
                TestPointFunc tpFunc = Module1.TestPointCallback;
                modulator.SetVirtualOutCallback(encode, outFunc);
                modulator.SetRbmEventCallback(encode, rbmFunc);
                modulator.SetTestPointCallback(tpWriter, tpFunc, t2Params.TestPoints);
                m_Log("Generation started: " + numPlps + " PLPs, " + iqOutput.IqFormat + " output to " + iqOutput.Basename + ".");

                // T2Encode's output length at 274272 counts down to 0; -1 runs until Stop.
                long* left = (long*)((byte*)encode + 274272);
                long numFrames = 0;
                DateTime nextReport = DateTime.Now.AddSeconds(2);
                while (*left != 0 && !m_Stop)
                {
                    for (int i = 0; i < numPlps; i++)
                    {
                        // A frame of a PLP may need more than the buffer holds: it is read in pieces.
                        for (int needed = modulator.PlpBytesNeeded(i), read = 1; needed > 0 && read > 0; needed -= read)
                        {
                            // Requests are rounded up to whole packets and capped at the buffer.
                            // For example, needed 1000 asks (1000+187)/188 = 6 packets, 1128
                            // bytes, while needed 3,000,000 asks 2,454,528.
                            read = Module1.TsGeneratorRead(&generators[i], buffer, Math.Min((needed + 187) / 188 * 188, 13056 * 188));
                            modulator.WritePlpData(i, buffer, read);
                        }
                    }
                    // Each frame is modulated only after every PLP has been given its data for
                    // that frame.
                    modulator.ModulateFrame();
                    // T2EncodeWriteT2Mi drops the frame that ends a T2-MI output (it sets the length
                    // left to 0); only the frames the output holds are counted.
                    if (*left != 0 || !iqOutput.IsT2miOut)
                        numFrames++;
                    // Progress is logged at most about every 2 seconds of wall-clock time, not per
                    // frame count.
                    if (DateTime.Now >= nextReport)
                    {
                        m_Log("Generated " + numFrames + " T2 frames.");
                        nextReport = DateTime.Now.AddSeconds(2);
                    }
                }
                // m_Stop is read first, so a Stop that lands just as the length runs out is still
                // reported as stopped.
                m_Log((m_Stop ? "Generation stopped after " : "Generation done: ") + numFrames + " T2 frames.");
            }
            finally
            {
                // Native teardown comes first: generators, test-point writer, then the output.
                // Only after that is the memory holding those structures freed.
                for (int i = 0; i < numPlps; i++)
                    Module1.TsGeneratorDestroy(&generators[i]);
                Module1.TpWriterDestroy(tpWriter);
                Module1.T2EncodeCloseOutput(encode);
                FreePars(pars, t2Params);
                Marshal.FreeHGlobal((IntPtr)buffer);
                Marshal.FreeHGlobal((IntPtr)generators);
                Marshal.FreeHGlobal((IntPtr)tpWriter);
                Marshal.FreeHGlobal((IntPtr)encode);
            }
        }

        /// <summary>
        /// Opens the PLP's source in its generator.
        /// </summary>
        private static void OpenSource(TsGenerator* generator, TT2PlpParams plp, ArrayList allPlps)
        {
            // A PLP whose source is none of the four types checked below leaves its generator as
            // created, with no source opened.
            TPlpSource source = plp.PlpSource;
            if (source is TPlpInPrbs prbs)
            {
                DtO151Gen* o151Gen = (DtO151Gen*)Module1.@new(2455080);
                Module1.O151GenInit(o151Gen, prbs.Pid, plp.PlpId, prbs.P, prbs.Q);
                generator->m_pO151Gen = o151Gen;
            }
            else if (source is TPlpInFile file)
                OpenFile(generator, file.TsFile, file.TsFileRate, file.PlpTsRate);
            else if (source is TPlpPsInFile psFile)
            {
                OpenFile(generator, psFile.TsFile, psFile.TsFileRate, psFile.PlpTsRate);
                // Set after OpenFile, since it writes into the m_pFileRmx that OpenFile sets up.
                Module1.FileRmxSetPartialStream(generator->m_pFileRmx, psFile.SvcId, psFile.NewTsId);
            }
            else if (source is TPlpVvModel vvModel)
                OpenVvModel(generator, plp.PlpId, vvModel, allPlps);
        }

        private static void OpenFile(TsGenerator* generator, string fileName, int fileRate, int plpRate)
        {
            IntPtr name = Marshal.StringToHGlobalAnsi(fileName);
            try
            {
                Module1.TsGeneratorOpenFile(generator, (sbyte*)name, fileRate, plpRate);
            }
            finally
            {
                // The ANSI copy of the name is freed whether or not opening the file throws.
                Marshal.FreeHGlobal(name);
            }
        }

        /// <summary>
        /// The data PLPs of the model are the PLPs whose V&amp;V source has no common slot interval.
        /// </summary>
        private static void OpenVvModel(TsGenerator* generator, int plpId, TPlpVvModel vvModel, ArrayList allPlps)
        {
            // Data PLPs are the V&V sources with ComSlotItv below 0, this PLP included if it is
            // one. For example, V&V PLPs 3, 1 and 5, with 1 and 5 below 0, give firstDataPlp 1 and
            // numDataPlps 2. With no data PLP, firstDataPlp stays int.MaxValue and the count stays
            // 0.
            int firstDataPlp = int.MaxValue, numDataPlps = 0;
            foreach (TT2PlpParams other in allPlps)
            {
                TPlpVvModel otherModel = other.PlpSource as TPlpVvModel;
                if (otherModel != null && otherModel.ComSlotItv < 0)
                {
                    firstDataPlp = Math.Min(firstDataPlp, other.PlpId);
                    numDataPlps++;
                }
            }
            // Both tables are padded with zeros to the longer length. For example, RunLengths {5,
            // 7, 9} and NumRepetitions {2} give numReps {2, 0, 0}.
            int numChapters = Math.Max(vvModel.RunLengths.Length, vvModel.NumRepetitions.Length);
            int[] numReps = new int[numChapters];
            int[] runLengths = new int[numChapters];
            vvModel.NumRepetitions.CopyTo(numReps, 0);
            vvModel.RunLengths.CopyTo(runLengths, 0);
            fixed (int* pNumReps = numReps, pRunLengths = runLengths)
            {
                // A null or empty file name selects the model generator without a TS file.
                if (vvModel.TsFile == null || vvModel.TsFile == "")
                {
                    // VvModelGenInit copies both tables into new native arrays, so the pinned
                    // managed arrays are needed only during the call.
                    DtVvModelGen* vvModelGen = (DtVvModelGen*)Module1.@new(2455144);
                    Module1.VvModelGenInit(vvModelGen, plpId, firstDataPlp, numDataPlps, vvModel.ComSlotItv, numChapters,
                        vvModel.PlpIdInCommonPlp, vvModel.NumEitPackets, pNumReps, pRunLengths);
                    generator->m_pVvModelGen = vvModelGen;
                    return;
                }
                IntPtr name = Marshal.StringToHGlobalAnsi(vvModel.TsFile);
                try
                {
                    Module1.TsGeneratorOpenVvModelFile(generator, plpId, firstDataPlp, numDataPlps, vvModel.ComSlotItv, numChapters,
                        vvModel.PlpIdInCommonPlp, pNumReps, pRunLengths, (sbyte*)name, vvModel.TsFileRate, vvModel.PlpTsRate, null);
                }
                finally
                {
                    Marshal.FreeHGlobal(name);
                }
            }
        }

        /// <summary>
        /// Every block is zeroed byte by byte, so pointer fields start as null and counts as 0.
        /// Blocks from here must be released with Marshal.FreeHGlobal.
        /// </summary>
        private static void* Alloc(int size)
        {
            byte* memory = (byte*)Marshal.AllocHGlobal(size);
            for (int i = 0; i < size; i++)
                memory[i] = 0;
            return memory;
        }

        /// <summary>
        /// The API parameters with room for every PLP of the main and of each FEF component.
        /// </summary>
        private static DtDvbT2Pars* AllocPars(TDvbT2Params t2Params)
        {
            DtDvbT2Pars* pars = (DtDvbT2Pars*)Alloc(sizeof(DtDvbT2Pars));
            // The main component's PLP array and each FEF component's PLP array are sized from the
            // same model counts that FreePars later walks.
            pars->m_Component.m_PlpConfigs = (DtDvbT2PlpPars*)Alloc(t2Params.PlpConfigs.Count * sizeof(DtDvbT2PlpPars));
            pars->m_FefComponents = (DtDvbT2ComponentPars*)Alloc(t2Params.FefComponents.Count * sizeof(DtDvbT2ComponentPars));
            for (int i = 0; i < t2Params.FefComponents.Count; i++)
                pars->m_FefComponents[i].m_PlpConfigs = (DtDvbT2PlpPars*)Alloc(((TDvbT2CompParams)t2Params.FefComponents[i]).PlpConfigs.Count * sizeof(DtDvbT2PlpPars));
            return pars;
        }

        private static void FreePars(DtDvbT2Pars* pars, TDvbT2Params t2Params)
        {
            // FreePars must get the same t2Params that AllocPars got, since it takes the FEF count
            // from it. Each FEF component's PLP array is freed before the array that holds its
            // pointer.
            for (int i = 0; i < t2Params.FefComponents.Count; i++)
                Marshal.FreeHGlobal((IntPtr)pars->m_FefComponents[i].m_PlpConfigs);
            Marshal.FreeHGlobal((IntPtr)pars->m_FefComponents);
            Marshal.FreeHGlobal((IntPtr)pars->m_Component.m_PlpConfigs);
            Marshal.FreeHGlobal((IntPtr)pars);
        }
    }
}
