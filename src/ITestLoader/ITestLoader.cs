///////////////////////////////////////////////////////////////////////////
//                                                                       //
// ITestLoader.cs - interfaces shared by TestHarness and test drivers    //
///////////////////////////////////////////////////////////////////////////

namespace ITestLoader
{
  //----< implemented by the Loader that runs in the child AppDomain >---
  public interface ITestLoader
  {
    /// <summary>
    /// Call this before testHarness, or the log is never reported, because Loader skips the
    /// callback while none is set.
    /// </summary>
    void setCallBack(IReply reply);
    void testHarness(string msg);
  }
  //----< called back by the Loader with the test log >---
  public interface IReply
  {
    /// <summary>
    /// Receives the complete log text once, after all drivers of a request have run.
    /// </summary>
    void getLog(string log);
  }
  //----< implemented by every test driver >---
  public interface ITest
  {
    /// <summary>
    /// True means passed and false means failed. An exception thrown from here becomes the recorded
    /// result.
    /// </summary>
    bool test();
  }
}
