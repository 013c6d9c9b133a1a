/*
 * Lists report files in a folder and reads page settings from one report file. SearchReportNames
 * returns full paths of .lst files followed by .lbl files from the top level of the folder only.
 * GetReportProperties scans a file's lines for a [PageLayout] section and maps a few of its
 * key=value entries onto a CombitReport.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UtilitiesCore
{
    public class CombitReportGrabber
    {
        public CombitReportGrabber()
        {

        }

        public List<string> SearchReportNames(string path, string subfolder, bool reportLst = true, bool reportLbl = true)
        {
            List<string> retVal = new List<string>();
            string directoryToScan = path;
            // A null or empty subfolder scans path itself.
            if (!string.IsNullOrEmpty(subfolder))
            {
                directoryToScan = Path.Combine(path, subfolder);
            }
            try
            {
                if (Directory.Exists(directoryToScan))
                {
                    if (reportLst)
                    {
                        foreach (string file in Directory.GetFiles(directoryToScan, "*.lst", SearchOption.TopDirectoryOnly))
                        {
                            retVal.Add(file);
                        }
                    }
                    if (reportLbl)
                    {
                        foreach (string file in Directory.GetFiles(directoryToScan, "*.lbl", SearchOption.TopDirectoryOnly))
                        {
                            retVal.Add(file);
                        }
                    }
                }
            }
            catch { }

            return retVal;
        }

        public CombitReport GetReportProperties(string filename)
        {
            if(File.Exists(filename))
            {
                string[] content = File.ReadAllLines(filename);
                if(content != null)
                {
                    bool inPageLayout = false;
                    CombitReport r = new CombitReport();
                    foreach (string line in content)
                    {
      
                        // The section starts at a line containing [PageLayout] and ends at the
                        // next line containing a closing brace; because the end test runs second,
                        // a line holding both ends the section at once.
                        if(line.Contains("[PageLayout]"))
                        {
                            inPageLayout = true;
                        }

                        if(line.Contains("}"))
                        {
                            inPageLayout = false;
                        }

                        if(inPageLayout && line.Contains("="))
                        {
                            // Only lines with exactly one '=' are used; the whole line is trimmed
                            // but not its parts, so a space before '=' keeps the key from matching
                            // any case.
                            string[] info = line.Trim().Split('=');
                            if(info.Length == 2)
                            {
                                switch(info[0])
                                {
                                    case "PaperFormat":
                                        // Convert.ToInt32 throws on a non-numeric value and
                                        // nothing here catches it; 9 maps to A4, 11 to A5,
                                        // anything else to custom.
                                        int paperFormat = Convert.ToInt32(info[1]);
                                        if (paperFormat == 9)
                                            r.PaperFormat = "A4";
                                        else if (paperFormat == 11)
                                            r.PaperFormat = "A5";
                                        else
                                            r.PaperFormat = "custom";
                                        break;
                                    case "PaperFormat.cx":
                                        // Width and height are divided by 1000; Convert.ToSingle
                                        // parses with the current culture.
                                        r.PaperWidth = Convert.ToSingle(info[1]) / 1000;
                                        break;
                                    case "PaperFormat.cy":
                                        r.PaperHeight = Convert.ToSingle(info[1]) / 1000;
                                        break;
                                    case "PaperFormat.Orientation":
                                        // Only the value 1 means portrait; any other value, or a
                                        // missing entry, leaves IsPortrait false.
                                        r.IsPortrait = info[1] == "1" ? true : false;
                                        break;
                                }
                                
                            }
                        }
                    }

                    return r;
                    
                }
            }

            // A missing file returns null, whereas an existing file without a matching section
            // returns a CombitReport with default values.
            return null;
        }
    }

    public class CombitReport
    {
        public string PaperFormat { get; set; }
        public float PaperWidth { get; set; }
        public float PaperHeight { get; set; }
        public bool IsPortrait { get; set; }
    }
}
