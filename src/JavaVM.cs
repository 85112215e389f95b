/*
 * Declares static native entry points in the "jni" library, each returning the native int result
 * unchanged.
 */
using System.Runtime.InteropServices;

public class JavaVM
{
	[DllImport("jni", EntryPoint="DestroyJavaVM")]
	public static extern int DestroyJavaVM();

	[DllImport("jni", EntryPoint="AttachCurrentThread")]
	public static extern int AttachCurrentThread();

	[DllImport("jni", EntryPoint="DetachCurrentThread")]
	public static extern int DetachCurrentThread();

	/// <summary>
	/// The version argument is passed straight through to the native GetEnv export.
	/// </summary>
	[DllImport("jni", EntryPoint="GetEnv")]
	public static extern int GetEnv(int version);

	[DllImport("jni", EntryPoint="AttachCurrentThreadAsDaemon")]
	public static extern int AttachCurrentThreadAsDaemon();
}
