///////////////////////////////////////////////////////////////////////////
//                                                                       //
// Loader.cs - contain a method to load a DLL in TestHarness             //
///////////////////////////////////////////////////////////////////////////

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Activation;
using ITestLoader;


namespace TestHarness
{
  /////////////////////////////////////////////////////////////////////
  // Loader class
  ///////////////
  public class Loader : MarshalByRefObject, ITestLoader.ITestLoader
  {

    AppDomain ad = null;
    IReply reply_ = null;
    List<TestData> testDrivers = new List<TestData>();
    /// <summary>
    /// Name is the DLL's file name without extension, not the driver's class name. It becomes the
    /// result key.
    /// </summary>
    struct TestData
    {
      public string Name;
      public ITest testDriver;
    }

    public virtual void setCallBack(IReply reply)
    {
      reply_ = reply;
    }
    //----< loader constructor grabs the current AppDomain >------
    /*
     * Creating the constructor for Loader class to access the 
     * current AppDomain. 
     */
    public Loader()
    {
      ad = AppDomain.CurrentDomain;
    }
    //----< load each DLL and store their instance and test driver name >--------
    private bool LoadTests(string path)
    {
      try
      {
        //Get directory and file name
        string[] files = Directory.GetFiles(path, "*.dll");
        foreach (string file in files)
        {
          //Load file and its instance in AppDomain
          Console.Write("\n  loading: \"{0}\"", file);
          // The assembly loads into the child domain and is released only when that domain is
          // unloaded.
          Assembly asm = Assembly.LoadFrom(file);
          Type[] types = asm.GetExportedTypes();
          foreach (Type type in types)
          {
            // Every exported class assignable to ITest is created through its parameterless
            // constructor. Several drivers in one DLL share one Name.
            if (type.IsClass && typeof(ITest).IsAssignableFrom(type))
            {
              ITest testDriver = (ITest)Activator.CreateInstance(type);
              TestData td;
              td.Name = Path.GetFileNameWithoutExtension(file);
              td.testDriver = testDriver;
              testDrivers.Add(td);
            }
          }
        }
        Console.Write("\n");
      }
      catch (Exception ex)
      {
        // A failure in any file fails the whole load, even if earlier files already yielded
        // drivers.
        Console.Write("\n\n  {0}\n\n", ex.Message);
        return false;
      }
      // False also when no driver was found, so run is reached only with at least one driver.
      return testDrivers.Count > 0;
    }
    //----< run the test driver by executing test method and logging the result >---
    private void run( string msg)
    {
      // Sorted keys put the log in DLL-name order whatever the load order. Keys take the form
      // "TestDriver2.dll".
      SortedDictionary<string, string> testresult = new SortedDictionary<string, string>();
      if (testDrivers.Count == 0) return;
      //Run test driver
      foreach (TestData td in testDrivers)
      {
        Console.Write("\n  testing {0}", td.Name);
        try
        {
          if (td.testDriver.test())
          {
            Console.Write("\n  test passed");
            testresult.Add(td.Name + ".dll", "test passed");
          }
          else
          {
            Console.Write("\n  test failed");
            testresult.Add(td.Name + ".dll", "test failed");
          }
        }
        catch (Exception ex)
        {
          Console.Write("\n  {0}\n\n", ex.Message);
          // The exception text is kept as the result, e.g. "Attempted to divide by zero.".
          testresult.Add(td.Name + ".dll", ex.Message);
        }
      }
      //Log the result of test driver
      Logger.Logger log = new Logger.Logger();
      log.startLogging(msg,testresult);
      if(reply_ != null)
      reply_.getLog(log.getLog());
    }
    //parse input message in xml format
    private string parseString(string msg)
    {
      try
      {  
        BasicRepository.BasicRepository br = new BasicRepository.BasicRepository();
        var incomingMsg = new MessageParser.XmlTest();
        incomingMsg.parseMsg(msg);
        string path = null;
        //Parse xml to get the test driver and its relative test code
        foreach (var m in incomingMsg.getTestList())
        {
          // For example, author Ann with 2016-10-05T10:00:00 gives "Ann20161005100000". Every test
          // of one request shares this folder.
          var folderName = m.getAuthor() + m.getTimeStamp().ToString("yyyyMMddHHmmss");
          // This path is relative to the working directory, not to the assembly.
          var tempRoot = "../../temp";
          //temp last working directory
          path = combineWithin(tempRoot, folderName);
          if (!Directory.Exists(path))
          {
            Directory.CreateDirectory(path);
          }
          //Load Test driver from repository
          var repoFile = combineWithin(br.getPath(), m.getTestDriver());
          var tempFile = combineWithin(path, m.getTestDriver());
          // Overwrite is on, so resending a request replaces its earlier copies.
          File.Copy(repoFile, tempFile, true);
          //Load Test code from repository
          foreach (var n in m.getTestCode())
          {
            repoFile = combineWithin(br.getPath(), n);
            tempFile = combineWithin(path, n);
            File.Copy(repoFile, tempFile, true);
            // Clears read-only, so a later copy with overwrite can replace this file.
            File.SetAttributes(tempFile, FileAttributes.Normal);
          }
        }
        // Because all tests share one folder, the last path covers them all. The result is null
        // for a request with no tests or after any failure.
        return path;
      }
      catch (Exception ex)
      {
        Console.Write("\n  {0}\n\n", ex.Message);
        return null;
      }
    }
    //combine a folder and a name, requiring the result to stay inside the folder
    private static string combineWithin(string baseDir, string name)
    {
      // An empty base means the current directory.
      string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
      string sep = System.IO.Path.DirectorySeparatorChar.ToString();
      // The trailing separator stops "temp" from matching a sibling such as "temp2".
      if (!root.EndsWith(sep))
        root += sep;
      string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, name));
      // An absolute name replaces root in Combine and fails StartsWith. The length check rejects
      // names resolving to the folder itself, such as ".".
      if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase) || full.Length == root.Length)
        throw new ArgumentException("path \"" + name + "\" is outside of its folder");
      // Returns the unresolved combination, so a relative base stays relative.
      return System.IO.Path.Combine(baseDir, name);
    }
    //testHarness requirement 1& 2
    public virtual void testHarness( string msg )
    {
      try
      {
        string path = parseString(msg);
        if (path == null)
        {
          System.Console.Write("\n  Please enter path to libraries on command line\n\n");
          return;
        }
        // A fresh Loader per request keeps drivers from an earlier request out of this run. The
        // reply is passed on so the new loader can report.
        Loader loader = new Loader();
        loader.setCallBack(reply_);
        if (loader.LoadTests(path))
        loader.run(msg);
        else
        System.Console.Write("\n  couldn't load tests");
        Console.Write("\n\n");
      }
      catch (Exception ex)
      {
        Console.Write("\n  {0}\n\n", ex.Message);
      }
    }
  }
}
