/*
 * End-to-end tests that start the built executable as a child process and check its printed output
 * and the log files it leaves. Each run gets a fresh repository copied from the example drivers
 * and code, so logs from one test cannot satisfy another's file checks. Arguments go in this
 * order: request folder, repository, then the log names read back in full and in part.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace TestHarness.Tests
{
    /* Runs TestExecutive.exe under Mono from its own folder, as the README does */
    public class TestExecutiveRunTests
    {
        /// <summary>
        /// Climbs three folders from the test output directory and keeps a trailing slash, since
        /// later paths append names directly.
        /// </summary>
        static readonly string Source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            "../../../src/"));

        static string newFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "harness" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            return folder;
        }

        /* a repository other than the default, holding the example's test drivers and code */
        static string newRepository()
        {
            string repository = newFolder();
            foreach (string dll in Directory.GetFiles(Source + "REPOSITORY", "*.dll"))
                File.Copy(dll, repository + Path.GetFileName(dll));
            return repository;
        }

        static string runTestExecutive(params string[] args)
        {
            // The working directory is the build output, so the relative executable name resolves
            // there.
            var start = new ProcessStartInfo("mono", "TestExecutive.exe " + string.Join(" ", args))
            {
                WorkingDirectory = Source + "TestExecutive/bin/Debug",
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process run = Process.Start(start))
            {
                // Reading all output before waiting avoids blocking when the child fills the pipe.
                string output = run.StandardOutput.ReadToEnd();
                run.WaitForExit();
                // Error paths also exit with zero, so every run passes through here.
                Assert.Equal(0, run.ExitCode);
                return output;
            }
        }

        [Fact]
        public void RunsExampleRequestsAndReadsTheLogsBack()
        {
            string repository = newRepository();
            // The first log name is read back in full and the second in part, as the last
            // assertions show.
            string output = runTestExecutive(Source + "requests", repository, "Ann20161005100000.xml", "Bob20161006113000.xml");

            Assert.True(File.Exists(repository + "Ann20161005100000.xml"));
            Assert.True(File.Exists(repository + "Bob20161006113000.xml"));
            Assert.Contains("returned to the client is :\nTest Author = Ann", output);
            Assert.Contains("Result for : TestDriver2.dll is test passed", output);
            Assert.Contains("Result for : TestDriver3.dll is Attempted to divide by zero.", output);
            Assert.Contains("Client Demanding full Log \nRetrieving logs from repository \nTest Author = Ann", output);
            Assert.Contains("Client Demanding partial Log \nRetrieving logs from repository\nTest Author = Bob", output);
            Assert.Contains("\n Test Result = test passed", output);

            /* a test driver whose library file is not named as its class */
            string requests = newFolder();
            File.Copy(repository + "TestDriver2.dll", repository + "Renamed.dll");
            File.WriteAllText(requests + "Eve.xml", File.ReadAllText(Source + "requests/BobRequest.xml").Replace("Bob", "Eve").Replace("TestDriver2.dll", "Renamed.dll"));
            // The same log is named for both reads, so its full and partial forms both appear.
            output = runTestExecutive(requests, repository, "Eve20161006113000.xml", "Eve20161006113000.xml");
            Assert.Contains("Result for : Renamed.dll is test passed", output);
            Assert.Contains("\nTest Name = CodeToTest2 test\n Test Result = test passed", output);
        }

        [Fact]
        public void ErrorPathsArePrintedAndNoLogIsWritten()
        {
            // With only the request folder given, the missing arguments surface as an index error
            // in the output.
            Assert.Contains("Index was outside the bounds of the array.", runTestExecutive(Source + "requests"));

            string repository = newRepository();
            string requests = newFolder();
            string example = File.ReadAllText(Source + "requests/BobRequest.xml");
            File.WriteAllText(requests + "Missing.xml", example.Replace("Bob", "Cy").Replace("TestDriver2.dll", "NoDriver.dll"));
            // The ../ prefix points a library outside the repository folder.
            File.WriteAllText(requests + "Outside.xml", example.Replace("Bob", "Dee").Replace(">CodeToTest2.dll", ">../CodeToTest2.dll"));
            // Nobody.xml never exists, so the full-log read reports it missing.
            string output = runTestExecutive(requests, repository, "Nobody.xml", "Nobody.xml");

            Assert.Contains(repository + "NoDriver.dll", output);
            Assert.Contains("path \"../CodeToTest2.dll\" is outside of its folder", output);
            // Neither failing request leaves an xml log behind.
            Assert.Empty(Directory.GetFiles(repository, "*.xml"));
            Assert.Contains("Client Demanding full Log \n\n\n  Could not find file \"" + repository + "Nobody.xml\"", output);
        }
    }
}
