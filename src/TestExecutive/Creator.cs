/*
 * Takes test-request strings from a static BlockingQueue and runs each one in its own child
 * AppDomain. For each request it loads the "Loader" assembly into the new domain, gets an
 * ITestLoader proxy, hands it a Callback, runs the request and then unloads the domain. The
 * constructor drains whatever is queued when it is built. enQ and deQ use the same static queue,
 * which is shared by every Creator instance.
 */
using SWTools;
using System;
using System.Runtime.Remoting;
using System.Security.Policy;
using System.Reflection;
using ITestLoader;

namespace TestHarness
{
    /// <summary>
    /// Deriving from MarshalByRefObject means the child domain receives a proxy, so its getLog
    /// calls run back in this domain.
    /// </summary>
    public class Callback : MarshalByRefObject, IReply
    {
        public void getLog(string log)
        {
            Console.WriteLine("\n\n\n*************************************************************************");
            Console.WriteLine("Demonstrating requirement 4 : getlog function derived from an interface returning Log string (child AppDomain calling back)");
            Console.Write("The string representation of the logs returned to the client is :{0} ", log);
        }
    }
    public class Creator
    {
        
        public void enQ(string msg)
        {
            q.enQ(msg);
        }
       

        public Creator()
        {
            // Each dequeued message gets its own domain, so three queued requests create and
            // unload three domains one after another.
            while (q.size() != 0)
            {
                CreateChildAppDomain(q.deQ());
            }
        }

        public string deQ()
        {
            return q.deQ();
        }

     private static  void showAssemblies(AppDomain ad)
     {
        Assembly[] assemblies = ad.GetAssemblies();
        foreach (Assembly assembly in assemblies)
           Console.Write("\n  {0}", assembly);
     }
     [LoaderOptimization(LoaderOptimization.MultiDomainHost)]
     [STAThread]
     public void CreateChildAppDomain(string msg)
     {
        Console.WriteLine("\n\n\n*************************************************************************");
	    Console.Write("\n Demonstrating Requirement 5 Creating the child AppDomain  ");

        try
       {
          AppDomain defaultDM = AppDomain.CurrentDomain;
          Console.Write("\n  Starting in AppDomain {0}\n", defaultDM.FriendlyName);
       
		  AppDomainSetup adSetup = new AppDomainSetup();
          // The child domain resolves "Loader" and its dependencies from the current working
          // directory.
          adSetup.ApplicationBase = "file:///" + Environment.CurrentDirectory;
          Evidence evidence = AppDomain.CurrentDomain.Evidence;
          
          AppDomain ad = AppDomain.CreateDomain("ChildDomain", evidence,adSetup);
          // Stored under "RepoPath" so code in the child domain can read it with GetData.
          ad.SetData("RepoPath", new BasicRepository.BasicRepository().getPath());
          ad.Load("Loader");
          showAssemblies(ad);
          Console.Write("\n\n");

          ObjectHandle local = ad.CreateInstance("Loader", "TestHarness.Loader");
          ITestLoader.ITestLoader testHarness = (ITestLoader.ITestLoader)local.Unwrap();
          Console.Write("\n  {0}", testHarness);
          Callback callback = new Callback();
          testHarness.setCallBack(callback);
          testHarness.testHarness(msg);
          // Reached only when the test run returns normally, since the catch just prints the
          // message.
          AppDomain.Unload(ad);
          Console.Write("\n\n");
        
}
       catch (Exception ex)
       {
          Console.Write("\n  {0}\n\n", ex.Message);
       }
    }
    private static BlockingQueue<string> q = new BlockingQueue<string>();
    }
}
