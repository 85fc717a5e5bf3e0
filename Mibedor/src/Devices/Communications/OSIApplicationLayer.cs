/*
 * Passes writes and reads down to a presentation layer, and reaches its session layer to open,
 * close and query the port. Each written stream is kept so that Read can resend it when a reply
 * fails its checksum. When auto-profiling is on and the port is not Ethernet, Read scores
 * successes and checksum errors and adjusts the shared byte arrival gap: it lengthens the gap
 * while retrying after errors and shortens it after a long run of successes.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Mibedor.Devices.Communications
{
    /// <summary>OSI Layer 7</summary>
    internal partial class OSIApplicationLayer : IDisposable
    {
        /// <summary>
        /// Score kept between 0 and MaxHits, starting at 25. A success raises it and a checksum
        /// error lowers it; other codes leave it unchanged.
        /// </summary>
        class StatsArray
        {
            public const uint MaxHits = 50;
            public uint HitCount { get { return hitCount; } }
            public void Reset() { hitCount = MaxHits / 2; }
            public void RecordStats(CommResponseCode code)
            {
                if (code == CommResponseCode.Success)
                {
                    if (hitCount < MaxHits)
                        hitCount++;
                }
                else if (code == CommResponseCode.CheckSumError)
                {
                    if (hitCount > 0)
                        hitCount--;
                }
            }

            private uint hitCount = MaxHits / 2;
        }

        PortDescription sInfo;

        LayerPresentation layer6;

        StatsArray statistics = new StatsArray();
        Stream lastPoll = null;

        private OSIApplicationLayer() { }

        public OSIApplicationLayer(PortDescription info, string options)
        {
            this.sInfo = info;
            this.layer6 = new LayerPresentation(info, options);
        }

        public override string ToString()
        {
            return sInfo.ToString();
        }

        public void Dispose()
        {
            Close();
            // Closes the port first, then disposes the session.
            layer6.Layer5.Dispose();
        }

        public PortManagerType IOType { get { return layer6.Layer5.IOType; } }
        public bool IsOpen { get { return layer6.Layer5.IsOpen; } }

        public CommResponseCode Write(Stream stream)
        {
            // Kept by reference so a failed read can resend the same poll.
            this.lastPoll = stream;
            return layer6.Write(stream);
        }

        public CommResponseCode Read(Stream stream)
        {
            CommResponseCode retval = layer6.Read(stream);
            if (retval == CommResponseCode.Success || retval == CommResponseCode.CheckSumError)
            {
                statistics.RecordStats(retval);
                if (LayerSession.AutoProfile && sInfo.PType != PortType.Ethernet)
                {
                    if (retval == CommResponseCode.CheckSumError)
                    {
                        // Up to three retries, each adding 5 ms to the gap, so 40 can become 55.
                        // Stops at the first result that is not a checksum error; retry results
                        // are not scored.
                        if (LayerSession.ByteArrivalGap < (1000))
                        {
                            for (int i = 1; i < 4; i++)
                            {
                                LayerSession.ByteArrivalGap += 5;
                                layer6.Write(lastPoll);
                                retval = layer6.Read(stream);
                                if (retval != CommResponseCode.CheckSumError)
                                    break;
                            }
                        }
                    }
                    else if (statistics.HitCount >= StatsArray.MaxHits)
                    {
                        if (LayerSession.ByteArrivalGap > 10)
                        {
                            LayerSession.ByteArrivalGap--;
                            statistics.Reset();
                        }
                    }
                }
            }
            return retval;
        }

        public CommResponseCode Read(Stream stream, int count)
        {
            return layer6.Read(stream, count);
        }

        public bool Open(IPortManager iPort)
        {
            return layer6.Layer5.Open(iPort);
        }

        public void Close()
        {
            layer6.Layer5.Close();
        }

    }
}
