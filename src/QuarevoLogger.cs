/*
 * Buffers log lines in memory and appends them to a file on request. AddLog stamps each message
 * with the time and user name and queues it, and WriteLog drains the queue into the named file.
 * Lines queued between flushes are written together, in order, at the next WriteLog call.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TalviZo
{
    public static class QuarevoLogger
    {
        public static Queue<string> MessageQueue = new Queue<string>();

        public static void AddLog(string message)
        {
            // Fields are tab-separated: a month/day/year time with microseconds, the current user,
            // then the message, which may itself contain a tab after its level tag.
            MessageQueue.Enqueue(string.Format("{0}\t{1}\t{2}", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.ffffff"),
                                               Environment.UserName, message));
        }

        public static void WriteLog(string fileName)
        {
            try
            {
                // Creates the log folder if it is missing. Any failure here or while writing is
                // swallowed, and lines not yet dequeued stay queued for the next call.
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                if (!File.Exists(fileName))
                {
                    File.Create(fileName).Dispose();
                }

                using (FileStream _fileStream = new FileStream(fileName, FileMode.Append, FileAccess.Write))
                {
                    using (StreamWriter _fileWriter = new StreamWriter(_fileStream))
                    {
                        while (MessageQueue.Count > 0)
                        {
                            // Each line is dequeued as it is written, so it reaches the file at
                            // most once.
                            _fileWriter.WriteLine(MessageQueue.Dequeue());
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
