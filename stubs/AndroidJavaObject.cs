// Stand-in for Unity's AndroidJavaObject, its bridge to the Java of an Android device, which isn't
// here: the object lives in this machine's java, started on the classes that the build compiled,
// and is reached through the Bridge class beside this file, one call a line.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UnityEngine {
  public class AndroidJavaObject {
    private readonly Process java;

    public AndroidJavaObject(string className, params object[] args) {
      ProcessStartInfo start = new ProcessStartInfo("java") { RedirectStandardInput = true, RedirectStandardOutput = true };
      foreach (object arg in new object[] { "-cp", Path.Combine(AppContext.BaseDirectory, "java"), "Bridge", className }.Concat(args)) {
        start.ArgumentList.Add(arg.ToString());
      }
      java = Process.Start(start);
    }

    public void Call(string methodName, params object[] args) {
      Call<string[]>(methodName, args);
    }

    /// <summary>
    /// The answer is a line of tab-separated strings; T is string[].
    /// </summary>
    public T Call<T>(string methodName, params object[] args) {
      lock (java) {
        java.StandardInput.WriteLine(string.Join("\t", new object[] { methodName }.Concat(args)));
        string answer = java.StandardOutput.ReadLine();
        return (T)(object)(answer.Length == 0 ? new string[0] : answer.Split('\t'));
      }
    }
  }
}
