using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace InstallerWpfApp.Source
{
  /// <summary>
  /// A per-user single-instance guard that keeps one named mutex for each MutexType.
  /// </summary>
  public class MutexManager
  {
    private static MutexManager _instance;
    private static object _lockInstance = new Object();
    private const string SingleInstanceMutexUniqueId = "B0D112BB-6EA8-4BDA-AB89-C6B64A84358C";

    private Dictionary<MutexType, Mutex> _mutexes;
    
    public static MutexManager Instance
    {
      get
      {
        lock (_lockInstance)
        {
          if (_instance == null) _instance = new MutexManager();
          return _instance;
        }
      }
    }

    public MutexManager()
    {
      _mutexes = new Dictionary<MutexType, Mutex>();
    }

    public bool TryAcquireMutex(MutexType mutexType)
    {
      bool firstInstance = false;

      string userDomainName = "";
      try
      {
        userDomainName = Environment.UserDomainName ?? "";  /* can be null I think */
      }
      catch
      {
      }
      
      string userName = "";
      try
      {
        userName = Environment.UserName ?? "";  /* can be null I think */
      }
      catch
      {
      }

      string mutexName = null;
      if (mutexType == MutexType.SingleAppInstancePerUser)
      {
        // Local\ places the name in the session namespace. The domain and user name make it per
        // user, as in Local\<id>-<domain>-<user>.
        mutexName = string.Format(CultureInfo.InvariantCulture, /* specifying Invariant, results in the same hash name on every Windows machine despite different languages etc (as you can have Unicode chars in the username). */
          @"Local\" + SingleInstanceMutexUniqueId + "-" + userDomainName + "-" + userName);
      }
      else
      {
        throw new Exception(string.Format("Missing mutexName logic for MutexType {0}", mutexType));
      }
      
      /*NOTE: anonymous mutex named objects don't work prior Windows 7 -so delivering a mutexName*/
      try
      {
        /* Ensure that for one user there is only one mutex object */
        _mutexes[mutexType] = new Mutex(true, mutexName, out firstInstance);
      }
      catch (Exception)
      {
      }
      finally
      {
        // When another instance already owns the name, this handle is closed at once, so only the
        // first instance keeps one.
        if (!firstInstance)
        {
          Mutex mutex;
          _mutexes.TryGetValue(mutexType, out mutex);
          ReleaseMutex(mutex);
        }
      }

      // True only when this call created the mutex, which then stays owned until it is released.
      return firstInstance;
    }

    /// <summary>
    /// A mutex can be released only by the thread that acquired it, and a failed release is ignored
    /// while the handle is still closed.
    /// </summary>
    public void ReleaseMutex(Mutex mutex)
    {
      if (mutex == null)
      {
        return;
      }

      try
      {
        mutex.ReleaseMutex();
      }
      catch
      {
        /* ignore errors here, we could not support to cleanup things better at this time, e.g. due to missing APIs. Anyhow we should no longer use e.g. global mutex named objects */
      }

      try
      {
        mutex.Close();
        mutex.Dispose();
      }
      catch
      {
        /* ignore errors here, we could not support to cleanup things better at this time, e.g. due to missing APIs. Anyhow we should no longer use e.g. global mutex named objects */
      }
    }

    public void ReleaseAllMutexes()
    {
      foreach (KeyValuePair<MutexType, Mutex> entry in _mutexes)
      {
        ReleaseMutex(entry.Value);
      }
      // Entries are cleared after release because they hold closed handles.
      _mutexes.Clear();
    }
  }
}
