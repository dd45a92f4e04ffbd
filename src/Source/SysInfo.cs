using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using Microsoft.Win32;

namespace InstallerWpfApp.Source {
public class SysInfo {
  // Product suite classification derived from GetProductInfo's product type.
  // Types    0       1             2         3           4           5
  private enum VersionType {
    /// <summary>
    /// Only the order matters inside this file; the values are mapped to strings before anything
    /// leaves it.
    /// </summary>
    SUITE_HOME,
    SUITE_PROFESSIONAL,
    SUITE_SERVER,
    SUITE_ENTERPRISE,
    SUITE_EDUCATION,
    SUITE_EDUCATION_PRO,
  }

  // GetOSArchitecture eunm to express the underlying windows architecture
  // https://docs.microsoft.com/en-us/windows/desktop/ProvSDK/win32-operatingsystem
  // https://docs.microsoft.com/en-us/windows/desktop/api/sysinfoapi/ns-sysinfoapi-_system_info
  // Architectures    0     1         2         3       4
  private enum WindowsArchitecture {
    /// <summary>
    /// Internal values, separate from the Windows processor architecture codes that are mapped onto
    /// them below.
    /// </summary>
    X86_ARCHITECTURE = 0,
    X64_ARCHITECTURE = 1,
    IA64_ARCHITECTURE = 2,
    ARM64_ARCHITECTURE = 3,
    OTHER_ARCHITECTURE = 4,
  }

  /// <summary>
  /// This is created lazily by Instance with double-checked locking. The same lock also guards the
  /// GetOSInfo cache.
  /// </summary>
  private static SysInfo instance_ = null;
  private static readonly object instanceLock_ = new Object();
  private string osInfo_;

  private SysInfo() {
  }

  // Gets the one instance of the SysInfo object.
  public static SysInfo Instance {
    get {
      // This fast path reads without the lock. Once the field is set it never changes.
      if (instance_ != null) {
        return instance_;
      }

      // The lock ensures the instance is created safely
      lock (instanceLock_) {
        if (instance_ == null) {
          instance_ = new SysInfo();
        }

        return instance_;
      }
    }
  }

  // Gets OS information for the current machine
  //
  // Returned data is formatted according to the following:
  //
  //     OS Name,Product Type,Architecture,OS multi-part version
  //
  // EXAMPLES:
  // Windows NT,Pro,x86_64,10.0.111.1
  // Windows NT,Home,x86,6.1.1.1
  // Windows NT,Server,x86_64,6.2.1.1
  //
  // Returns null upon failure.
  public string GetOSInfo() {
    // The result is cached after the first success. A failure is not cached, so the next call
    // tries again.
    if (osInfo_ != null) {
      return osInfo_;
    }

    // Use a lock to ensure data loading and caching is thread safe
    try {
      // Two threads can both build the string inside the lock. Both produce the same text, so the
      // last write wins and does no harm.
      lock (instanceLock_) {
        var sysInfoStrBuilder = new StringBuilder(OperatingSystemName());

        sysInfoStrBuilder.Append(",").Append(GetOSProductType());
        sysInfoStrBuilder.Append(",").Append(GetOSArchitecture());

        // Uses the revision from the registry when the version has none.
        System.Version os_ver = GetOSVersion();
        // If the version reports revision 0, the UBR registry value is used instead. For example
        // 10.0.19045.0 with UBR 3803 gives "10.0.19045.3803".
        int revision = os_ver.Revision != 0 ? os_ver.Revision : GetUpdateBuildRevision();
        sysInfoStrBuilder.Append(",").Append(string.Format("{0}.{1}.{2}.{3}",
                                             os_ver.Major, os_ver.Minor, os_ver.Build, revision));

        osInfo_ = sysInfoStrBuilder.ToString();
        return osInfo_;
      }
    } catch {
      // Error loading data
      return null;
    }
  }

  // Gets the revision / bugfix/patch count/"Update Build Revision" value of the
  // the DWORD key at HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion\UBR
  static private int GetUpdateBuildRevision() {
    // Returns 0 when the key or value is missing, not numeric, or unreadable.
    int revision = 0;
    try {
      using (RegistryKey ubrKey = Registry.LocalMachine.OpenSubKey(
      @"SOFTWARE\Microsoft\Windows NT\CurrentVersion")) {
        if (ubrKey != null) {
          object value = ubrKey.GetValue("UBR");

          int number;
          // The value is parsed from its string form, so a DWORD and a numeric string both work.
          if (value != null && int.TryParse(value.ToString(), out number)) {
            return number;
          }
        }
      }
    } catch {
      // Can throw IOException or UnauthorizedAccessException, or other exceptions
    }
    return revision;
  }

  // This is not the pretty name like "Windows 7", this is always "Windows NT"
  private string OperatingSystemName() {
    return "Windows NT";
  }

  // Returns the operating system product type
  // Derived from OS version and product type
  // dwOSProductInfo site https://msdn.microsoft.com/en-us/library/windows/desktop/ms724358.aspx
  private string GetOSProductType() {
    System.Version ver = GetOSVersion();
    int dwOSProductInfo;
    try {
      // Service pack 0.0 is always passed. When the call fails, the edition falls back to "Home".
      if (!ProductInfo.GetProductInfo(ver.Major, ver.Minor, 0, 0, out dwOSProductInfo)) {
        return "Home";
      }
    } catch {
      return "Home";
    }
    VersionType suite = VersionType.SUITE_HOME;
    // Only major version 6 and 10 or above are classified. Versions 7 to 9 and anything below 6
    // count as Home.
    if (ver.Major == 6 || ver.Major >= 10) {
      switch (dwOSProductInfo) {
        case ProductInfo.PRODUCT_STANDARD_SERVER:
        case ProductInfo.PRODUCT_DATACENTER_SERVER:
        case ProductInfo.PRODUCT_SMALLBUSINESS_SERVER:
        case ProductInfo.PRODUCT_ENTERPRISE_SERVER:
        case ProductInfo.PRODUCT_DATACENTER_SERVER_CORE:
        case ProductInfo.PRODUCT_STANDARD_SERVER_CORE:
        case ProductInfo.PRODUCT_ENTERPRISE_SERVER_CORE:
        case ProductInfo.PRODUCT_ENTERPRISE_SERVER_IA64:
        case ProductInfo.PRODUCT_WEB_SERVER:
        case ProductInfo.PRODUCT_CLUSTER_SERVER:
        case ProductInfo.PRODUCT_SMALLBUSINESS_SERVER_PREMIUM:
          suite = VersionType.SUITE_SERVER;
          break;

        case ProductInfo.PRODUCT_ENTERPRISE:
        case ProductInfo.PRODUCT_BUSINESS:
        case ProductInfo.PRODUCT_BUSINESS_N:
        case ProductInfo.PRODUCT_ENTERPRISE_N:
        case ProductInfo.PRODUCT_ENTERPRISE_E:
        case ProductInfo.PRODUCT_ENTERPRISE_EVALUATION:
        case ProductInfo.PRODUCT_ENTERPRISE_N_EVALUATION:
        case ProductInfo.PRODUCT_ENTERPRISE_S:
        case ProductInfo.PRODUCT_ENTERPRISE_S_N:
        case ProductInfo.PRODUCT_ENTERPRISE_S_EVALUATION:
        case ProductInfo.PRODUCT_ENTERPRISE_S_N_EVALUATION:
          suite = VersionType.SUITE_ENTERPRISE;
          break;

        case ProductInfo.PRODUCT_PRO_FOR_EDUCATION:
        case ProductInfo.PRODUCT_PRO_FOR_EDUCATION_N:
          suite = VersionType.SUITE_EDUCATION_PRO;
          break;

        case ProductInfo.PRODUCT_EDUCATION:
        case ProductInfo.PRODUCT_EDUCATION_N:
          suite = VersionType.SUITE_EDUCATION;
          break;

        // Ultimate is counted as Pro.
        case ProductInfo.PRODUCT_ULTIMATE:
        case ProductInfo.PRODUCT_PROFESSIONAL:
          suite = VersionType.SUITE_PROFESSIONAL;
          break;

        // Every edition not listed here, including many server and core types, falls to Home.
        default:
          suite = VersionType.SUITE_HOME;
          break;
      } // switch (dwOSProductInfo)
    } else {
      // Ignore versions other than 6.x and 10+.
      suite = VersionType.SUITE_HOME;
    } // else (ver.Major == 6)

    switch (suite) {
      case VersionType.SUITE_HOME:
        return "Home";
      case VersionType.SUITE_PROFESSIONAL:
        return "Pro";
      case VersionType.SUITE_SERVER:
        return "Server";
      case VersionType.SUITE_ENTERPRISE:
        return "Enterprise";
      case VersionType.SUITE_EDUCATION:
        return "Education";
      case VersionType.SUITE_EDUCATION_PRO:
        return "Education Pro";
      default:
        return "Home";
    } // switch (suite)
  }

  // Returns the operating system's architecture
  // Uses GetNativeSystemInfo
  // GetNativeSysInf Site https://msdn.microsoft.com/en-us/library/ms724340(v=vs.100).aspx
  private string GetOSArchitecture() {
    ushort processorArchitecture;
    try {
      NativeSystemInfo.SYSTEM_INFO sysInfo;
      NativeSystemInfo.GetNativeSystemInfo(out sysInfo);
      processorArchitecture = sysInfo.wProcessorArchitecture;
    } catch {
      // Returns an empty string, not null, so the comma-separated layout of GetOSInfo stays the
      // same.
      return "";
    }

    WindowsArchitecture architecture;
    // These are the wProcessorArchitecture codes from SYSTEM_INFO; any other code gives an empty
    // string.
    switch (processorArchitecture) {
      case NativeSystemInfo.PROCESSOR_ARCHITECTURE_INTEL:
        architecture = WindowsArchitecture.X86_ARCHITECTURE;
        break;
      case NativeSystemInfo.PROCESSOR_ARCHITECTURE_AMD64:
        architecture = WindowsArchitecture.X64_ARCHITECTURE;
        break;
      case NativeSystemInfo.PROCESSOR_ARCHITECTURE_IA64:
        architecture = WindowsArchitecture.IA64_ARCHITECTURE;
        break;
      case NativeSystemInfo.PROCESSOR_ARCHITECTURE_ARM64:
        architecture = WindowsArchitecture.ARM64_ARCHITECTURE;
        break;
      default:
        architecture = WindowsArchitecture.OTHER_ARCHITECTURE;
        break;
    }

    switch (architecture) {
      case WindowsArchitecture.X86_ARCHITECTURE:
        return "x86";
      case WindowsArchitecture.X64_ARCHITECTURE:
        return "x86_64";
      case WindowsArchitecture.IA64_ARCHITECTURE:
        return "ia64";
      case WindowsArchitecture.ARM64_ARCHITECTURE:
        return "arm64";
      default:
        return "";
    }
  }

  //
  // OLD Windows Helper functions
  //

  private System.Version GetOSVersion() {
    // Without an application manifest, newer Windows can report an older version number here.
    return System.Environment.OSVersion.Version;
  }
}
}
