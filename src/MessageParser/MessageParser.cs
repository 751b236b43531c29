///////////////////////////////////////////////////////////////////////////////
// MessageParser.cs - parses the XML test request sent to the test harness  //
///////////////////////////////////////////////////////////////////////////////
/*
 * Public Interface :
 *                   XmlTest.parseMsg(string msg) - reads author, timestamp and tests of a request.
 *                   XmlTest.getAuthor(), getTimeStamp(), getTestList()
 *                   Test.getTestName(), getAuthor(), getTimeStamp(), getTestDriver(), getTestCode()
 */

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace MessageParser
{
    /* One test of a request: its driver and the code it tests*/
    public class Test
    {
        string testName;
        string author;
        DateTime timeStamp;
        string testDriver;
        List<string> testCode;

        /// <summary>
        /// The code list is stored as given, so the caller's later changes to that list show
        /// through getTestCode.
        /// </summary>
        public Test(string name, string auth, DateTime time, string driver, List<string> code)
        {
            testName = name;
            author = auth;
            timeStamp = time;
            testDriver = driver;
            testCode = code;
        }

        public string getTestName() { return testName; }
        public string getAuthor() { return author; }
        public DateTime getTimeStamp() { return timeStamp; }
        public string getTestDriver() { return testDriver; }
        public List<string> getTestCode() { return testCode; }
    }

    /* A test request: author, timestamp of when it was sent, and its tests*/
    public class XmlTest
    {
        string author;
        DateTime timeStamp;
        List<Test> testList = new List<Test>();

        public void parseMsg(string msg)
        {
            // Malformed XML throws here, before any field is changed.
            XElement request = XDocument.Parse(msg).Root;
            // A missing author element casts to null. A missing or badly formatted timeStamp
            // throws on the DateTime cast.
            author = (string)request.Element("author");
            timeStamp = (DateTime)request.Element("timeStamp");
            // Every test copies the request's author and timestamp, and its library elements keep
            // document order. testList is never cleared, so parsing a second message appends to
            // the first one's tests.
            foreach (XElement t in request.Elements("test"))
                testList.Add(new Test((string)t.Attribute("name"), author, timeStamp, (string)t.Element("testDriver"),
                    t.Elements("library").Select(l => l.Value).ToList()));
        }

        public string getAuthor() { return author; }
        public DateTime getTimeStamp() { return timeStamp; }
        public List<Test> getTestList() { return testList; }
    }
}
