/*
 * Replays voltage and current points from a plot file as logging-transmit packets, at most one per
 * 10 ms, and pads the file to a requested length with default points.
 */
using System;
using System.Diagnostics;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
    public class DemoPlotReader
    {
        private int m_Index = 0;
        private VIPointCollection m_Points;
        private Stopwatch m_Stopwatch = new Stopwatch();
        public DemoPlotReader(string path, int durationSec, int pointsPerSec)
        {
            m_Points = new VIPointCollection();
            m_Points.Open(path);
            // For example, 100 points per second for 5 s needs 500; a file with 320 points gets
            // 180 default points, and a longer file is kept whole.
            int needMore = (pointsPerSec * durationSec) - m_Points.Count;
            if (needMore > 0)
            {
                VIPoint p = new VIPoint();
                for (int i = 0; i < needMore; i++)
                {
                    m_Points.Add(p);
                }
            }
        }

        public byte[] GetNextPoint()
        {
            byte [] raw = null;
            if (m_Index < m_Points.Count)
            {
                
                if (!m_Stopwatch.IsRunning)
                {
                    m_Stopwatch.Start();
                }
                // Busy-waits on the CPU until 10 ms have passed since the previous point, or since
                // the first call started the stopwatch.
                do
                {
                } while (m_Stopwatch.ElapsedMilliseconds < 10);
                m_Stopwatch.Reset();
                m_Stopwatch.Start();
                CommandProtocolA command = new CommandProtocolA(CommandId.LoggingTransmit);
                command.Data = (short)m_Points[m_Index].Voltage;
                // Current is divided by 10 before the truncating cast, so 1234 is sent as 123;
                // voltage is sent without scaling.
                command.DataAD2 = (short)(m_Points[m_Index].Current / 10f);
                raw = command.GetRawPacketCopy();
                m_Index++;
            }
            // Null once all points have been sent; the reader does not restart.
            return raw;
        }
    }
}
