/*
 * Unit tests for the queue, the request parser and the logger: the shared request feeds both the
 * parser and the logger, and the logger test then reads the written log back through the
 * repository in full and in simple form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using MessageParser;
using SWTools;
using Xunit;

namespace TestHarness.Tests
{
    public class HarnessTests
    {
        /// <summary>
        /// Two tests; the second carries two library elements so the parser must keep a list, and
        /// the author plus the timestamp make up the log file name expected below.
        /// </summary>
        const string Request = @"<?xml version=""1.0"" encoding=""utf-8"" ?>
<testRequest>
  <author>Ann</author>
  <timeStamp>2016-10-05T10:00:00</timeStamp>
  <test name=""CodeToTest2 test"">
    <testDriver>TestDriver2.dll</testDriver>
    <library>CodeToTest2.dll</library>
  </test>
  <test name=""CodeToTest3 test"">
    <testDriver>TestDriver3.dll</testDriver>
    <library>CodeToTest3.dll</library>
    <library>Helper.dll</library>
  </test>
</testRequest>";

        [Fact]
        public void BlockingQueueIsFifoAndDeQWaitsForEnQ()
        {
            var q = new BlockingQueue<string>();
            q.enQ("first");
            q.enQ("second");
            Assert.Equal(2, q.size());
            Assert.Equal("first", q.deQ());
            Assert.Equal("second", q.deQ());
            Assert.Equal(0, q.size());

            string got = null;
            var reader = new Thread(() => got = q.deQ());
            reader.Start();
            // False after 200 ms shows the reader is still blocked on the empty queue.
            Assert.False(reader.Join(200));
            q.enQ("late");
            // The 5000 ms bound keeps a lost wake-up from hanging the run.
            Assert.True(reader.Join(5000));
            Assert.Equal("late", got);
        }

        [Fact]
        public void ParseMsgReadsAuthorTimeStampAndTests()
        {
            var request = new XmlTest();
            request.parseMsg(Request);
            Assert.Equal("Ann", request.getAuthor());
            Assert.Equal(new DateTime(2016, 10, 5, 10, 0, 0), request.getTimeStamp());
            List<Test> tests = request.getTestList();
            Assert.Equal(2, tests.Count);
            Assert.Equal("CodeToTest2 test", tests[0].getTestName());
            Assert.Equal("TestDriver2.dll", tests[0].getTestDriver());
            // Library elements become the test code list in document order.
            Assert.Equal(new[] { "CodeToTest2.dll" }, tests[0].getTestCode());
            Assert.Equal("TestDriver3.dll", tests[1].getTestDriver());
            Assert.Equal(new[] { "CodeToTest3.dll", "Helper.dll" }, tests[1].getTestCode());
            // Each test copies the request's author and timestamp.
            Assert.Equal("Ann", tests[1].getAuthor());
            Assert.Equal(request.getTimeStamp(), tests[1].getTimeStamp());
        }

        [Fact]
        public void LoggerStoresFullAndSimpleLogInRepository()
        {
            // A unique folder per run, ending in a slash because file paths are built by
            // concatenation.
            string repository = Path.Combine(Path.GetTempPath(), "LoggerTest" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(repository);
            var repo = new BasicRepository.BasicRepository();
            repo.setPath(repository);
            var results = new SortedDictionary<string, string>
            {
                { "TestDriver2.dll", "test passed" },
                { "TestDriver3.dll", "Attempted to divide by zero." }
            };
            // The assertions expect the log in the folder given to setPath, with one result per
            // driver file name.
            new Logger.Logger().startLogging(Request, results);

            string file = repository + "Ann20161005100000.xml";
            Assert.True(File.Exists(file));
            string full = repo.getLog(file, true);
            Assert.Contains("Test Code being tested :CodeToTest3.dll , Helper.dll , ", full);
            Assert.Contains("Result for : TestDriver3.dll is Attempted to divide by zero.", full);
            // Passing false selects the simple log, which the last assertion shows leaves out the
            // tested code.
            string simple = repo.getLog(file, false);
            Assert.Contains("Test Name = CodeToTest2 test\n Test Result = test passed", simple);
            Assert.DoesNotContain("Test Code", simple);
        }
    }
}
