/*
 * Writes a text log into the app's persistent data folder: construction recreates the file with a
 * header line holding today's date, SaveFile writes one line per call, and CloseFile closes the
 * writer.
 */
using System;
using UnityEngine;
using System.IO;

namespace Assets.Script
{
    public class TestFile
    {
        /// <summary>
        /// The writer stays open from construction until CloseFile; writing after that throws
        /// ObjectDisposedException.
        /// </summary>
        StreamWriter w;
        FileInfo f;

        public TestFile()
        {
            CreateFile();
        }

        public void CreateFile()
        {
            f = new FileInfo(Application.persistentDataPath + "/logcothupro.txt");

            if (!f.Exists)
            {
                w = f.CreateText();
            }
            else
            {
                // A log left by an earlier run is deleted, so each instance starts with an empty
                // file.
                f.Delete();
                w = f.CreateText();
            }

            w.WriteLine("**********************" + DateTime.Today + "*************************");
        }

        public void SaveFile(string loadMessage)
        {
            w.WriteLine(loadMessage);
        }

        public void AppendFile(string mes)
        {
        }

        public void CloseFile()
        {
            w.Close();
        }
    }
}
