///////////////////////////////////////////////////////////////////////////////
// Logger.cs -  Logger Package                                               //
// ver 1.0                                                                   //
// Language:    C#                                                           //
// Platform:    Dell XPS 8900, Core i7, Windows 10                           //
// Application: Basic Test Harness for CSE681                                //
///////////////////////////////////////////////////////////////////////////////
/*
 * Package Operations: Fulfills requirements 6 and 7. Stores and Publishes Test Logs
 * 
 * Logger has extensive commenting in the code blow where methods are described.
 *
 * Build Process: compile with Logger.cs XmlDocument MessageParser.cs BasicRepository.cs
 * 
 * Public Interface :
 *                   startLogging(string msg,SortedDictionary<string,string> testRes_) - starts the creation of the test log.
 *                   getLog() - returns the test log to whoever is calling.
 *                   
 * Required Files: MessageParser - Link Library
 *                  Repository - Link Library
 *                  System - Framework Library
 *                  
 * Maintenance: Developed on Framework version 4.5.2
 */

using MessageParser;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Logger
{
    public class Logger
    {
        string fullLog;
        string simpeLog;
        string Logs;
        /* Creates the actual log file in the form of a XML.*/
        void createLogDoc(string fulLog,string simpleLog,string targetPath)
        {
            XmlDocument doc = new XmlDocument();
            // The two halves are only well-formed together: fullLog opens <testLog> and simpleLog
            // closes it, so they must be joined in this order. Log text is not escaped, so an
            // author, test name or code entry containing < or & makes LoadXml throw XmlException.
            doc.LoadXml(fulLog+simpleLog);
            // Save overwrites any existing file, so two requests from the same author within the
            // same second leave only the later log.
            doc.Save(targetPath);
        }
        /* Starts the creation of the Test Log and generates its path*/
        public void startLogging(string msg,SortedDictionary<string,string> testRes_)
        {
            XmlTest XT = new XmlTest();
            XT.parseMsg(msg);
            /* Gets the tests from the User Test request sent to the test harness.*/
            string log= "\nTest Author = " + XT.getAuthor() + "\nTimeStamp = " + XT.getTimeStamp();
            List<Test> tl = XT.getTestList();
            foreach(Test t in tl)
            {
                /*Then stores them in a log file along with  the test results stored in a dictionary*/
                log = log + "\nTest Name = "+ t.getTestName()+"\nTest Code being tested :";
                foreach(string st in t.getTestCode())
                {
                    // Every code entry, including the last, is followed by " , ".
                    log = log +st+" , ";
                }
                // The indexer throws KeyNotFoundException when a test driver has no entry in
                // testRes_.
                log = log + "\nResult for : "+ t.getTestDriver()+" is "+testRes_[t.getTestDriver()];
            }
            /*BasicRepository has the path of where the test logs need to be stored*/
            BasicRepository.BasicRepository br = new BasicRepository.BasicRepository();
            /* A log is created and stored with  the name refelecting the author and timestamp of when the test was sent.*/
            string path = System.IO.Path.Combine(br.getPath(), toFileName(XT.getAuthor() + XT.getTimeStamp().ToString("yyyyMMddHHmmss")+".xml"));
            // Logs keeps the plain text without the XML tags, and each call replaces the previous
            // request's log.
            Logs = log;
            fullLog = "<testLog> <FullLog> " + log + " </FullLog>";
            /* Simple Log created by filtering for only test author, timestamp and result of the test.*/
            simpeLog = "<SimpleLog>" + getSimpleLog(msg, testRes_) + " </SimpleLog></testLog>";
            Console.WriteLine("\n\n\n*************************************************************************");
            Console.WriteLine("Demonstrating requirement 6 and 7 storing log with filename as " + path);
            /* The test logs are stored*/
            createLogDoc(fullLog, simpeLog, path);
        }
        /* Replaces characters that are not allowed in a file name, so the log stays in the repository folder*/
        private static string toFileName(string name)
        {
            // Path separators count as invalid file name characters, so an author like "a/b"
            // becomes "a_b".
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }
        /*Creates the smal log for each test request*/
        string getSimpleLog(string msg, SortedDictionary<string, string> testRes_)
        {
            // The message is parsed again here, independently of the parse in startLogging.
            XmlTest XT = new XmlTest();
            XT.parseMsg(msg);
            /*Parses the test message to get the author and timestamp*/
            string log = "\nTest Author = " + XT.getAuthor() + "\nTimeStamp = " + XT.getTimeStamp();
            List<Test> tl = XT.getTestList();
            foreach (Test t in tl)
            {
                /*Pulls out the tests and filters to get only test name and result.*/
                log = log + "\nTest Name = " + t.getTestName() + "\n Test Result = " + testRes_[t.getTestDriver()];
            }
            return log;
        }

        /// <summary>
        /// Returns null until startLogging has run.
        /// </summary>
        public string getLog() { return Logs; }
    }
}
