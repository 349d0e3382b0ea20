// Stand-in for the Java VM behind JNI (Android.Runtime, Java.Lang.Object): Java-side objects,
// classes and method IDs live in one handle table; a Java class is the .NET class that carries
// its Java name in [Register], and a call runs the method that carries the Java name and signature.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
    public class RegisterAttribute : Attribute
    {
        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }

        public RegisterAttribute(string name) => Name = name;

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }
    }

    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    /// <summary>One JNI argument: the handle of a Java-side object.</summary>
    public struct JValue
    {
        internal readonly IntPtr Handle;

        public JValue(Java.Lang.Object value) => Handle = value == null ? IntPtr.Zero : value.Handle;
    }

    public static class JNIEnv
    {
        static readonly List<object> handles = new List<object> { null };
        static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr>();

        static IntPtr NewHandle(object javaObject)
        {
            lock (handles)
            {
                handles.Add(javaObject);
                return (IntPtr)(handles.Count - 1);
            }
        }

        internal static object Resolve(IntPtr handle)
        {
            lock (handles)
                return handles[(int)handle];
        }

        public static IntPtr FindClass(string classname)
        {
            lock (classes)
            {
                if (!classes.TryGetValue(classname, out var handle))
                {
                    Type type = typeof(JNIEnv).Assembly.GetTypes().FirstOrDefault(t =>
                        t.GetCustomAttribute<RegisterAttribute>(false)?.Name == classname);
                    if (type == null)
                        throw new InvalidOperationException("java.lang.NoClassDefFoundError: " + classname);
                    classes[classname] = handle = NewHandle(type);
                }
                return handle;
            }
        }

        /// <summary>"&lt;init&gt;" with "()V" is the class's constructor; any other name is an instance method.</summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            var type = (Type)Resolve(kls);
            MethodBase method = name == "<init>" && signature == "()V"
                ? type.GetConstructor(Type.EmptyTypes)
                : type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m =>
                    m.GetCustomAttribute<RegisterAttribute>(true) is RegisterAttribute r && r.Name == name && r.Signature == signature);
            if (method == null)
                throw new InvalidOperationException("java.lang.NoSuchMethodError: " + name + signature);
            return NewHandle(method);
        }

        public static IntPtr NewObject(IntPtr jclass, IntPtr jmethod) => NewHandle(((ConstructorInfo)Resolve(jmethod)).Invoke(null));

        public static IntPtr NewString(string text) => NewHandle(text);

        public static unsafe bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            var method = (MethodInfo)Resolve(jmethod);
            var args = new object[method.GetParameters().Length];
            for (int i = 0; i < args.Length; i++)
                args[i] = Resolve(parms[i].Handle);
            return (bool)method.Invoke(Resolve(jobject), args);
        }
    }
}

namespace Java.Lang
{
    /// <summary>A C# peer of a Java-side object, known by its handle.</summary>
    public class Object
    {
        public IntPtr Handle { get; }

        public Object(IntPtr handle, JniHandleOwnership transfer) => Handle = handle;

        protected virtual Type ThresholdType => typeof(Object);

        /// <summary>Wraps a handle in T, or in T's Invoker class where T is abstract.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : Object
        {
            if (handle == IntPtr.Zero)
                return null;
            Type type = typeof(T).IsAbstract ? typeof(T).Assembly.GetType(typeof(T).FullName + "Invoker", true) : typeof(T);
            return (T)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { handle, transfer }, null);
        }

        public static implicit operator Object(string value) =>
            value == null ? null : new Object(JNIEnv.NewString(value), JniHandleOwnership.TransferLocalRef);

        public override string ToString() => JNIEnv.Resolve(Handle)?.ToString();
    }
}

namespace Java.Interop
{
    /// <summary>The binding names this namespace in a using directive and calls nothing in it.</summary>
    public static class JavaInteropNamespace { }
}
