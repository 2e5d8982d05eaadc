using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;

/// <summary>
/// Loads the third party DLLs that are stored as embedded resources in the executable,
/// directly from memory where possible, otherwise from a copy in the temp directory.
/// </summary>
public class EmbeddedAssembly {
  /// <summary>
  /// Keyed by assembly full name, which is the name AssemblyResolve asks for. Created lazily on the
  /// first Load.
  /// </summary>
  static Dictionary<string, Assembly> dic;

  public static void Load(String embeddedResource, String fileName) {

    if (dic == null) {
      dic = new Dictionary<string, Assembly>();
    }

    byte[] ba = null;
    Assembly asm = null;
    var currentAssembly = Assembly.GetEntryAssembly();

    using(var stm=currentAssembly.GetManifestResourceStream(embeddedResource)) {

      // Either the file is not existed or it is not mark as embedded resource
      if (stm==null) {
        throw new Exception(embeddedResource + " is not found in Embedded Resources.");
      }

      // Get byte[] from the file from embedded resource
      ba = new byte[(int) stm.Length];
      stm.Read(ba, 0, (int) stm.Length);
      try {
        // Loading from bytes fails for assemblies that are not purely managed. On failure it falls
        // through to the temp-file path, which uses the same bytes.
        asm = Assembly.Load(ba);
        // Add throws on a duplicate full name, so each assembly can be loaded only once per
        // process.
        dic.Add(asm.FullName, asm);
        return;
      }
      catch {
        // Couldnt load assembly from memory
      }

    }

    // Either its has unmanaged assemblies or some other errors
    // Write it and Load from local directory
    // note: you need to have write permission
    bool fileOk = false;

    string tempFile = "";

    using(var sha1=new SHA1CryptoServiceProvider()) {
      string fileHash = BitConverter.ToString(sha1.ComputeHash(ba)).Replace("-", string.Empty);

      tempFile = Path.GetTempPath()+fileName;

      // An existing temp copy is reused only when its SHA-1 matches the embedded bytes; otherwise
      // it is overwritten.
      if (File.Exists(tempFile)) {
        byte[] bb = File.ReadAllBytes(tempFile);
        string fileHash2 = BitConverter.ToString(sha1.ComputeHash(bb)).Replace("-", string.Empty);

        if (fileHash==fileHash2) {
          fileOk=true;
        }
        else {
          fileOk=false;
        }
      }
      else {
        fileOk=false;
      }
    }

    if (!fileOk) {
      File.WriteAllBytes(tempFile, ba);
    }

    asm = Assembly.LoadFile(tempFile);
    dic.Add(asm.FullName, asm);
  }

  static public Assembly Get(string assemblyFullName) {
    if (dic == null || dic.Count==0) {
      return null;
    }

    if (dic.ContainsKey(assemblyFullName)) {
      return dic[assemblyFullName];
    }

    return null;
  }

  static public void initialize(string nameSpace, List<string> assemblies) {

    string EmbeddedLoc;
    foreach (var fileName in assemblies) {
      EmbeddedLoc = string.Format("{0}.{1}", nameSpace, fileName);
      EmbeddedAssembly.Load(EmbeddedLoc, fileName);
    }

    // Registered after all loads. Returning null for an unknown name lets normal resolution fail
    // as usual.
    AppDomain.CurrentDomain.AssemblyResolve+=new ResolveEventHandler(CurrentDomain_AssemblyResolve);
  }

  static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args) {
    return EmbeddedAssembly.Get(args.Name);
  }
}
