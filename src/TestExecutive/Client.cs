/*
 * Reads every XML file in a folder and enqueues its text as a request on a new Creator, printing
 * each request as it goes. It then asks a new BasicRepository for two logs, one with the flag true
 * and one with false, and prints both.
 */
using BasicRepository;
using System;
using System.IO;
using TestHarness;

namespace TestExecutive
{
    public class client
    {
        static String xmlToString(String fileName)
        {
            return File.ReadAllText(fileName);
        }
        public void ClientTestRequest(string path)
        {
          // Only the folder's top level is searched, and the file order is not guaranteed; an
          // empty folder enqueues nothing.
          string[] fileEntries = System.IO.Directory.GetFiles(path, "*.xml");
          Console.WriteLine("\n\n\n*************************************************************************");
          Console.WriteLine("Demonstrating requirement 2 Embedded client equeues the request from xml files given on path " + path);
          // Each call makes its own Creator, so requests land on that instance only.
          Creator testharness = new Creator();

          foreach (string fileName in fileEntries)
          { 
          Console.WriteLine("XML Reuest enqueued : \n" + xmlToString(fileName));
              testharness.enQ(xmlToString(fileName));
          }
        }
   
        public void ClientLogRequest(String file1, String file2)
        { 
           try
            {
                BasicRepository.BasicRepository repo = new BasicRepository.BasicRepository();
                Console.WriteLine("\n\n\n*************************************************************************");
                Console.WriteLine("Demonstrating requirement 8 ");
                Console.WriteLine("Client Demanding full Log ");
                // The file name is joined to getPath() with plain concatenation and no separator
                // added.
                Console.WriteLine("Retrieving logs from repository" + repo.getLog(repo.getPath() + file1, true));
                Console.WriteLine("\nClient Demanding partial Log ");
                Console.WriteLine("Retrieving logs from repository" + repo.getLog(repo.getPath() + file2, false));
            }
            catch (Exception ex)
            {
                // If the first getLog throws, the partial log is never requested; only the
                // exception message is printed.
                Console.Write("\n\n  {0}", ex.Message);
            }
        }
    }
}
