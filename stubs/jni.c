/* Stand-in for the native "jni" library that JavaVM.cs binds: there is no JVM, it only keeps which
   threads are attached. GetEnv answers 0 for an attached thread, -2 (JNI_EDETACHED) otherwise. */
static __thread int attached;

int DestroyJavaVM(void) { return 0; }
int AttachCurrentThread(void) { attached = 1; return 0; }
int AttachCurrentThreadAsDaemon(void) { attached = 1; return 0; }
int DetachCurrentThread(void) { attached = 0; return 0; }
int GetEnv(int version) { return attached ? 0 : -2; }
