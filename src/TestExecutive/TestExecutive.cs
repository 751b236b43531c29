using System;
using BasicRepository;
using TestHarness;


namespace TestExecutive
{
    class TestExecutive
    {
        /// <summary>
        /// Expects at least four command line arguments; with fewer, indexing args throws
        /// IndexOutOfRangeException, which the catch below reports.
        /// </summary>
        static void Main(string[] args)
        {
            //Catching exceptions thrown by any of the classes
            try
            {
                Console.WriteLine("\n\n\n*************************************************************************");
                Console.WriteLine("Requirement 1  is fulfilled and can be verified by checking source code");
                BasicRepository.BasicRepository repo = new BasicRepository.BasicRepository();            //New instance of the Basic Repository class
                // args[1] is read before args[0], so a missing path stops the run before any test
                // request is enqueued.
                repo.setPath(args[1]);                                                                  //With the path being the next command line argument
                client Client = new client();                                                           //new instance of the client
                Client.ClientTestRequest(args[0]);                                                      //enqueues the test Requests.


                Console.WriteLine("\n\n\n*************************************************************************");
                Console.WriteLine("Demonstrating Requirement 3 Constructing the test Harness and dequeing requests");
                Creator create = new Creator();                                                         //New instance of the creator class
                // With only three arguments, this line throws after the test requests were already
                // enqueued.
                Client.ClientLogRequest(args[2], args[3]);                                              //Third and Forth Command line arguments are passed to the log request

                Console.WriteLine("\n\n\n*************************************************************************");
                Console.WriteLine("Requirement 9 satisfied in source code. Requirement 10 satisfied by providing the document");
            }
            catch (Exception ex)
            {
                // Only the message is printed, so the exception type and stack trace are lost.
                Console.Write("\n\n  {0}", ex.Message);
            }
        }
    }
}
