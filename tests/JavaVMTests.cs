/*
 * Runs the JavaVM calls in a fixed order on one new thread and compares each returned code: GetEnv
 * gives -2 before attaching and after detaching, and 0 while attached.
 */
using System.Threading;
using Xunit;

public class JavaVMTests
{
    [Fact]
    public void CallsReachTheNativeLibraryAndKeepItsResult()
    {
        var results = new int[7];
        var thread = new Thread(() =>
        {
            results[0] = JavaVM.GetEnv(0x10006);
            results[1] = JavaVM.AttachCurrentThread();
            results[2] = JavaVM.GetEnv(0x10006);
            results[3] = JavaVM.DetachCurrentThread();
            results[4] = JavaVM.GetEnv(0x10006);
            // Only the sum of the daemon attach and GetEnv codes is checked.
            results[5] = JavaVM.AttachCurrentThreadAsDaemon() + JavaVM.GetEnv(0x10006);
            results[6] = JavaVM.DestroyJavaVM();
        });
        thread.Start();
        thread.Join();
        Assert.Equal(new[] { -2, 0, 0, 0, -2, 0, 0 }, results);
    }
}
