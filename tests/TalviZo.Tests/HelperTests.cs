using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace TalviZo.Tests
{
    public class HelperTests
    {
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static bool Logged(string message)
        {
            return QuarevoLogger.MessageQueue.Any(line => line.EndsWith(message));
        }

        [Fact]
        public void LogLinesStayQueuedUntilTheFileCanBeOpened()
        {
            string folder = NewFolder();
            QuarevoLogger.AddLog("[INFO]\tkept for later");

            // A folder cannot be opened as the log file.
            QuarevoLogger.WriteLog(folder);
            Assert.True(Logged("[INFO]\tkept for later"));

            QuarevoLogger.WriteLog(Path.Combine(folder, "log.txt"));
            Assert.Empty(QuarevoLogger.MessageQueue);
            Assert.EndsWith("[INFO]\tkept for later", File.ReadAllLines(Path.Combine(folder, "log.txt")).Last());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void WriteFilesWritesBytesAndTextAndSkipsTheRest()
        {
            string folder = NewFolder();
            QuarevoLogger.MessageQueue.Clear();

            InstallHelpers.WriteFiles(new Dictionary<string, object>
            {
                { Path.Combine(folder, "number.dat"), 42 },
                { Path.Combine(folder, "bytes.dat"), new byte[] { 1, 2, 3 } },
                { Path.Combine(folder, "text.ini"), "[Options]" },
                { Path.Combine(folder, "missing", "skipped.ini"), "[Options]" }
            });

            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(folder, "bytes.dat")));
            Assert.Equal("[Options]", File.ReadAllText(Path.Combine(folder, "text.ini")));
            Assert.False(File.Exists(Path.Combine(folder, "number.dat")));
            Assert.False(Directory.Exists(Path.Combine(folder, "missing")));
            Assert.True(Logged("[ERROR]\tUnable to Write File: number.dat"));
            Assert.DoesNotContain(QuarevoLogger.MessageQueue, line => line.Contains("skipped.ini"));
            Directory.Delete(folder, true);
        }
    }
}
