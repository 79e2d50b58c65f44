/*
 * Holds voltage/current samples with optional depth, and reads and writes them as comma-separated
 * text with one header line. Open reads the header to decide whether a depth column exists and
 * what its unit is, then parses each row by its field count, converting depth to inches. Save
 * writes the points back with depth labelled in inches, which Open then reads back as inches. Open
 * sets IsDepthEnabled and Save reads it.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Collections.Generic;
using Talvevex.Communication;
namespace Talvevex.CFSoftware
{
    public struct VIPoint
    {
        public float Time;
        public float Voltage;
        public float Current;
        public float DepthInInches;

        public VIPoint(float time, float voltage, float current)
        {
            Time = time;
            Voltage = voltage;
            Current = current;
            // The three-value constructor leaves depth at 0.
            DepthInInches = 0.0f;
        }

        public VIPoint(float time, float voltage, float current, float depthInInches)
            : this(time, voltage, current)
        {
            DepthInInches = depthInInches;
        }
    }

    public class VIPointCollection : List<VIPoint>
    {
        public bool IsDepthEnabled = false;

        public VIPointCollection()
        {

        }

        /// <summary>
        /// Returns the number of points after reading, or -1 if reading or parsing fails. If the
        /// file does not exist, nothing is cleared and the current Count is returned.
        /// </summary>
        public int Open(string fileName)
        {
            bool isError = false;
            if (File.Exists(fileName))
            {
                // Because the list is cleared first, a failure part way leaves only the rows read
                // before it, and -1 is returned.
                Clear();

                try
                {
                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        // The first line holds the field names.
                        float time = 0.0f;
                        string line = reader.ReadLine();

                        string[] values;
                        VIPoint viPoint;
                        DepthUnit originalUnit = DepthUnit.Feet;

                        // An empty file gives a null first line, which throws here and makes Open
                        // return -1.
                        string headerLine = line.ToUpperInvariant();

                        IsDepthEnabled = headerLine.Contains("DEPTH");
                        if (IsDepthEnabled)
                        {
                            // For backwards compatibility, we're going to 
                            // assume the default is feet.
                            originalUnit = DepthUnit.Feet;

                            // Unit matching ignores case because the header was upper-cased; a
                            // depth header naming neither inches nor feet is taken as meters.
                            if (headerLine.Contains("INCHES"))
                            {
                                originalUnit = DepthUnit.Inches;
                            }
                            else if (headerLine.Contains("FEET"))
                            {
                                originalUnit = DepthUnit.Feet;
                            }
                            else // Assume this is metric.
                            {
                                originalUnit = DepthUnit.Meters;
                            }
                        }


                        // Read a line at a time until we reach the end of a file.
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Rows are told apart only by their field count. Single.Parse accepts
                            // the leading space that Save writes after each comma, and both sides
                            // use the same TextFormatter.TextFormat provider.
                            values = line.Split(',');
                            if (values.Length == 2) // Voltage, Current
                            {
                                // Two-field rows get their time from the running counter.
                                viPoint = new VIPoint(time, Single.Parse(values[0], TextFormatter.TextFormat), Single.Parse(values[1], TextFormatter.TextFormat));
                            }
                            else if (values.Length == 3) // Time, Voltage, Current
                            {
                                viPoint = new VIPoint(Single.Parse(values[0], TextFormatter.TextFormat), Single.Parse(values[1], TextFormatter.TextFormat), Single.Parse(values[2], TextFormatter.TextFormat));
                            }
                            else // Time, Voltage, Current, DepthInInches
                            {
                                // Any field count other than 2 or 3 is read as four fields, so a
                                // blank or one-field row throws on values[3] and Open returns -1.
                                // Without DEPTH in the header the unit stays Feet, so such a depth
                                // is converted from feet.
                                float warriorDepth = Single.Parse(values[3], TextFormatter.TextFormat);
                                if (originalUnit != DepthUnit.Inches)
                                {
                                    warriorDepth = ConvertToInches(originalUnit, warriorDepth);
                                }

                                viPoint = new VIPoint(Single.Parse(values[0], TextFormatter.TextFormat), Single.Parse(values[1], TextFormatter.TextFormat), Single.Parse(values[2], TextFormatter.TextFormat), warriorDepth);

                            }

                            Add(viPoint);

                            // The counter advances for every row, including rows that carry their
                            // own time, so a two-field fourth row is stamped 0.015.
                            time += 0.005f;
                        }
                    }
                }
                catch
                {
                    isError = true;
                }
            }
            
            return !isError ? this.Count : -1;
        }

        static float ConvertToInches(DepthUnit originalUnit, float valueToConvert)
        {
            float convertedValue = 0.0f;
            if (originalUnit == DepthUnit.Feet)
            {
                convertedValue = DepthConverter.FeetToInches(valueToConvert);
            }
            else if (originalUnit == DepthUnit.Meters)
            {
                convertedValue = DepthConverter.MetersToInches(valueToConvert);
            }
            else // Inches
            {
                convertedValue = valueToConvert;
            }

            return convertedValue;
        }

        public bool Save(string fileName)
        {
            bool isSaved = true;
            try
            {
                // Overwrites any existing file; if writing fails part way, false is returned and a
                // partial file may remain.
                using (StreamWriter writer = new StreamWriter(fileName, false))
                {

                    string header = "Time(sec), Volts(v), Current(ma)";
                    if(IsDepthEnabled)
                    {
                        // Always labelled inches, because Open converts depths to inches before
                        // storing them.
                        header += string.Format(TextFormatter.TextFormat, ", Warrior Depth(inches)");
                    }


                    writer.WriteLine(header);

                    for (int ndx = 0; ndx < Count; ndx++)
                    {
                        VIPoint viPoint = this[ndx];
                        string textValue = viPoint.Time.ToString(TextFormatter.TextFormat) + ", "
                                         + viPoint.Voltage.ToString(TextFormatter.TextFormat) + ", "
                                         + viPoint.Current.ToString(TextFormatter.TextFormat);

                        if (IsDepthEnabled)
                        {
                            textValue += ", " + viPoint.DepthInInches.ToString(TextFormatter.TextFormat);
                        }

                        writer.WriteLine(textValue);
                    }
                }
            }
            catch
            {
                isSaved = false;
            }

            return isSaved;
        }
    }
}
